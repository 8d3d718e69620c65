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
	/// Reacts to clicks on this button. It also starts a delay coroutine while inactive, which
	/// OnDisable stops.
	/// </summary>
	void OnButtonClick(GameObject _obj)
    { 
		if (_obj == this.gameObject)
		{
			OnMsgBoxEvent_Explore(true);
		}

		if (false == gameObject.activeSelf)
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
}
