/*
 * Sub-window under the mailbox that lists received mail rewards: InitWindow links the scroll
 * content's item callback, opening sizes the list to receivedMailList and shows the notice when it
 * is empty, and each visible row is filled from the mail at its index.
 */
using System.Collections;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보상 획득창
/// </summary>
public partial class SubWindow_MailGainList : SubWindow
{
	public GameObject noticeText;
	public ScrollRect gainScrollRect;
	ScrollContent_GainListItem gainScrollContent;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.mailGain;
	}

	protected override WindowType GetParentType()
	{
		return WindowType.mailbox;
	}

	protected override void InitWindow()
	{
		if ( null != gainScrollRect )
		{
			gainScrollContent = gainScrollRect.content.GetComponent<ScrollContent_GainListItem>();
			if ( null != gainScrollContent )
			{
				gainScrollContent.eventItemUpdate = OnScrollUpdateGainListItem;
			}
		}
	}

	protected override IEnumerator OnProcess_Open()
	{
		Init();
		yield return null;
	}

	/// <summary>
	/// Lists the rewards of the mails just received.
	/// </summary>
	void Init()
	{
		int count = MailDataMgr.Instance.receivedMailList.Count;
		UIMgr.SetActive(noticeText, count <= 0);

		if (null != gainScrollContent)
		{
			gainScrollContent.TryListUpdate(count);
		}
	}

	void OnScrollUpdateGainListItem(int _item_index, GainListItem _instance)
	{
		System.Collections.Generic.List<MailListData> list = MailDataMgr.Instance.receivedMailList;
		// Rows are filled only for indexes inside the current list, so an index past the end (for
		// example 5 with 5 mails) leaves the row untouched.
		if (null != _instance && 0 <= _item_index && _item_index < list.Count)
		{
			_instance.Init(list[_item_index]);
		}
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

}
