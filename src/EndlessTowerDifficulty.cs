/*
 * Drives one difficulty button on the tower screen. It shows a selection marker with an effect and
 * can play an animation trigger. While the component is enabled, it listens to the UI manager's
 * sub-window events. When chat or one of four tower sub-windows opens, it hides the effect. When
 * one of those closes, it restores the effect to match whether the selection marker is active, so
 * the effect does not show over those windows.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class EndlessTowerDifficulty : MonoBehaviour {

	public GameObject selectObj = null;
	public GameObject selectEffectObj = null;

	private Animator _animator = null;

	/// <summary>
	/// The Animator is looked up on the first call and cached; if the object has none, the call
	/// does nothing.
	/// </summary>
	public void PlayAni() {
		if (null == _animator) {
			_animator = GetComponent<Animator>();
		}
		
		if (null != _animator) {
			_animator.SetTrigger("PlayAni");
		}
	}

	public void SetActive_Select(bool _active) {
		UIMgr.SetActive(selectObj, _active);

		// The marker and its effect switch together, while the sub-window handlers below change
		// only the effect.
		SetActive_SelectEffect(_active);
	}

	private void SetActive_SelectEffect(bool _active) {
		UIMgr.SetActive(selectEffectObj, _active);
	}

	void OnOpenMapInfo(bool _isOpen) {
		SetActive_SelectEffect(!_isOpen);
	}

	void OnOpenSubWindow(SubWindowType _subWindowType) {
		switch (_subWindowType) {
		case SubWindowType.chat:
		case SubWindowType.endlessTowerDropInfo:
		case SubWindowType.endlessTowerSuccessRank:
		case SubWindowType.endlessTowerStageInfo:
		case SubWindowType.endlessTowerRankList:
			SetActive_SelectEffect(false);
			break;
		}
	}

	void OnCloseSubWindow(SubWindowType _subWindowType) {
		// 닫힌 창 위에서 숨겼던 효과를 선택 표시에 따라 되돌린다.
		switch (_subWindowType) {
		case SubWindowType.chat:
		case SubWindowType.endlessTowerDropInfo:
		case SubWindowType.endlessTowerSuccessRank:
		case SubWindowType.endlessTowerStageInfo:
		case SubWindowType.endlessTowerRankList:
			SetActive_SelectEffect(null != selectObj && selectObj.activeSelf);
			break;
		}
	}

	#region Unity event
	/// <summary>
	/// Subscribing here and removing in OnDisable keeps handlers from stacking across enable cycles
	/// and stops callbacks while the button is disabled.
	/// </summary>
	void OnEnable() {
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnCloseSubWindow;
	}

	void OnDisable() {
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}

	#endregion

}
