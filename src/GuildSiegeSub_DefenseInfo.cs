/*
 * Lists the matches in which my guild defends, read from the current guild war info, in a scroll
 * view with an empty message when there are none. The list is loaded on open and reloaded whenever
 * GuildWarMgr reports a new play log list; closing stops listening.
 */
using System.Collections;
using System.Linq;
using G = ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class GuildSiegeSub_DefenseInfo : SubWindow 
{
	public GameObject emptyMsg;
	public ScrollContent_GuildSiegeDefenseInfoListItem scrollContent;

	List<GWarMatchInfo> _matchInfoList = new List<GWarMatchInfo>();

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeDefenseInfo; }
	protected override void InitWindow()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	protected override IEnumerator OnProcess_Open ()
	{
		InitMatchInfoList ();

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (_matchInfoList.Count);
		}

		SetEmptyMsg (_matchInfoList.Count);

		GuildWarMgr.eventUpdatedPlayLogList += OnUpdatedPlayLogList;

		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		GuildWarMgr.eventUpdatedPlayLogList -= OnUpdatedPlayLogList;
		yield return null;
	}

	/// <summary>
	/// The matches in which my guild defends.
	/// </summary>
	void InitMatchInfoList()
	{
		// The field takes the manager's list reference, not a copy, so rows show what that list
		// holds when they are drawn.
		_matchInfoList = GuildWarMgr.Instance.curGWarInfo.defenseInfos;
	}

	void OnUpdatedPlayLogList()
	{
		InitMatchInfoList ();

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (_matchInfoList.Count);
		}

		SetEmptyMsg (_matchInfoList.Count);
	}

	void SetEmptyMsg(int _data_count)
	{
		if (null != emptyMsg)
		{
			bool active = (0 == _data_count);
			UIMgr.SetActive (emptyMsg, active);
		}
	}

	void OnScrollUpdateListItem(int _item_index, GuildSiegeBattleListItem _instance)
	{
		if (null != _matchInfoList && 0 <= _item_index && _item_index < _matchInfoList.Count)
		{
			// Each row shows the match with its attacking guild as the other side.
			_instance.Init (_matchInfoList [_item_index], _matchInfoList[_item_index].attackGuildInfo, true);
		}
	}
}
