/*
 * Main guild window. Opening subscribes to GuildMgr events and shows either the pre-join or the
 * post-join screen, depending on whether myGuildInfo exists; closing removes the same handlers.
 * Sub-windows open on GuildMgr events. Each open closes the others and hides the background
 * effects, and each close either chains into a reserved sub-window or restores the effects. Guild
 * creation spans two events: eventCreatedGuild sets a flag, and the next full guild-info update
 * opens the creation-complete window.
 */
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

	/// <summary>
	/// Set by OnCreatedGuild and cleared once the completion window opens, so that window waits
	/// until a full guild-info update arrives with a guild present.
	/// </summary>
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

	protected override IEnumerator OnProcess_Close()
	{
		GuildMgr.eventOpenGuildSubWinodw -= OnOpenGuildSubWinodw;
		GuildMgr.eventCloseGuildSubWinodw -= OnCloseGuildSubWinodw;
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
		GuildMgr.eventChangedSelectGuild -= OnChangedSearchGuild;
		GuildMgr.eventLeavedGuild -= OnLeavedGuild;

		GuildMgr.eventCreatedGuild -= OnCreatedGuild;
		GuildMgr.eventDestroyGuild -= OnChangedGuildState;
		GuildMgr.eventBanishedGuild -= OnChangedGuildState;
		yield return null;
	}

	void OnOpenGuildSubWinodw(EGuildSubWinType _guild_sub_type, EGuildSubWinType _reserve_type)
	{
		CloseAllGuildSubWindow();

		// Only MakeGuildMark and EditGuildMessage receive _reserve_type, so only those two can
		// chain to another sub-window when they close; the rest open with None.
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

		// Effects stay hidden while a sub-window is open and come back through
		// OnCloseGuildSubWinodw or ActiveGuildUI.
		SetActiveEffectArray(false);
	}

	void SetActiveEffectArray(bool _active)
	{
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
	/// 길드 유무에 따라 가입 전/후 화면 중 하나만 보인다
	/// </summary>
	void ActiveGuildUI()
	{
		// Any open sub-window is closed when the screen is rebuilt, for example after leaving,
		// destruction or banishment.
		CloseAllGuildSubWindow();
		SetActiveEffectArray(true);

		// A non-null myGuildInfo is the only test for membership.
		bool is_joined = null != GuildMgr.Instance.myGuildInfo;

		if (null != guildJoinBefore) {
			UIMgr.SetActive(guildJoinBefore.gameObject, !is_joined);
		}

		if (null != guildJoinAfter) {
			UIMgr.SetActive(guildJoinAfter.gameObject, is_joined);
			if (is_joined) {
				// Init runs only when joined, so each rebuild resets the post-join screen to its
				// first tab.
				guildJoinAfter.Init();
			}
		}
	}

	/// <summary>
	/// 전체 갱신은 화면을 다시 고르고, 막 만든 길드면 생성 완료 창을 띄운다
	/// </summary>
	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		// Partial updates such as a mark change are ignored here; panels that need them subscribe
		// on their own, as the creation form does.
		if (UpdateGuildInfoType.All != _update_type) {
			return;
		}

		ActiveGuildUI();

		// If a full update arrives without a guild, the flag is kept, so a later update can still
		// open the completion window.
		if (_isCreateGuild && null != GuildMgr.Instance.myGuildInfo) {
			_isCreateGuild = false;
			OnOpenGuildSubWinodw(EGuildSubWinType.CreatedGuild, EGuildSubWinType.None);
		}
	}

	/// <summary>
	/// 검색(선택)한 길드의 정보창을 띄운다
	/// </summary>
	void OnChangedSearchGuild(ulong _guild_serial)
	{
		GuildInfo guild_info = GuildMgr.Instance.selectGuildInfo;
		// The info window opens only when the selected guild's serial matches the event's serial.
		if (null == guild_info || guild_info.guildSerial != _guild_serial) {
			return;
		}

		// The guild is stored in GuildSub_GuildInfo's static field before the guildInfo sub-window
		// is opened.
		GuildSub_GuildInfo.guildInfo = guild_info;
		UIMgr.OpenSubWindow(SubWindowType.guildInfo);
	}

	/// <summary>
	/// 닫힌 창이 예약한 창이 있으면 이어서 열고, 없으면 배경 이펙트를 되살린다
	/// </summary>
	void OnCloseGuildSubWinodw(EGuildSubWinType _reserve_type)
	{
		if (EGuildSubWinType.None != _reserve_type) {
			// The reserved window opens with no reservation of its own, so chaining goes only one
			// step.
			OnOpenGuildSubWinodw(_reserve_type, EGuildSubWinType.None);
			return;
		}

		SetActiveEffectArray(true);
	}

	void OnCreatedGuild()
	{
		// Only sets the flag; the completion window waits for OnUpdatedMyGuildInfo.
		_isCreateGuild = true;
	}

	/// <summary>
	/// Destruction and banishment share this handler and rebuild the screen, just as leaving does.
	/// </summary>
	void OnChangedGuildState()
	{
		ActiveGuildUI();
	}

	void OnLeavedGuild()
	{
		ActiveGuildUI();
	}
}
