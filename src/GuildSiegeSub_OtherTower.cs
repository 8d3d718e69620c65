/*
 * Sub-window that shows a match view or the siege towers of a guild, taken from the static data
 * field. InitData picks the guild view when guild info is set and otherwise the match view, and
 * toggles which of the two scroll UIs is active. While open, a looked-at guild's tower log
 * replaces the data, another sub-window opening hides the effects, and one closing redraws.
 * Closing clears the data and drops the handlers.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public partial class GuildSiegeSub_OtherTower : SubWindow
{
	/// <summary>
	/// Holds one of two shapes: match info for the myGuildSiegeUI view, or guild info with its
	/// tower list for the guildSiegeUI view. isMy goes with either shape.
	/// </summary>
	public struct OtherGuildSiegeInfo
	{
		public GWarGuildInfo guildInfo;
		public List<GWarPlayerCL> towerInfoList;

		public GWarMatchInfo matchInfo;
		public bool isMy;

		public void						SetData(GWarMatchInfo _match_info, bool _is_my)
		{
			matchInfo						= _match_info;
			isMy							= _is_my;
		}

		public void						SetData(GWarGuildInfo _guild_info, List<GWarPlayerCL> _tower_list, bool _is_my)
		{
			guildInfo						= _guild_info;
			towerInfoList					= _tower_list;
			isMy							= _is_my;
		}

		public void						Clear()
		{
			matchInfo						= null;

			guildInfo						= null;
			towerInfoList					= null;

			isMy							= false;
		}
	}

	/// <summary>
	/// A static struct field is a variable, so data.SetData and data.Clear change it in place.
	/// InitData does nothing when it holds neither shape.
	/// </summary>
	public static OtherGuildSiegeInfo		data;

	public GuildSiegeScrollUI						guildSiegeUI;
	public GuildSiegeScrollUI						myGuildSiegeUI;
	public GameObject[]						effectArray;

	protected override SubWindowType		GetWindowType()
	{
		return SubWindowType.guildSiegeOther;
	}

	protected override void					InitWindow()
	{
	}

	protected override IEnumerator			OnProcess_Open()
	{
		InitData();

		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog						+= OnReceivedBeforeMatchGuildTowerLog;

		UIMgr.eventOpenSubWindow			+= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow			+= OnCloseSubWindow;

		yield return null;
	}

	protected override IEnumerator			OnProcess_Close()
	{
		data.Clear();

		GuildWarMgr.eventReceivedBeforeMatchGuildTowerLog						-= OnReceivedBeforeMatchGuildTowerLog;

		UIMgr.eventOpenSubWindow			-= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow			-= OnCloseSubWindow;

		yield return null;
	}

	private void							OnOpenSubWindow(SubWindowType _subWindowType)
	{
		SetActiveEffect(false);

	}

	private void							OnCloseSubWindow(SubWindowType _subWindowType)
	{
		InitData();
	}

	private void							InitData()
	{
		// Guild info wins when both are set, as after a tower log arrives while match info is
		// still held.
		if(null != guildSiegeUI && null != data.guildInfo)
		{
			guildSiegeUI.Init(data.guildInfo, data.towerInfoList, data.isMy);
			SetActiveData(false);
		}
		else if(null != myGuildSiegeUI && null != data.matchInfo)
		{
			SetActiveData(true);
			myGuildSiegeUI.Init(data.matchInfo, data.isMy);
		}
	}
		
	/// <summary>
	/// A newly looked-at guild replaces the one on show.
	/// </summary>
	private void							OnReceivedBeforeMatchGuildTowerLog()
	{
		GuildWarMgr war						= GuildWarMgr.Instance;
		data.SetData(war.beforeMatchGuildInfo, war.beforeMatchTowerList, false);
		InitData();
	}

	/// <summary>
	/// The guild looked at before a match is attacked: my members who may go are asked for.
	/// </summary>
	public void								OnClickAttack()
	{
		GuildWarMgr.Instance.TryGWarBeforeMatchPlayerList();
	}

	private void							SetActiveEffect(bool _is_active)
	{
		if(null != effectArray)
		{
			int lenght = effectArray.Length;
			for(int i = 0; i < lenght; ++i)
			{
				UIMgr.SetActive(effectArray[i], _is_active);
			}
		}
	}

	private void							SetActiveData(bool _isMy)
	{
		if(null != myGuildSiegeUI)
		{
			UIMgr.SetActive(myGuildSiegeUI.gameObject, _isMy);
		}

		if(null != guildSiegeUI)
		{
			UIMgr.SetActive(guildSiegeUI.gameObject, !_isMy);
		}
	}
}
