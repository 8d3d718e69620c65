/*
 * Shows one match's attacking and defending guilds side by side, with a scroll list of its plays.
 * The opener sets the static data. Opening draws what is there, subscribes to play-log updates and
 * asks GuildWarMgr for the match's plays by match serial. When the update fires, the plays are
 * looked up in playLogDic by that serial and the view is redrawn; closing unsubscribes and clears
 * the data.
 */
using System.Collections;
using System.Collections.Generic;
using G = ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeSub_DefenseDetailInfo : SubWindow 
{
	/// <summary>
	/// Static, so it is set before opening and lives until close clears it.
	/// </summary>
	public static DetailInfo			data;
	public struct DetailInfo
	{
		public GWarMatchLogInfo					logInfo;
		public List<GWarPlayInfo>				playInfoList;

		public void SetData(GWarMatchLogInfo _log_info, List<GWarPlayInfo> _playInfo_list)
		{
			logInfo = _log_info;
			playInfoList = _playInfo_list;
		}

		public void Clear()
		{
			logInfo = null;
			playInfoList = null;
		}
	}

	public GuildMark				leftMark;
	public Text						leftGuildName;

	public GuildMark				rightMark;
	public Text						rightGuildName;

	public GameObject emptyMsg;

	public ScrollContent_GuildSiegeDefenseDetailInfoListItem scrollContent;

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeDefenseDetailInfo; }
	protected override void InitWindow()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	/// <summary>
	/// The match's plays are asked for and shown when they arrive.
	/// </summary>
	protected override IEnumerator OnProcess_Open ()
	{
		Init ();
		GuildWarMgr.eventUpdatedPlayLogList += OnUpdatedPlayLogList;
		// Without a match log no request is sent, and the list stays as Init left it.
		if (data.logInfo != null)
		{
			GuildWarMgr.Instance.TryGWarPlayLogList (data.logInfo.match.matchSerial);
		}
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		GuildWarMgr.eventUpdatedPlayLogList -= OnUpdatedPlayLogList;
		data.Clear ();
		yield return null;
	}

	void OnUpdatedPlayLogList()
	{
		// TryGetValue writes straight into data.playInfoList; on a miss it sets it to null and
		// Init is not called.
		if (data.logInfo != null && GuildWarMgr.Instance.playLogDic.TryGetValue (data.logInfo.match.matchSerial, out data.playInfoList))
		{
			Init ();
		}
	}

	void Init()
	{
		if (data.logInfo != null)
		{
			// The attacking guild goes on the left and the defending guild on the right; a null
			// guild info leaves that side's mark and name unchanged.
			GWarGuildInfo gwar_info = data.logInfo.GetAttackGuildInfo();

			if (gwar_info != null)
			{
				if (null != leftMark)
				{
					leftMark.Init (gwar_info.markIndex, gwar_info.markColor, gwar_info.markBGIndex);
				}

				if (null != leftGuildName)
				{
					leftGuildName.text = gwar_info.guildName;
				}
			}

			gwar_info = data.logInfo.GetDefenseGuildInfo();

			if (gwar_info != null)
			{
				if (null != rightMark)
				{
					rightMark.Init (gwar_info.markIndex, gwar_info.markColor, gwar_info.markBGIndex);
				}

				if (null != rightGuildName)
				{
					rightGuildName.text = gwar_info.guildName;
				}
			}
		}

		// Before the plays arrive the list is null, so the scroll view and the empty message are
		// left untouched.
		if (null != data.playInfoList)
		{
			if (null != scrollContent)
			{
				scrollContent.TryListUpdate (data.playInfoList.Count);
			}

			SetEmptyMsg (data.playInfoList.Count);
		}
		
	}

	void OnScrollUpdateListItem(int _item_index, GuildSiegeBattleDetailListItem _instance)
	{
		// The list can be null or shorter than the scroll view expects, so rows outside it are
		// skipped.
		if (null != data.playInfoList && 0 <= _item_index && _item_index < data.playInfoList.Count)
		{
			_instance.Init (data.playInfoList[_item_index]);
		}
	}

	void SetEmptyMsg(int _data_count)
	{
		if (null != emptyMsg)
		{
			bool active = (0 == _data_count);
			UIMgr.SetActive (emptyMsg, active);
		}
	}
}
