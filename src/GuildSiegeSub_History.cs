/*
 * Switches between five history panels by tab: attack, defense, contribution, rank and reward.
 * Each tab change first hides all panels. The last three show at once, while attack and defense
 * ask GuildWarMgr for a match log list and show only when OnUpdatedMatchLogList receives it,
 * filling GuildSiegeHistory_Attack.data first. New play logs reload the selected tab, and a guild
 * selection from GuildMgr opens the guild info window when it matches. Handlers are subscribed at
 * the end of open and removed on close.
 */
using System.Linq;
using G = ProtoDefine.GameProtocol;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public partial class GuildSiegeSub_History : SubWindow 
{
	public ToggleGroupUI toggleGroup;

	public GuildSiegeHistory_Attack		historyAttack;
	public GuildSiegeHistory_Defense	historyDefense;
	public GuildSiegeHistory_Contribute	historyContribute;
	public GuildSiegeHistory_Rank		historyRank;
	public GuildSiegeHistory_Reward		historyReward;

	/// <summary>
	/// Values equal the tab indexes, because SetOpen casts the toggle index straight to this enum;
	/// an index past 4 matches no case and leaves every panel hidden.
	/// </summary>
	private enum GuildSiegeHistoryType
	{
		Attack = 0,
		Defense = 1,
		Contribute = 2,
		Rank = 3,
		Reward = 4,
	}
	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeHistory; }
	protected override void InitWindow()
	{

	}

	protected override IEnumerator OnProcess_Open ()
	{
		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOnIndex (0);
		}
			
		// Called directly because the click handler is subscribed only afterwards; this loads the
		// first tab and sends its match log request.
		OnClickToggle (0, 0, toggleGroup);

		GuildWarMgr.eventUpdatedMatchLogList += OnUpdatedMatchLogList;
		ToggleGroupUI.eventClickToggle		+= OnClickToggle;
		GuildWarMgr.eventUpdatedPlayLogList += OnUpdatedPlayLogList;
		GuildMgr.eventChangedSelectGuild += OnChangedSearchGuild;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		GuildWarMgr.eventUpdatedMatchLogList -= OnUpdatedMatchLogList;
		ToggleGroupUI.eventClickToggle		-= OnClickToggle;
		GuildWarMgr.eventUpdatedPlayLogList -= OnUpdatedPlayLogList;
		GuildMgr.eventChangedSelectGuild -= OnChangedSearchGuild;
		yield return null;
	}


	public void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		if (_groupUI == toggleGroup)
		{
			SetOpen (_cur_index);
		}
	}

	void OnUpdatedMatchLogList(G.GWarLogType _log_type, Dictionary<ulong, GWarMatchLogInfo> _match_log_dic)
	{
		// A null dictionary is ignored, and the panel stays hidden.
		if (null == _match_log_dic)
		{
			return;
		}

		switch (_log_type)
		{
		case G.GWarLogType.Attack:
			if (null != historyAttack)
			{
				// Values.ToList copies the dictionary's values into a new list; the first argument
				// is true for attack and false for defense.
				GuildSiegeHistory_Attack.data.SetData (true, _match_log_dic.Values.ToList());
				UIMgr.SetActive (historyAttack.gameObject, true);
			}
			break;
		case G.GWarLogType.Defense:
			if (null != historyDefense)
			{
				GuildSiegeHistory_Attack.data.SetData (false, _match_log_dic.Values.ToList());
				UIMgr.SetActive (historyDefense.gameObject, true);
			}
			break;
		}
	}

	/// <summary>
	/// Shows one history panel. The attack and defense panels open when their match logs arrive.
	/// </summary>
	void SetOpen(int _index)
	{
		AllClose ();

		// Attack and defense only send a request here; their panels stay hidden until the match
		// log reply reaches OnUpdatedMatchLogList.
		switch ((GuildSiegeHistoryType)_index)
		{
		case GuildSiegeHistoryType.Attack:
			GuildWarMgr.Instance.TryGWarMatchLogList (G.GWarLogType.Attack);
			break;
		case GuildSiegeHistoryType.Defense:
			GuildWarMgr.Instance.TryGWarMatchLogList (G.GWarLogType.Defense);
			break;
		case GuildSiegeHistoryType.Contribute:
			if (null != historyContribute)
			{
				UIMgr.SetActive (historyContribute.gameObject, true);
			}
			break;
		case GuildSiegeHistoryType.Rank:
			if (null != historyRank)
			{
				UIMgr.SetActive (historyRank.gameObject, true);
			}
			break;
		case GuildSiegeHistoryType.Reward:
			if (null != historyReward)
			{
				UIMgr.SetActive (historyReward.gameObject, true);
			}
			break;
		}
	}

	/// <summary>
	/// New battle records redraw the panel on show.
	/// </summary>
	void OnUpdatedPlayLogList()
	{
		if (null != toggleGroup)
		{
			// Reopening the attack or defense tab sends a fresh match log request, so the panel is
			// hidden until the reply arrives.
			SetOpen (toggleGroup.selectedIndex);
		}
	}

	/// <summary>
	/// A guild picked from the history opens in the guild info window.
	/// </summary>
	void OnChangedSearchGuild(ulong _guild_serial)
	{
		GuildInfo guild_info = GuildMgr.Instance.selectGuildInfo;
		// Only a selection whose serial matches the reported one opens the window.
		if (null != guild_info && guild_info.guildSerial == _guild_serial)
		{
			GuildSub_GuildInfo.guildInfo = guild_info;
			UIMgr.OpenSubWindow (SubWindowType.guildInfo);
		}
	}

	void AllClose()
	{
		if (null != historyAttack)	
		{
			UIMgr.SetActive (historyAttack.gameObject, false);
		}
	
		if (null != historyDefense)
		{
			UIMgr.SetActive (historyDefense.gameObject, false);
		}
		
		if (null != historyContribute)
		{
			UIMgr.SetActive (historyContribute.gameObject, false);
		}

		if (null != historyRank)
		{
			UIMgr.SetActive (historyRank.gameObject, false);
		}

		if (null != historyReward)
		{
			UIMgr.SetActive (historyReward.gameObject, false);
		}
	}

}
