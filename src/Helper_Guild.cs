/*
 * Holds the client-side rules for guild screens. Text checks return a localization key on failure.
 * Grade checks compare GDE_GuildMemberType values, where a smaller value is the higher rank; for
 * example, Officer or smaller means elder or above. The player's own grade is read from GuildMgr's
 * member map by account uid. It also covers localization keys for grades and log lines, day and
 * time conversions, and the two-way mapping between GuildJoinType and a pair of float settings.
 * All members are static and keep no state.
 */
using UnityEngine;
using GDS_ClientDefine;
using ProtoDefine;
using ProtoDefine.GameProtocol;

public class Helper_Guild
{
    public Helper_Guild()
    {
    }

    public static bool IsValid_SearchGuildName(string _search_guild_name, out string _err_local_key)
    {
        _err_local_key = string.Empty;

        // Only null or empty is rejected; a string of spaces passes.
        if (true == string.IsNullOrEmpty(_search_guild_name))
        {
            _err_local_key = "ui_guild_search_notice";
            return false;
        }

        return true;
    }

    public static bool IsValid_GuildNotice(string _guild_notice, out string _err_local_key)
    {
        _err_local_key = string.Empty;

        if (false == string.IsNullOrEmpty(_guild_notice))
        {
            // An empty notice is valid. Only more than 200 characters fails, so 200 is the longest
            // accepted notice.
            if (200 < _guild_notice.Length)
            {
                _err_local_key = "ui_guild_err_length_guild_notice";
                return false;
            }
        }

        // 공백만 있으면 정상 처리.

        return true;
    }

    public static bool IsValid_GuildIntroMsg(string _guild_intro, out string _err_local_key)
    {
        _err_local_key = string.Empty;

        // Unlike the notice, the intro must be non-empty. Both failures here return the same key.
        if (true == string.IsNullOrEmpty(_guild_intro))
        {
            _err_local_key = "msgbox_guild_create_name";
            return false;
        }

        if (false == string.IsNullOrEmpty(_guild_intro))
        {
            // Reached only with non-empty text; more than 200 characters fails.
            if (200 < _guild_intro.Length)
            {
                _err_local_key = "msgbox_guild_create_name";
                return false;
            }
        }

        return true;
    }

    public static bool IsValid_GuildLog(string _guild_log, out string _err_local_key)
    {
        _err_local_key = string.Empty;

        if (true == string.IsNullOrEmpty(_guild_log))
        {
            _err_local_key = "ui_guild_err_empty_post_description";
            return false;
        }

        // Posts allow at most 100 characters, half the notice limit.
        if (100 < _guild_log.Length)
        {
            _err_local_key = "ui_guild_err_over_length_post_description";
            return false;
        }

        // 공백만 있으면 정상 처리.

        return true;
    }

    /// <summary>
    /// 마스터에게 길드장 위임 권한이 있는지
    /// </summary>
    public static bool HasAuthority_DelegationMaster(GDE_GuildMemberType _my_grade)
    {
        /// 내가 마스터일 경우
        return GDE_GuildMemberType.GuildMaster == _my_grade;
    }

    /// <summary>
    /// 하위 계급자를 추방할 수 있는지
    /// </summary>
    public static bool HasAuthority_BanishMemberTo(GDE_GuildMemberType _my_grade, GDE_GuildMemberType _target_grade)
    {
        // Acting is only allowed on a larger enum value, so members of equal grade cannot banish
        // each other.
        if (_my_grade < _target_grade)
            return true;

        return false;
    }

    /// <summary>
    /// 계급 변경할 수 있는지
    /// </summary>
    public static bool HasAuthority_ChangeGradeTo(GDE_GuildMemberType _my_grade, GDE_GuildMemberType _target_grade)
    {
        // Unlike banishing, both grades must also lie in the valid member range.
        if (!IsAble_GuildMemberType(_my_grade) || !IsAble_GuildMemberType(_target_grade))
            return false;

        if (_my_grade < _target_grade)
            return true;

        return false;
    }

    /// <summary>
    /// 내 길드 계급 : 길드가 없거나 명단에 없으면 None
    /// </summary>
    public static GDE_GuildMemberType GetMyGrade()
    {
        MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
        if (null == my_guild)
            return GDE_GuildMemberType.None;

        GuildMember me;
        // Returns None when there is no guild info or when the account uid is missing from the
        // member map.
        if (my_guild.members.TryGetValue(AccountMgr.Instance.accountUid, out me))
            return me.memberGrade;

        return GDE_GuildMemberType.None;
    }

    /// <summary>
    /// 가입 승인(가입 신청 목록, 길드원 관리) 권한 : 장로 이상
    /// </summary>
    public static bool HasAuthority_AcceptJoin()
    {
        GDE_GuildMemberType my_grade = GetMyGrade();
        // Grades outside the valid range fail first, so a None outside it can never pass the
        // Officer comparison.
        return IsAble_GuildMemberType(my_grade) && my_grade <= GDE_GuildMemberType.Officer;
    }

    /// <summary>
    /// 길드 소개/공지 변경 권한 : 부길드장 이상
    /// </summary>
    public static bool HasAuthority_ChangeGuildIntro()
    {
        GDE_GuildMemberType my_grade = GetMyGrade();
        // Same shape as AcceptJoin with the bar raised to SubMaster.
        return IsAble_GuildMemberType(my_grade) && my_grade <= GDE_GuildMemberType.SubMaster;
    }

    /// <summary>
    /// 길드 설정 변경(가입 방식, 해체) 권한 : 길드장
    /// </summary>
    public static bool HasAuthority_ChangeOption()
    {
        return HasAuthority_DelegationMaster(GetMyGrade());
    }

    /// <summary>
    /// 길드원 계급 이름 키
    /// </summary>
    public static string GetMemberGradeLocalKey(int _member_grade)
    {
        // Values outside the four known grades give an empty key.
        switch ((GDE_GuildMemberType)_member_grade)
        {
            case GDE_GuildMemberType.GuildMaster:
                return "ui_guild_member_master";
            case GDE_GuildMemberType.SubMaster:
                return "ui_guild_member_sub";
            case GDE_GuildMemberType.Officer:
                return "ui_guild_member_elder";
            case GDE_GuildMemberType.Member:
                return "ui_guild_member_normal";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 출석 시각(초)이 오늘(UTC 날짜)인지
    /// </summary>
    public static bool IsAttendToday(long _attendance_date)
    {
        // Both values are seconds from the same origin, and dividing by 86400 gives a day number.
        // For example, 172800 and 259199 are both day 2. Zero or negative never counts as today.
        return 0 < _attendance_date && (_attendance_date / 86400) == (GameTime.Time / 86400);
    }

    /// <summary>
    /// 남은 초를 시간으로 : 0 이하는 0
    /// </summary>
    public static System.TimeSpan ConvertToTimeSpan(long _remain_seconds)
    {
        // Negative remainders clamp to zero instead of giving a negative span.
        if (_remain_seconds <= 0)
            return System.TimeSpan.Zero;

        return System.TimeSpan.FromSeconds(_remain_seconds);
    }

    /// <summary>
    /// 올바른 길드원 계급인지
    /// </summary>
    public static bool IsAble_GuildMemberType(GDE_GuildMemberType _member_type)
    {
        /// 멤버 타입이 정상 범위 내에 있는지
        return -1 < (int)_member_type && _member_type < GDE_GuildMemberType.End;
    }

    private static string GetGuildWarLocalKey(int _war_type)
    {
        switch ((GuildWarType)_war_type)
        {
            case GuildWarType.DefenseWin:
                return "ui_guild_history_defence_win";

            case GuildWarType.DefenseLose:
                return "ui_guild_history_defence_lose";

            case GuildWarType.Win:
                return "ui_guild_history_attack_win";

            case GuildWarType.Lose:
                return "ui_guild_history_attack_lose";
            default:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// 길드 로그 value1 : 길드전 결과(GuildWarType 1~4) 다음의 길드원 로그, value3 은 길드원 이름
    /// </summary>
    public enum GuildMemberLogType
    {
        /// <summary>
        /// Numbering starts at 5 so member log types can share value1 with the war results, which
        /// use the lower values.
        /// </summary>
        Join = 5,
        Banish,
        ChangeMaster,
    }

    private static string GetGuildMemberLocalKey(int _log_type)
    {
        switch ((GuildMemberLogType)_log_type)
        {
            case GuildMemberLogType.Join:
                return "ui_guild_history_join";

            case GuildMemberLogType.Banish:
                return "ui_guild_history_banish";

            case GuildMemberLogType.ChangeMaster:
                return "ui_guild_history_master";
            default:
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// 길드 로그 문구 : 길드전 결과 로그는 상대 길드명으로, 가입/추방/길드장 위임 로그는 길드원 이름으로, 그 외는 로그 내용 그대로
    /// </summary>
    public static string GetGuildLogText(GuildPostInfo _log)
    {
        // value1 is tried as a war result first, then as a member log type. A found key is
        // formatted with value3; otherwise the raw value3 is returned.
        string log_key = GetGuildWarLocalKey(_log.value1);
        if (string.IsNullOrEmpty(log_key))
        {
            log_key = GetGuildMemberLocalKey(_log.value1);
        }
        if (false == string.IsNullOrEmpty(log_key))
        {
            return LocalizeMgr.GetLocalizeString(log_key, _log.value3);
        }

        return _log.value3;
    }

    /// <summary>
    /// 로그 작성 시각(초) : 현지 시각 "yyyy.MM.dd HH:mm"
    /// </summary>
    public static string GetLogTimeText(long _write_time)
    {
        // Unix seconds are shown in the device's local time zone.
        return System.DateTimeOffset.FromUnixTimeSeconds(_write_time).LocalDateTime.ToString("yyyy.MM.dd HH:mm");
    }

    public static void FindConvertJoinValue(GuildJoinType _join_type, out float _auto_accept, out float _limit_join)
    {
        _auto_accept = .0f;
        // These defaults (auto 0, limit 1) are what any join type other than the two cases below
        // gets.
        _limit_join = 1f;

        switch (_join_type)
        {
            case GuildJoinType.FreeJoin:
                _auto_accept = 0f;
                _limit_join = 0f;
                break;
            case GuildJoinType.ApplyJoin:
                _auto_accept = 1f;
                _limit_join = 0f;
                break;
        }
    }

    public static GuildJoinType GetConvertJoinType(float _auto_accept, float _limit_join)
    {
        GuildJoinType _join_type = GuildJoinType.None;

        // This uses exact float equality, so only 0/0 and 1/0 map back to a join type. Any other
        // pair, including the 0/1 default above, gives None.
        if (0 == _auto_accept && 0 == _limit_join)
        {
            return GuildJoinType.FreeJoin;
        }
        else if (1 == _auto_accept && 0 == _limit_join)
        {
            return GuildJoinType.ApplyJoin;
        }

        return _join_type;
    }
}
