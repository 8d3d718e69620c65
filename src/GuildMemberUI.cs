/*
 * Shows a player row for guild members, join requests and guild-war players. Each Init overload
 * copies identity fields into the public properties and calls the private Set helpers, which skip
 * any UI element left unassigned. The GuildMember overload also sets last-login days and
 * contribution. The join-request overload sets login days but not contribution, and the raw-values
 * overload sets neither. The guild-war overload sets only the icon and level/name and leaves
 * memberGrade unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;
using GDS = GDS_ClientDefine;

/// <summary>
/// GuildMemberUI for memberInfo and joinRequest
/// </summary>
public partial class GuildMemberUI : MonoBehaviour {

	public UIAssetIcon	actorIcon;
	public Text levelNameText;
	public Text nameText;
	public Text accessDayText;
	public Image memberGradeImage;
	public Text memberGradeText;
	public Text contributeText;
	public ArenaGradeUI arenaGrade;
	public Text arenaGradeText;
	public Text arenaScoreText;

	public SpriteList	memberGradeList;

	/// <summary>
	/// These properties hold the values from the last Init, so subclasses can act on the row, as
	/// GuildMemberListItem does when it opens the editor.
	/// </summary>
	public ulong serialID { get; private set; }

	public int level { get; private set; }

	public int heroID { get; private set; }

	public string nickName { get; private set; }

	public int memberGrade { get; private set; }

	#region Init
	public void Init(GuildMember _guild_member)
	{
		if (null == _guild_member) {
			return;
		}

		serialID		= _guild_member.accountSerialID;
		level			= _guild_member.accountLevel;
		heroID			= _guild_member.heroID;
		nickName		= _guild_member.nickName;
		memberGrade		= (int)_guild_member.memberGrade;

		SetActorIcon(_guild_member.heroID);
		SetLevelName(_guild_member.accountLevel, _guild_member.nickName, false);
		SetTime(_guild_member.lastLoginTime);
		SetArenaGrade(_guild_member.arenaGrade);
		SetArenaScore(_guild_member.arenaScore);
		SetMemberGrade((int)_guild_member.memberGrade);
		SetMemberContribute(_guild_member.guildwarPointLast);
	}

	/// <summary>
	/// _grade and _score are the arena grade and score, not the guild member grade.
	/// </summary>
	public void Init(ulong _serialID, int _hero_id, int _level, string _nick_name, int _member_grade, int _grade, int _score, bool _is_only_level = false)
	{
		serialID		= _serialID;
		level			= _level;
		heroID			= _hero_id;
		nickName		= _nick_name;
		memberGrade		= _member_grade;

		SetActorIcon(_hero_id);
		SetLevelName(_level, _nick_name, _is_only_level);
		SetArenaGrade(_grade);
		SetArenaScore(_score);
		SetMemberGrade(_member_grade);
	}

	public void Init(GWarPlayerCL _player_data, bool _is_only_level = false)
	{
		if (null == _player_data) {
			return;
		}
		
		serialID		= _player_data.accountSerial;
		level			= _player_data.level;
		heroID			= _player_data.heroID;
		nickName		= _player_data.nickName;

		SetActorIcon(heroID);
		SetLevelName(level, nickName, _is_only_level);
	}

	public void Init(GuildJoinRequestUserInfo _join_req_info)
	{
		if (null == _join_req_info) {
			return;
		}

		serialID		= _join_req_info.accountSerialID;
		level			= _join_req_info.accountLevel;
		heroID			= _join_req_info.heroID;
		nickName		= _join_req_info.nickName;
		memberGrade		= (int)_join_req_info.memberGrade;

		SetActorIcon(_join_req_info.heroID);
		SetLevelName(_join_req_info.accountLevel, _join_req_info.nickName, false);
		SetTime(_join_req_info.lastLoginTime);
		SetArenaGrade(_join_req_info.arenaGrade);
		SetArenaScore(_join_req_info.arenaScore);
		SetMemberGrade((int)_join_req_info.memberGrade);
	}
	#endregion

	void SetMemberGrade(int _member_grade)
	{
		if (null != memberGradeImage && null != memberGradeList) {
			// Grade 3 is shown without an image; any other grade uses the sprite at that index in
			// memberGradeList.
			bool is_spriteShow = 3 != _member_grade;
			UIMgr.SetActive(memberGradeImage.gameObject, is_spriteShow);

			if (is_spriteShow) {
				memberGradeImage.sprite = memberGradeList.GetSprite(_member_grade);
			}
		}

		if (null != memberGradeText) {
			// Shows the grade's name even when the image is hidden.
			memberGradeText.text = LocalizeMgr.GetLocalizeString(Helper_Guild.GetMemberGradeLocalKey(_member_grade));
		}
	}

	/// <summary>
	/// With _is_only_level the level text holds the level alone; the name text always holds the name.
	/// </summary>
	void SetLevelName(int _level, string _nick_name, bool _is_only_level)
	{
		if (null != levelNameText) {
			levelNameText.text = _is_only_level ? string.Format("Lv.{0}", _level) : string.Format("Lv.{0} {1}", _level, _nick_name);
		}

		if (null != nameText) {
			nameText.text = _nick_name;
		}
	}

	/// <summary>
	/// Whole days since the last login; 0 is today.
	/// </summary>
	void SetTime(long _last_login_time)
	{
		if (null != accessDayText) {
			// Integer division by 86400 seconds drops partial days, so 90000 seconds ago gives 1.
			// A login time ahead of GameTime.Time gives a negative count, which is clamped to 0.
			long days = (GameTime.Time - _last_login_time) / 86400;
			accessDayText.text = (0 < days ? days : 0).ToString();
		}
	}

	void SetArenaGrade(int _grade)
	{
		if (null != arenaGrade) {
			arenaGrade.SetGrade(_grade);
		}

		if (null != arenaGradeText) {
			// The arena grade's name comes from its data-sheet row; an unknown grade shows empty
			// text.
			GDS.GDS_ArenaGrade script = GDSM.GetData<GDS.GDS_ArenaGrade>(_grade);
			arenaGradeText.text = (null != script) ? LocalizeMgr.GetLocalizeString(script.InName) : string.Empty;
		}
	}

	void SetMemberContribute(int _point)
	{
		if (null != contributeText) {
			contributeText.text = _point.ToString();
		}
	}

	void SetActorIcon(int _hero_id)
	{
		if (null != actorIcon) {
			actorIcon.LoadActorIcon(_hero_id, false);
		}
	}

	void SetArenaScore(int _scroe)
	{
		if (null != arenaScoreText) {
			// A score of 0 or below hides the text instead of showing 0.
			bool is_show = 0 < _scroe;
			UIMgr.SetActive(arenaScoreText.gameObject, is_show);

			if (is_show) {
				arenaScoreText.text = _scroe.ToString();
			}
		}
	}
}
