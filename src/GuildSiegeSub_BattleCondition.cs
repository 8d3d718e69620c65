/*
 * Shows the defense areas of the match my guild attacks as tabs, each labelled with its clear
 * bonus, and lists the selected area's defense entries in a scroll view. Opening selects tab 0,
 * fills the list and the bonuses, and starts the season timer. It then subscribes to toggle clicks
 * and to GuildWarMgr's play-log and tower-log events, and closing removes the same handlers. The
 * selected tab index is the only state, and every refresh reads the area group again from the
 * current war info.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class GuildSiegeSub_BattleCondition : SubWindow 
{
	public ToggleGroupUI toggleGroup;
	public GuildSiegeSeasonTimer seasonTimer;
	public ScrollContent_GuildSiegeConditionListItem scrollContent;

	/// <summary>
	/// Index into the defense area group array; when it is out of range GetSelectedDefenseAreaGroup
	/// returns null and TryListUpdate does nothing.
	/// </summary>
	int _selectedGroupIndex = 0;

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeBattleCondition; }
	protected override void InitWindow()
	{
		if (null != scrollContent)
		{
			// Assigned rather than added, so the list has exactly one row handler.
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	protected override IEnumerator OnProcess_Open ()
	{
		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOnIndex (0);
		}

		// Called directly because the click handler is only subscribed at the end of open; passing
		// toggleGroup itself always passes the sender check.
		OnClickToggle (0, 0, toggleGroup);

		UpdateGroupClearBonus ();

		if (null != seasonTimer)
		{
			seasonTimer.Init ();
		}

		// The event is static and fires for every toggle group, hence the sender check in
		// OnClickToggle.
		ToggleGroupUI.eventClickToggle += OnClickToggle;
		GuildWarMgr.eventUpdatedPlayLogList += OnUpdatedPlayLogList;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog += OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		ToggleGroupUI.eventClickToggle -= OnClickToggle;
		GuildWarMgr.eventUpdatedPlayLogList -= OnUpdatedPlayLogList;
		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog -= OnReceivedBeforeMatchGuildTowerLog;
		yield return null;
	}

	void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		if (_groupUI == toggleGroup)
		{
			_selectedGroupIndex = _cur_index;
			TryListUpdate ();
		}
	}

	/// <summary>
	/// The selected area of the match my guild attacks.
	/// </summary>
	GWarDefenseAreaGroup GetSelectedDefenseAreaGroup()
	{
		GWarDefenseAreaGroup[] groups = GuildWarMgr.Instance.curGWarInfo.attackInfo.defenseArea.group;
		if (0 <= _selectedGroupIndex && _selectedGroupIndex < groups.Length)
		{
			return groups[_selectedGroupIndex];
		}
		return null;
	}

	void OnScrollUpdateListItem(int _item_index, GuildSiegeConditionListItem _instance)
	{
		GWarDefenseAreaGroup area_group = GetSelectedDefenseAreaGroup ();
		if (null != area_group && 0 <= _item_index && _item_index < area_group.defenseInfoList.Count)
		{
			// Each row gets the attack match's serial along with its defense entry.
			_instance.Init (GuildWarMgr.Instance.curGWarInfo.attackInfo.matchSerial, area_group.defenseInfoList[_item_index]);
		}
	}

	/// <summary>
	/// Each area tab shows the bonus its full clear gives.
	/// </summary>
	void UpdateGroupClearBonus()
	{
		if (null == toggleGroup || null == toggleGroup.toggleList)
		{
			return;
		}

		GWarDefenseAreaGroup[] groups = GuildWarMgr.Instance.curGWarInfo.attackInfo.defenseArea.group;
		// Stops at the shorter of the two counts; with 3 tabs and 2 groups only the first two tabs
		// get a bonus.
		for (int i = 0; i < toggleGroup.toggleList.Count && i < groups.Length; ++i)
		{
			LocalizeString bonus_text = (null != toggleGroup.toggleList[i]) ? toggleGroup.toggleList[i].GetComponentInChildren<LocalizeString>() : null;
			if (null != bonus_text)
			{
				bonus_text.SetParam (groups[i].clearBonus.ToString ());
			}
		}
	}

	void OnUpdatedPlayLogList()
	{
		UpdateGroupClearBonus ();
		// A new play log can change both the clear bonuses and the list, so both are redrawn.
		TryListUpdate ();
	}

	void OnReceivedBeforeMatchGuildTowerLog()
	{
		TryListUpdate ();
	}

	void TryListUpdate()
	{
		GWarDefenseAreaGroup area_group = GetSelectedDefenseAreaGroup ();

		if (null == area_group)
		{
			return;
		}

		if (null != scrollContent)
		{
			scrollContent.TryListUpdate (area_group.defenseInfoList.Count);
		}
	}
}
