/*
 * Lists the players of my guild's current attack match in a scroll view, with a label showing how
 * many of them still have an attack chance out of the total. Init copies the players from
 * GuildWarMgr's current war info, then updates the label, the scroll view and the empty message.
 * It runs when the owner calls it, and again on each play-log or tower-log event from GuildWarMgr
 * while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class GuildSiegeAttackMember : MonoBehaviour 
{
	public Text		attackCount;
	public GameObject emptyMsg;
	public ScrollContent_GuildSiegeAttackMemberListItem scrollContent;

	private int		_curCount = 0;
	List<GWarAttackPlayerInfo> _attackInfoList = new List<GWarAttackPlayerInfo>();

	void OnScrollUpdateListItem(int _item_index, GuildSiegeAttackMemberListItem _instance)
	{
		// The scroll view can ask for rows past the end after the list shrinks, so out-of-range
		// indexes are skipped.
		if (0 <= _item_index && _item_index < _attackInfoList.Count)
		{
			_instance.Init (_attackInfoList[_item_index]);
		}
	}

	/// <summary>
	/// The attackers of my attack match with the attacks they have left.
	/// </summary>
	public void Init()
	{
		_attackInfoList.Clear ();
		_attackInfoList.AddRange (GuildWarMgr.Instance.curGWarInfo.attackInfo.attackPlayerDic.Values);

		// Example: 5 players, 3 with hasAttackChance, show as "3/5".
		_curCount = _attackInfoList.FindAll (info => info.hasAttackChance).Count;
		if (null != attackCount)
		{
			attackCount.text = string.Format ("{0}/{1}", _curCount, _attackInfoList.Count);
		}

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (_attackInfoList.Count);
		}

		SetEmptyMsg (_attackInfoList.Count);
	}

	void OnUpdatedPlayLogList()
	{
		Init ();
	}

	void OnReceivedBeforeMatchGuildTowerLog()
	{
		Init ();
	}

	private void SetEmptyMsg(int _data_count)
	{
		if (null != emptyMsg)
		{
			bool active = (0 == _data_count);
			UIMgr.SetActive (emptyMsg, active);
		}
	}

	void OnEnable()
	{
		// The handler is added only while none is set, because OnDisable never removes it; without
		// the check each enable would add it again.
		if (null != scrollContent && null == scrollContent.eventItemUpdate)
		{
			scrollContent.eventItemUpdate += OnScrollUpdateListItem;
		}

		GuildWarMgr.eventUpdatedPlayLogList		+= OnUpdatedPlayLogList;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog += OnReceivedBeforeMatchGuildTowerLog;
	}

	void OnDisable()
	{
		
		_attackInfoList.Clear();
		_curCount = 0;

		GuildWarMgr.eventUpdatedPlayLogList		-= OnUpdatedPlayLogList;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog -= OnReceivedBeforeMatchGuildTowerLog;
	}
}
