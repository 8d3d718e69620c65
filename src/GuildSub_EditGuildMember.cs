/*
 * Lets a guild member with authority act on one other member. The static data must hold that
 * member before the window is enabled, because Init reads it to show the icon, level, name and
 * grade and the buttons my grade permits. Init also subscribes to the grade, master and
 * member-list events, and Clear removes them. Pressing master or deport disables the buttons and
 * sends the request. A matching event turns the buttons back on and closes the window, and for
 * grade or master changes it also shows a message with the member's new grade.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSub_EditGuildMember : GuildSubWindow {

	// ====================
	// define
	public struct EditGuildData {
		public ulong	serialID;
		public int		level;
		public string	nickName;
		public int		heroID;
		public int		memberGrade;

		public void SetData(ulong _serial, int _level, int _hero_id, string _nick_name, int _member_grade) {
			serialID = _serial;
			level = _level;
			nickName = _nick_name;
			heroID = _hero_id;
			memberGrade = _member_grade;
		}

		public void Clear() {
			serialID = 0;
			level = 0;
			nickName = string.Empty;
			heroID = 0;
			memberGrade = 0;
		}
	}

	// ====================
	public static EditGuildData		data;

	public UIAssetIcon		actorIcon;
	public Text				levelNameText;
	public Image			memberGrade;
	public SpriteList		memberGradeList;
	/// <summary>
	/// Indexed by EditGuildBtnType: Master 0, GradeUp 1, GradeDown 2, Deport 3.
	/// </summary>
	public Button[]			editBtnArray;

	// ====================
	// C#
	protected override void Init() {
		SetActive();
		SetBtnInteractable(true);
		SetActorIcon(data.heroID);
		SetLevelName(data.level, data.nickName);
		SetMemberGrade(data.memberGrade);

		GuildMgr.eventChangedMemberGrade += OnChangedMemberGrade;
		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
		GuildMgr.eventChangedGuildMaster += OnChangedGuildMaster;
	}

	protected override void Clear() {
		GuildMgr.eventChangedMemberGrade -= OnChangedMemberGrade;
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
		GuildMgr.eventChangedGuildMaster -= OnChangedGuildMaster;
	}

	// ====================
	// click
	/// <summary>
	/// The buttons stay off until the reply closes the window.
	/// </summary>
	public void OnClick_Master() {
		SetBtnInteractable(false);
		GuildMgr.Instance.TryGuildChangeMaster(data.serialID);
	}

	public void OnClick_Deport() {
		SetBtnInteractable(false);
		GuildMgr.Instance.TryGuildBanish(data.serialID);
	}

	/// <summary>
	/// _change_type is the member's new grade and picks the message. Close runs Clear, but data is
	/// not wiped, so ShowMessage can still use the nickname.
	/// </summary>
	void OnChangedMemberGrade(ulong _serial, GDE_GuildMemberType _change_type) {
		SetBtnInteractable(true);		
		Close();
		ShowMessage(_change_type);
	}

	void OnChangedGuildMaster() {
		SetBtnInteractable(true);
		Close();
		ShowMessage(GDE_GuildMemberType.GuildMaster);
	}

	/// <summary>
	/// Grades not listed give an empty key, and ShowMessage then shows nothing.
	/// </summary>
	string GetMemberGradeLocalKey(GDE_GuildMemberType _change_type) {
		switch(_change_type) {
		case GDE_GuildMemberType.GuildMaster:
			return "msgbox_guild_member_master";
		case GDE_GuildMemberType.SubMaster:
			return "msgbox_guild_member_sub_desc";
		case GDE_GuildMemberType.Officer:
			return "msgbox_guild_member_elder_desc";
		case GDE_GuildMemberType.Member:
			return "msgbox_guild_member_normal_desc";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Any member-list update closes the window; other update kinds are ignored.
	/// </summary>
	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type) {
		if(_update_type == UpdateGuildInfoType.GuildMembers) {
			SetBtnInteractable(true);		
			Close();
		}
	}

	/// <summary>
	/// Shows only the edit buttons my grade allows on the edited member's grade.
	/// </summary>
	void SetActive() {
		// Grades compare by enum value, a smaller value being a higher grade. Suppose GuildMaster,
		// SubMaster, Officer and Member run in that order. A SubMaster then sees GradeUp for a
		// Member (SubMaster < Member - 1) but not for an Officer.
		GDE_GuildMemberType		_my_grade = Helper_Guild.GetMyGrade();
		GDE_GuildMemberType		_target_grade = (GDE_GuildMemberType)data.memberGrade;
		bool					_can_change = Helper_Guild.HasAuthority_ChangeGradeTo(_my_grade, _target_grade);

		// Handing over the master role needs the delegation right and a target whose grade differs
		// from mine, so it never shows for someone of my own grade.
		SetActiveEditBtn((int)EditGuildBtnType.Master, Helper_Guild.HasAuthority_DelegationMaster(_my_grade) && _my_grade != _target_grade);
		// Raising stops one grade below mine; lowering stops at Member.
		SetActiveEditBtn((int)EditGuildBtnType.GradeUp, _can_change && _my_grade < _target_grade - 1);
		// GradeDown shows only while the target's grade value is below Member's, that is, while a
		// lower grade is left to drop to.
		SetActiveEditBtn((int)EditGuildBtnType.GradeDown, _can_change && _target_grade < GDE_GuildMemberType.Member);
		SetActiveEditBtn((int)EditGuildBtnType.Deport, Helper_Guild.HasAuthority_BanishMemberTo(_my_grade, _target_grade));
	}

	void SetLevelName(int _level, string _nick_name) {
		if(null != levelNameText) {
			levelNameText.text = string.Format("Lv.{0} {1}", _level, _nick_name);
		}
	}

	/// <summary>
	/// Tells which grade the edited member now holds.
	/// </summary>
	void ShowMessage(GDE_GuildMemberType _change_type) {
		string	_local_key = GetMemberGradeLocalKey(_change_type);
		if(false == string.IsNullOrEmpty(_local_key)) {
			// The nickname is passed along with the key to build the localized text.
			SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString(_local_key, data.nickName));
		}
	}

	/// <summary>
	/// Null slots are skipped.
	/// </summary>
	void SetBtnInteractable(bool _interactable) {
		int		_length = editBtnArray.Length;
		for(int i=0; i<_length; i++) {
			if(null != editBtnArray[i]) {
				editBtnArray[i].interactable = _interactable;
			}
		}
	}

	void SetMemberGrade(int _member_grade) {
		if(null != memberGrade && null != memberGradeList) {
			memberGrade.sprite = memberGradeList.GetSprite(_member_grade);

			// If the list gives no sprite for this grade, the icon hides instead of showing an
			// empty image.
			bool	_active = (null != memberGrade.sprite);
			UIMgr.SetActive(memberGrade.gameObject, _active);
		}
	}

	void SetActorIcon(int _hero_id) {
		if(null != actorIcon) {
			actorIcon.LoadActorIcon(_hero_id, false);
		}
	}

	/// <summary>
	/// Out-of-range indexes are ignored, so a shorter array leaves those buttons as they are.
	/// </summary>
	void SetActiveEditBtn(int _index, bool _active) {
		if(0 <= _index && _index < editBtnArray.Length) {
			UIMgr.SetActive(editBtnArray[_index].gameObject, _active);
		}
	}

	// ====================
	enum EditGuildBtnType {
		/// <summary>
		/// -1 never matches an array slot, so SetActiveEditBtn ignores it.
		/// </summary>
		None = -1,
		Master,
		GradeUp,
		GradeDown,
		Deport,
	}
}
