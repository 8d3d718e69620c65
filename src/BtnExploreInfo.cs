using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DefExplore = ProtoDefine.GameProtocol.DefExplore;
using UnityEngine.UI;

public partial class BtnExploreInfo : MonoBehaviour
{
    public UnityEngine.UI.Text text_Explore;
    public GameObject ObEffect;

	bool IsFinsh = false;
	private int ExploreID = 0;
	private int defExploreSeq = 0;
	System.Collections.IEnumerator OnProcess_Buttonevent = null;

	public void InitDef(int Id, int seq, bool IsInit)
	{
		ExploreID = Id;
		defExploreSeq = seq;
		Init(IsInit);
	}

	/// <summary>
	/// Reacts to clicks on this button. It also starts a delay coroutine while active, which
	/// OnDisable stops.
	/// </summary>
	void OnButtonClick(GameObject _obj)
    { 
		if (_obj == this.gameObject)
		{
			OnMsgBoxEvent_Explore(true);
		}

		if (true == gameObject.activeInHierarchy)
		{
			OnProcess_Buttonevent = ButtonClickEvent.OnProcess_Delay();
			StartCoroutine(OnProcess_Buttonevent);
		}
    }

    #region [ MonoBehaviour ]

	void OnEnable()
	{
		ButtonClickEvent.eventButtonClick += OnButtonClick;
	}

	/// <summary>
	/// Stops any running delay coroutine before unsubscribing so it cannot outlive the disabled
	/// button.
	/// </summary>
	void OnDisable()
	{
		if (null != OnProcess_Buttonevent)
		{
			StopCoroutine(OnProcess_Buttonevent);
			OnProcess_Buttonevent = null;
		}

		ButtonClickEvent.eventButtonClick -= OnButtonClick;
	}

	#endregion

	/// <summary>
	/// 끝난 탐험이면 받기 표시와 효과를 켠다.
	/// </summary>
	void Init(bool _is_finish)
	{
		IsFinsh = _is_finish;

		if (null != ObEffect)
			ObEffect.SetActive(IsFinsh);
	}

	/// <summary>
	/// 끝난 탐험의 보상을 받는다 (결과는 탐험 보상 창).
	/// </summary>
	void OnMsgBoxEvent_Explore(bool _is_ok)
	{
		if (false == _is_ok || false == IsFinsh)
			return;

		ExploreTeamDataMgr.Instance.TryExploreFinish(ExploreID);
		UIMgr.OpenSubWindow(SubWindowType.explorationReward);
	}
}
