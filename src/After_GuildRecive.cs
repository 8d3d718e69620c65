/*
 * Lists join requests waiting on the guild, with their count, an empty-list message and a
 * refuse-all button for those with join-accept authority. OnChangedJoinRequestList redraws
 * everything from GuildMgr.Instance.joinRequestList. OnEnable runs it before the list is
 * requested, so cached requests show at once and the reply redraws through the event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class After_GuildRecive : MonoBehaviour
{
	public Text									reciveCountText;
	public GameObject							allCancleBtn;
	public ScrollContent_GuildMemberListItem	scrollContent;
	public GameObject							emptyMessageObj;

	private void								SetActiveCancleBtn()
	{
		if(null != allCancleBtn)
		{
			UIMgr.SetActive(allCancleBtn, Helper_Guild.HasAuthority_AcceptJoin());
		}
	}

	private void								SetActiveEmptyMsg(bool _active)
	{
		if(null != emptyMessageObj)
		{
			UIMgr.SetActive(emptyMessageObj, _active);
		}
	}

	/// <summary>
	/// Join requests waiting for my answer, with their count.
	/// </summary>
	private void								OnChangedJoinRequestList()
	{
		// One count drives the list size, the count text and the empty message, so these three
		// always agree.
		int count								= GuildMgr.Instance.joinRequestList.Count;

		if(null != scrollContent)
		{
			scrollContent.TryListUpdate(count);
		}

		if(null != reciveCountText)
		{
			reciveCountText.text				= count.ToString();
		}

		SetActiveEmptyMsg(count <= 0);
		SetActiveCancleBtn();
	}

	private void								OnScrollUpdateListItem(int _item_index, GuildMemberUI _instance)
	{
		List<GuildJoinRequestUserInfo> requests	= GuildMgr.Instance.joinRequestList;
		if(0 <= _item_index && _item_index < requests.Count)
		{
			_instance.Init(requests[_item_index]);
		}
	}

	private void 								OnEnable()
	{
		OnChangedJoinRequestList();
		GuildMgr.eventChangedJoinRequestList	+= OnChangedJoinRequestList;
		GuildMgr.Instance.TryGuildJoinRequestList();
	}

	/// <summary>
	/// Refuses every join request waiting.
	/// </summary>
	public void									OnClickAllCancle()
	{
		List<GuildJoinRequestUserInfo> requests	= GuildMgr.Instance.joinRequestList;
		if(0 < requests.Count)
		{
			// Sends every waiting requester's account serial in one call, with false as the accept
			// flag. An empty list sends nothing.
			GuildMgr.Instance.TryGuildJoinAccept(requests.ConvertAll(_request => _request.accountSerialID), false);
		}
	}

	private void 								OnDisable()
	{
		GuildMgr.eventChangedJoinRequestList	-= OnChangedJoinRequestList;
	}

	private void								Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate		= OnScrollUpdateListItem;
		}
	}
}
