/*
 * Displays a guild's summary panel from either a GuildInfo or a guild-war GWarGuildInfo. Each Init
 * overload stores its source and calls the Set helpers, and every helper skips a UI element that
 * is not assigned. The GuildInfo overloads fill every field. The guild-war overloads set only
 * mark, name, master, score and grade, leaving message, notice and member count as they were. The
 * overloads that take _grade and _scroe show those values instead of the ones on the info object.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public partial class GuildInfoUI : MonoBehaviour {

	public GuildMark	guildMark;
	public Text			guildName;
	public Text			guildMaster;
	public Text			guildMessage;
	public Text			guildNotice;
	public Text			guildScore;
	public Text			guildMemberCount;
	public ArenaGradeUI gradeUI;
	public AlignUI_IconText alignIconText;

	/// <summary>
	/// Read later by the parameterless SetGuildMessage, by SetGuildNotice's fallback and by
	/// SetGuildMemberCount, so these depend on a prior GuildInfo Init.
	/// </summary>
	protected GuildInfo		guildInfo;
	protected GWarGuildInfo guildWarInfo;

	#region Init
	public void Init(GuildInfo _guild_info, bool _is_name_only = false)
	{
		if (null == _guild_info) {
			return;
		}

		guildInfo = _guild_info;

		SetGuildMark(guildInfo.markIndex, guildInfo.markColorIndex, guildInfo.markBackIndex);
		SetGuildName(guildInfo.guildName, guildInfo.memberCount, _is_name_only);
		SetGuildMaster(guildInfo.masterNickName, guildInfo.masterLevel);
		SetGuildMessage();
		// An empty notice makes SetGuildNotice fall back to guildInfo.guildNotice.
		SetGuildNotice(string.Empty);
		SetGuildScore(guildInfo.guildWarScore);
		SetGuildGrade(guildInfo.guildWarGrade);
		SetGuildMemberCount();
	}

	public void Init(GuildInfo _guild_info, int _grade, int _scroe, bool _is_name_only = false)
	{
		if (null == _guild_info) {
			return;
		}

		guildInfo = _guild_info;

		SetGuildMark(guildInfo.markIndex, guildInfo.markColorIndex, guildInfo.markBackIndex);
		SetGuildName(guildInfo.guildName, guildInfo.memberCount, _is_name_only);
		SetGuildMaster(guildInfo.masterNickName, guildInfo.masterLevel);
		SetGuildMessage();
		SetGuildNotice(string.Empty);
		SetGuildScore(_scroe);
		SetGuildGrade(_grade);
		SetGuildMemberCount();
	}

	public void Init(GWarGuildInfo _guild_info, bool _is_name_only = false)
	{
		if (null == _guild_info) {
			return;
		}
		
		guildWarInfo = _guild_info;
		
		SetGuildMark(_guild_info.markIndex, _guild_info.markColor, _guild_info.markBGIndex);
		// Guild-war info passes 0 as the member count, so without _is_name_only the name reads
		// like "Name (0)".
		SetGuildName(_guild_info.guildName, 0, _is_name_only);
		SetGuildMaster(_guild_info.masterNickName, _guild_info.masterLevel);
		SetGuildScore(_guild_info.guildWarScore);
		SetGuildGrade(_guild_info.guildWarGrade);
	}

	public void Init(GWarGuildInfo _guild_info, int _grade, int _scroe, bool _is_name_only = false)
	{
		if (null == _guild_info) {
			return;
		}
		
		guildWarInfo = _guild_info;
		
		SetGuildMark(_guild_info.markIndex, _guild_info.markColor, _guild_info.markBGIndex);
		SetGuildName(_guild_info.guildName, 0, _is_name_only);
		SetGuildMaster(_guild_info.masterNickName, _guild_info.masterLevel);
		SetGuildScore(_scroe);
		SetGuildGrade(_grade);
	}
	#endregion

	#region Set
	void SetGuildGrade(int _grade)
	{
		if (null != gradeUI) {
			gradeUI.SetGrade_Guild(_grade);
		}
	}

	public void SetGuildMark(int _mark_index, int _color_index, int _back_index)
	{
		if (null != guildMark) {
			guildMark.Init(_mark_index, _color_index, _back_index);
		}
	}

	/// <summary>
	/// A public overload for callers whose intro text differs from the stored guildInfo.introMsg.
	/// </summary>
	public void SetGuildMessage(string _intro_msg)
	{
		if (null != guildMessage) {
			guildMessage.text = _intro_msg;
		}
	}

	void SetGuildMessage()
	{
		if (null != guildMessage) {
			guildMessage.text = guildInfo.introMsg;
		}
	}

	/// <summary>
	/// A null or empty argument falls back to the stored guildInfo's notice, so calling it with no
	/// argument relies on a prior GuildInfo Init.
	/// </summary>
	public void SetGuildNotice(string noticeMsg = "") {
		if (null != guildNotice) {
			guildNotice.text = (string.IsNullOrEmpty(noticeMsg)) ? guildInfo.guildNotice : noticeMsg;
		}
	}

	/// <summary>
	/// Only the name when _is_name_only, otherwise the name with its member count.
	/// </summary>
	void SetGuildName(string _guild_name, int _member_count, bool _is_name_only)
	{
		if (null != guildName) {
			// For example, "Dragons" with 12 members gives "Dragons (12)".
			guildName.text = _is_name_only ? _guild_name : string.Format("{0} ({1})", _guild_name, _member_count);
		}
	}

	void SetGuildMaster(string _master_nick_name, int _master_level)
	{
		if (null != guildMaster) {
			// For example, a level 35 master shows "Lv.35 " followed by the nickname.
			guildMaster.text = string.Format("Lv.{0} {1}", _master_level, _master_nick_name);
		}
	}

	/// <summary>
	/// Members over the member limit, e.g. "12/30".
	/// </summary>
	void SetGuildMemberCount()
	{
		if (null != guildMemberCount) {
			guildMemberCount.text = string.Format("{0}/{1}", guildInfo.memberCount, guildInfo.memberLimit);
		}
	}

	/// <summary>
	/// The guild's score with the player's own share of it, e.g. "1200 (150)".
	/// </summary>
	protected void SetGuildScore(int _guild_score, int _personal_score)
	{
		if (null != guildScore) {
			guildScore.text = string.Format("{0} ({1})", _guild_score, _personal_score);
		}
	}

	/// <summary>
	/// The single-score form used by every Init here; the two-score form above is protected, for
	/// derived classes.
	/// </summary>
	void SetGuildScore(int _score)
	{
		if (null != guildScore) {
			guildScore.text = _score.ToString();
		}
	}
	#endregion
}
