/*
 * Edits either the guild notice or the guild introduction, chosen by the static isNotice. Enabling
 * the window sets the title, fills the input with the current text and its length, sets the hint
 * text for that choice, and then listens for my-guild updates. A notice or description update
 * turns the OK button back on and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GuildSub_EditGuildMessage : GuildSubWindow {

	// ===================
	public InputField		inputMessage;
	public Text				messageCount;
	public LocalizeString 	titleText;
	public Button			okBtn;
	public LocalizeString	backMsgText;

	// ===================
	// properties
	public static bool		isNotice { get; set; }

	// ===================
	// function
	void SetInteractable(bool _interactable) {
		if(null != okBtn) {
			okBtn.interactable = _interactable;
		}
	}

	void OnUpdatedMyGuildInfo(UpdateGuildInfoType _info_type) {
		if(_info_type == UpdateGuildInfoType.GuildNotice ||
			_info_type == UpdateGuildInfoType.GuildDescription ) {
			SetInteractable(true);
			Close();
		}
	}

	/// <summary>
	/// The edit starts from the guild's current notice or description.
	/// </summary>
	void SetPrevInputMsg() {
		MyGuildInfo	_my_guild = GuildMgr.Instance.myGuildInfo;
		string		_prev_msg = string.Empty;
		if(null != _my_guild) {
			_prev_msg = isNotice ? _my_guild.guildNotice : _my_guild.introMsg;
		}

		if(null != inputMessage) {
			inputMessage.text = _prev_msg;
		}

		if(null != messageCount) {
			// Counts the characters of the starting text, or gives 0 when it is null.
			messageCount.text = (null != _prev_msg ? _prev_msg.Length : 0).ToString();
		}
		SetInteractable(true);
	}

	void SetBackMsg() {
		if(null != backMsgText) {
			string _local_key = isNotice ? "ui_guild_information_notice_desc" : "ui_guild_create_introduction_notice";
			backMsgText.SetLocaleKey(_local_key);
		}
	}

	void Init() {
		if(null != titleText) {
			string _local_key = isNotice ? "ui_guild_information_notice" : "ui_guild_introduction";
			titleText.SetLocaleKey(_local_key);
		}
		SetPrevInputMsg();
		SetBackMsg();
	}

	// ===================
	void OnEnable() {
		Init();

		GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
	}

	void OnDisable() {
		GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
	}
}
