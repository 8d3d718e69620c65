using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;
using GDS = GDS_ClientDefine;

public partial class GuildWindow : MainWindow
{
	public GuildJoin_Before	guildJoinBefore;
	public GuildJoin_After guildJoinAfter;

	public GuildSub_CreatedGuild		subCreatedGuild;
	public GuildSub_EditGuildMember		subEditGuildMember;
	public GuildSub_GuildInfo			subGuildInfo;
	public GuildSub_GuildMember			subGuildMember;
	public GuildSub_GuildOption			subGuildOption;
	public GuildSub_MakeGuildMark		subMakeGuildMark;
	public GuildSub_EditGuildMessage	subEditGuildMessage;
	public GuildSub_DestroyGuild		subDestroyGuild;
	public GuildSub_AttendanceReward	subAttendReward;
	public GuildSub_SelectFriendshipBattle subSelectFriendshipBattle;

	public GameObject[]	effectArray;

	bool _isCreateGuild = false;

	protected override WindowType GetWindowType()
	{
		return WindowType.guild;
	}

	protected override void InitWindow() {}

	/// <summary>
	/// Subscribes what OnProcess_Close removes, then shows the UI for the guild state.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		GuildMgr.eventOpenGuildSubWinodw += OnOpenGuildSubWinodw;
		GuildMgr.eventCloseGuildSubWinodw += OnCloseGuildSubWinodw;
		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
		GuildMgr.eventChangedSelectGuild += OnChangedSearchGuild;
		GuildMgr.eventLeavedGuild += OnLeavedGuild;
		GuildMgr.eventCreatedGuild += OnCreatedGuild;
		GuildMgr.eventDestroyGuild += OnChangedGuildState;
		GuildMgr.eventBanishedGuild += OnChangedGuildState;
		ActiveGuildUI();
		yield return null;
	}

	/// <summary>
	/// Undoes the event subscriptions so a closed window no longer receives guild events.
	/// </summary>
	protected override IEnumerator OnProcess_Close()
	{
		GuildMgr.eventOpenGuildSubWinodw -= OnOpenGuildSubWinodw;
		GuildMgr.eventCloseGuildSubWinodw -= OnCloseGuildSubWinodw;
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
		GuildMgr.eventChangedSelectGuild -= OnChangedSearchGuild;
		GuildMgr.eventLeavedGuild -= OnLeavedGuild;

		GuildMgr.eventCreatedGuild -= OnCreatedGuild;
		// Disbanding and banishment both refresh the whole guild UI, like leaving does.
		GuildMgr.eventDestroyGuild -= OnChangedGuildState;
		GuildMgr.eventBanishedGuild -= OnChangedGuildState;
		yield return null;
	}

	/// <summary>
	/// Only one sub-window is shown at a time; only the mark and message editors get the reserve
	/// type, and the rest get None.
	/// </summary>
	void OnOpenGuildSubWinodw(EGuildSubWinType _guild_sub_type, EGuildSubWinType _reserve_type)
	{
		// DestroyGuild and GuildInfo are not closed by CloseAllGuildSubWindow, so they may stay
		// open under the next sub-window.
		CloseAllGuildSubWindow();

		switch (_guild_sub_type) {
		case EGuildSubWinType.CreatedGuild: {
			if (null != subCreatedGuild) {
				subCreatedGuild.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.EditGulidMember: {
			if (null != subEditGuildMember) {
				subEditGuildMember.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.GuildMember: {
			if (null != subGuildMember) {
				subGuildMember.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.GuildOption: {
			if (null != subGuildOption) {
				subGuildOption.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.MakeGuildMark: {
			if (null != subMakeGuildMark) {
				subMakeGuildMark.Open(_reserve_type);
			}
		} break;
		case EGuildSubWinType.EditGuildMessage: {
			if (null != subEditGuildMessage) {
				subEditGuildMessage.Open(_reserve_type);
			}
		} break;
		case EGuildSubWinType.DestroyGuild: {
			if (null != subDestroyGuild) {
				subDestroyGuild.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.AttendanceReward: {
			if (null != subAttendReward) {
				subAttendReward.Open(EGuildSubWinType.None);
			}
		} break;
		case EGuildSubWinType.SelectFriendshipBattle: {
			if (null != subSelectFriendshipBattle) {
				subSelectFriendshipBattle.Open(EGuildSubWinType.None);
			}
		} break;
		}

		// Background effects are hidden while any sub-window is open.
		SetActiveEffectArray(false);
	}

	void SetActiveEffectArray(bool _active)
	{
		// Throws if effectArray is null; an empty array does nothing.
		if (0 < effectArray.Length) {
			for (int i = 0, count = effectArray.Length; i < count; ++i) {
				UIMgr.SetActive(effectArray[i], _active);
			}
		}
	}

	void CloseAllGuildSubWindow()
	{
		if (null != subCreatedGuild) {
			subCreatedGuild.CloseUI();
		}
		
		if (null != subEditGuildMember) {
			subEditGuildMember.CloseUI();
		}
		
		if (null != subGuildMember) {
			subGuildMember.CloseUI();
		}
		
		if (null != subGuildOption) {
			subGuildOption.CloseUI();
		}
		
		if (null != subMakeGuildMark) {
			subMakeGuildMark.CloseUI();
		}
		
		if (null != subEditGuildMessage) {
			subEditGuildMessage.CloseUI();
		}

		if (null != subAttendReward) {
			subAttendReward.CloseUI();
		}

		if (null != subSelectFriendshipBattle) {
			subSelectFriendshipBattle.CloseUI();
		}
	}

	/// <summary>
	/// Only sets the flag; the UI is not rebuilt here.
	/// </summary>
	void OnCreatedGuild()
	{
		_isCreateGuild = true;
	}

	void OnChangedGuildState()
	{
		ActiveGuildUI();
	}

	void OnLeavedGuild()
	{
		ActiveGuildUI();
	}
}
