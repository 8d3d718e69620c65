using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class GuildSub_GuildInfo : SubWindow {

	// ================
	public GuildInfoUI		guildInfoUI;

	public Text				memberCountText;

	public GameObject		lockIconImage;
	public GameObject		joinBtnObj;
	public GameObject		joinDisableBtnObj;

	public AlignUI_IconText	alignIcon;
	public LocalizeString	autoAccept;

	public ScrollContent_GuildIntro guildIntro;

	public ScrollContent_GuildMemberListItem scrollContent_Before;
	public ScrollContent_GuildMemberListItem scrollContent_After;

	// tutorial.
	public GameObject TutorialGameObject_1;
	public GameObject TutorialGameObject_2;

	// ================
	ScrollContent_GuildMemberListItem		_scrollContent;

	// ================
	// Sub Window
	public static GuildInfo		guildInfo { get; set; }

	protected override SubWindowType GetWindowType() {
		return SubWindowType.guildInfo;
	}

	/// <summary>
	/// Both lists share one item callback, which reads members from guildInfo by row index.
	/// </summary>
	protected override void InitWindow() {
		if(null != scrollContent_Before) {
			scrollContent_Before.eventItemUpdate = OnScrollUpdateListItem;
		}

		if(null != scrollContent_After) {
			scrollContent_After.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	protected override IEnumerator OnProcess_Open() {
		if(null != guildInfo) {
			SetMemberCount();
			SetActiveLock();
			SetActiveJoinBtn();
			SetGuildInfo();
			SetListUpdate();
			SetAutoAccept();
		}

		GuildMgr.eventChangedJoinAcceptState += OnChangedJoinAcceptState;

		yield return null;
	}

	protected override IEnumerator OnProcess_Close() {
		GuildMgr.eventChangedJoinAcceptState -= OnChangedJoinAcceptState;

		yield return null;
	}

	void OnScrollUpdateListItem(int _item_index, GuildMemberUI _instance) {
		if(null != guildInfo) {
			// Row indexes run from 0 to memberCount - 1, the count given to the list. A null
			// member leaves the row unfilled.
			GuildMember	_guild_member = guildInfo.GetGuildMember(_item_index);
			if(null != _guild_member) {
				_instance.Init(_guild_member);
			}
		}
	}

	// ================
	// function
	void SetGuildInfo() {
		if(null != guildInfoUI) {
			guildInfoUI.Init(guildInfo, true);

			SetIntroAlign();

			// Runs after guildInfoUI.Init, so the master name's preferred width already reflects
			// the new name when the icon is aligned beside it.
			if(null != alignIcon && null != guildInfoUI.guildMaster) {
				alignIcon.AlignIconText(guildInfoUI.guildMaster.preferredWidth);
			}
		}
	}

	void SetListUpdate() {
		SetActiveContent();

		if(null != _scrollContent) {
			// For example, 12 members give a 12-row list, and OnScrollUpdateListItem fills each
			// row.
			_scrollContent.TryListUpdate(guildInfo.memberCount);
		}
	}

	void SetMemberCount() {
		if(null != memberCountText) {
			// For example, 12 members with a limit of 30 show 12/30.
			memberCountText.text = string.Format("{0}/{1}", guildInfo.memberCount, guildInfo.memberLimit);
		}
	}

	/// <summary>
	/// Before joining a guild the list with the join button shows, after joining the other one.
	/// </summary>
	void SetActiveContent() {
		// Having any myGuildInfo counts as joined, even when the guild viewed is another one.
		bool	_is_joined = null != GuildMgr.Instance.myGuildInfo;

		if(null != scrollContent_Before) {
			UIMgr.SetActive(scrollContent_Before.gameObject, !_is_joined);
		}

		if(null != scrollContent_After) {
			UIMgr.SetActive(scrollContent_After.gameObject, _is_joined);
		}

		_scrollContent = _is_joined ? scrollContent_After : scrollContent_Before;
	}

	void SetAutoAccept() {
		if(null != autoAccept) {
			// Only OK_Auto shows auto-accept as on; every other join type shows it as off.
			string	_text_key = guildInfo.joinType == ProtoDefine.GameProtocol.GuildJoinType.OK_Auto ?
				"msgbox_guild_option_autoaccept_on" : "msgbox_guild_option_autoaccept_off";
			autoAccept.SetLocaleKey(_text_key);
		}
	}

	void SetActiveJoinBtn() {
		// Here _active means joining is closed (join type NO), and the disabled button then shows
		// in place of the join button.
		bool	_active = ProtoDefine.GameProtocol.GuildJoinType.NO == guildInfo.joinType;
		
		if(null != joinBtnObj) {
			UIMgr.SetActive(joinBtnObj, !_active);
		}

		if(null != joinDisableBtnObj) {
			UIMgr.SetActive(joinDisableBtnObj, _active);
		}
	}

	void SetIntroAlign() {
		if(null != guildIntro) {
			guildIntro.Align();
		}
	}

	void SetActiveLock() {
		if(null != lockIconImage) {
			// The lock icon marks the same closed state as the disabled join button.
			bool	_active = ProtoDefine.GameProtocol.GuildJoinType.NO == guildInfo.joinType;
			UIMgr.SetActive(lockIconImage, _active);
		}
	}

	// ================
	// click
	public void OnClickJoin() {
		if(null != guildInfo) {
			// This only sends the request. The window closes when the join accept state event
			// arrives, whatever the state.
			GuildMgr.Instance.TryGuildJoin(guildInfo.guildSerial);
		}
	}

	// ================
	// self events
	void OnChangedJoinAcceptState(GuildJoinAcceptState _state) {
		CloseWindow();
	}
}
