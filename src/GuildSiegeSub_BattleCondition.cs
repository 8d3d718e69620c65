using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class GuildSiegeSub_BattleCondition : SubWindow 
{
	public ToggleGroupUI toggleGroup;
	public GuildSiegeSeasonTimer seasonTimer;
	public ScrollContent_GuildSiegeConditionListItem scrollContent;

	int _selectedGroupIndex = 0;

	protected override SubWindowType GetWindowType() { return SubWindowType.guildSiegeBattleCondition; }
	/// <summary>
	/// Plain assignment rather than += so reinitialising never adds a second item handler.
	/// </summary>
	protected override void InitWindow()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	/// <summary>
	/// Forces tab 0 and calls OnClickToggle directly, because SetToggleOnIndex is not relied on to
	/// raise the event before the handler is attached.
	/// </summary>
	protected override IEnumerator OnProcess_Open ()
	{
		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOnIndex (0);
		}

		OnClickToggle (0, 0, toggleGroup);

		UpdateGroupClearBonus ();

		if (null != seasonTimer)
		{
			seasonTimer.Init ();
		}

		// ToggleGroupUI.eventClickToggle is static and shared by every toggle group, so
		// OnClickToggle filters on its own group.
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
	/// Without a selected area group the list keeps its previous rows rather than being emptied.
	/// </summary>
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
