/*
 * Turns its own GameObject off while a sub window is open or the battle is paused, and back on
 * when either ends.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ChatEffectControl : MonoBehaviour
{
	GameObject _gameObject;

	void Awake()
	{
		if (null == _gameObject)
		{
			_gameObject = this.gameObject;
		}
		// Subscribing here and leaving only in OnDestroy keeps the handlers alive while the object
		// is inactive, so it can switch itself back on.
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnCloseSubWindow;
		//퍼즈 이벤트
		BattlePauseButton.eventChangePause += OnChangePuase;
	}


	void OnDestroy()
	{
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
		BattlePauseButton.eventChangePause -= OnChangePuase;
	}
	//퍼즈 이벤트에 따르게
	void OnChangePuase(bool _is_Pause)
	{
		SetActive(!_is_Pause);
	}
	


	void OnOpenSubWindow(SubWindowType _subWindowType)
	{
		SetActive(false);
	}

	void OnCloseSubWindow(SubWindowType _subWindowType)
	{
		SetActive(true);
	}


	void SetActive(bool _active)
	{
		if(null != _gameObject)
		{
			_gameObject.SetActive(_active);
		}
	}

}
