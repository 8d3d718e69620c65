using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using UnityEngine;
using ProtoDefine.GameProtocol;

public struct MarkIndex
{
	public int markIndex;
	public int markColorIndex;
	public int markBGIndex;

	/// <summary>
	/// Clear runs first so that every field is reset before the three indexes are assigned.
	/// </summary>
	public void SetData(int _mark_index, int _mark_color_index, int _mark_bg_index)
	{
		Clear();
		this.markIndex = _mark_index;
		this.markColorIndex = _mark_color_index;
		this.markBGIndex = _mark_bg_index;
	}

	public void Clear()
	{
		this.markIndex = 0;
		this.markColorIndex = 0;
		this.markBGIndex = 0;
	}
}


/// <summary>
/// 길드 추방 상태 정보.
/// </summary>
public class GuildDestroyTimer
{
	/// <summary>
	/// 타이머 활성화.
	/// </summary>
	public bool activate { get; private set; }


	/// <summary>
	/// 타이머 갱신 시간.
	/// </summary>
	public float remainTime { get; private set; }


	/// <summary>
	/// 길드 추방 타이머 초기화.
	/// </summary>
	public void Clear()
	{
		activate = false;
		remainTime = 0.0f;
	}


	/// <summary>
	/// 길드 추방 타이머 시작.
	/// </summary>
	/// <param name="_remain_time"></param>
	public void Start(float _remain_time)
	{
		activate = true;
		remainTime = _remain_time;
	}


	/// <summary>
	/// 길드 추방 타이머 갱신.
	/// </summary>
	public void Update(float _delta_time)
	{
		// Counts down only while active; once it reaches zero it deactivates and clamps to 0, so
		// further Update calls do nothing until Start is called again.
		if (activate == true)
		{
			// For example, with 1.0 remaining and a delta of 1.5 the value would fall to -0.5, but
			// it is clamped to 0 and the timer stops.
			remainTime -= _delta_time;

			if (remainTime <= 0.0f)
			{
				activate = false;
				remainTime = 0.0f;
			}
		}
	}
}


/// <summary>
/// 길드 정보.
/// </summary>
public class GuildInfo
{
	protected Dictionary<ulong, GuildMember> _members = new Dictionary<ulong, GuildMember>();



	/// <summary>
	/// 길드 정보.
	/// </summary>
	/// <param name="_guild_serial"></param>
	protected GuildInfo(ulong _guild_serial)
	{
		guildSerial = _guild_serial;
		guildNotice = string.Empty;
	}

	/// <summary>
	/// 길드 정보.
	/// </summary>
	/// <param name="_guild"></param>
	public GuildInfo(DefGuildRecommand _guild)
	{
		// Recommendation entries carry no guild-war data, so grade and score start at 0.
		SetGuildInfo(_guild.guildUid, _guild.guildName, _guild.intro, _guild.joinType, 0, 0);
		SetMasterInfo(_guild.masterAccountUid, _guild.masterNickname, _guild.masterLevel);
		SetMark(_guild.markbType, _guild.markbColor, _guild.markType, _guild.markColor);

		// A null member list leaves the members dictionary empty while memberCount keeps the count
		// the server sent.
		SetMembers(_guild.memberCount, _guild.memberLimit, null);

		// Recommended guilds are always treated as state 0 with no destroy time.
		DestroyState(0, 0);
	}


	/// <summary>
	/// 길드 정보.
	/// </summary>
	/// <param name="_guild"></param>
	/// <param name="_members"></param>
	public GuildInfo(DefGuild _guild, List<DefGuildMember> _members)
	{
		ResetGuildInfo(_guild, _members);
		SetMasterInfo(_members);
	}


	#region Properties.
	/// <summary>
	/// 길드 시리얼.
	/// </summary>
	public ulong guildSerial { get; protected set; }


	/// <summary>
	/// 길드명.
	/// </summary>
	public string guildName { get; protected set; }


	/// <summary>
	/// 가입 신청 메시지.
	/// </summary>
	public string introMsg { get; protected set; }


	/// <summary>
	/// 가입시 승인 유무.
	/// </summary>
	public GuildJoinType joinType { get; protected set; }


	/// <summary>
	/// 길드장 Acount 시리얼.
	/// </summary>
	public ulong masterAccountSerial { get; protected set; }


	/// <summary>
	/// 길드장 닉네임.
	/// </summary>
	public string masterNickName { get; protected set; }


	/// <summary>
	/// 길드장 레벨.
	/// </summary>
	public int masterLevel { get; protected set; }


	/// <summary>
	/// 길드원 수.
	/// </summary>
	public int memberCount { get; protected set; }


	/// <summary>
	/// 길드원 리밋 수.
	/// </summary>
	public int memberLimit { get; protected set; }


	/// <summary>
	/// 길드전 승격 횟수.
	/// </summary>
	public int guildWarGrade { get; protected set; }


	/// <summary>
	/// 길드전 점수.
	/// </summary>
	public int guildWarScore { get; protected set; }


	/// <summary>
	/// 길드전 순위.
	/// </summary>
	public int guildWarRank { get; protected set; }


	/// <summary>
	/// 길드전 승격 횟수.
	/// </summary>
	public int guildWarGradeLast { get; protected set; }


	/// <summary>
	/// 길드전 점수.
	/// </summary>
	public int guildWarScoreLast { get; protected set; }


	/// <summary>
	/// 길드전 순위.
	/// </summary>
	public int guildWarRankLast { get; protected set; }


	/// <summary>
	/// 길드 공지 메시지.
	/// </summary>
	public string guildNotice { get; protected set; }


	/// <summary>
	/// 마크 뒷면 인덱스.
	/// </summary>
	public int markBackIndex { get; protected set; }

	/// <summary>
	/// 마크 뒷면 색상 인덱스.
	/// </summary>
	public int markBackColorIndex { get; protected set; }

	/// <summary>
	/// 마크 인덱스.
	/// </summary>
	public int markIndex { get; protected set; }

	/// <summary>
	/// 마크 색상 인덱스.
	/// </summary>
	public int markColorIndex { get; protected set; }

	
	/// <summary>
	/// 길드원 리스트.
	/// </summary>
	public Dictionary<ulong, GuildMember> members { get { return _members; } }


	/// <summary>
	/// 길드 상태. 정상, 해체.
	/// </summary>
	public int guildState { get; protected set; }


	/// <summary>
	/// 길드 삭제 예정 시간.
	/// </summary>
	public long destroyExpireTime { get; protected set; }
	#endregion Properties.


	#region Public members.
	/// <summary>
	/// 길드 정보 갱신.
	/// </summary>
	/// <param name="_guild"></param>
	/// <param name="_members"></param>
	public void ResetGuildInfo(DefGuild _guild, List<DefGuildMember> _members)
	{
		SetGuildInfo(_guild.guildUid, _guild.guildName, _guild.intro, _guild.joinType, _guild.guildwarGrade, _guild.guildwarScore);
		// The master comes from the Leader entry of the member list.
		SetMasterInfo(_members);

		SetMark(	_guild.markbType,
					_guild.markbColor,
					_guild.markType,
					_guild.markColor);

		SetMembers(_guild.memberCount, _guild.memberLimit, _members);
		DestroyState(_guild.state, _guild.updateDate);
	}


	/// <summary>
	/// 길드원 반환.
	/// </summary>
	/// <param name="_index"></param>
	public GuildMember GetGuildMember(int _index)
	{
		// Returns the member at this index in dictionary enumeration order, which is not
		// guaranteed to be join order or any sort order; an index out of range gives null.
		if (0 <= _index && _index < members.Count)
		{
			return members.Values.ElementAt(_index);
		}

		return null;
	}
	#endregion Public members.


	#region Private members.
	/// <summary>
	/// 길드 정보 셋팅.
	/// </summary>
	/// <param name="_guild_serial"></param>
	/// <param name="_guild_name"></param>
	/// <param name="_guild_intro"></param>
	/// <param name="_guild_join_type"></param>
	void SetGuildInfo(ulong _guild_serial, string _guild_name, string _guild_intro, int _guild_join_type, int _guild_war_grade, int _guild_war_score)
	{
		guildSerial = _guild_serial;
		guildName = _guild_name;
		introMsg = _guild_intro;
		joinType = (GuildJoinType)_guild_join_type;
		guildWarGrade = _guild_war_grade;
		guildWarScore = _guild_war_score;
	}


	/// <summary>
	/// 길드 마스터 정보 셋팅.
	/// </summary>
	/// <param name="_master_serial"></param>
	/// <param name="_master_nick"></param>
	/// <param name="_master_level"></param>
	public void SetMasterInfo(ulong _master_serial, string _master_nick, int _master_level)
	{
		masterAccountSerial = _master_serial;
		masterNickName = _master_nick;
		masterLevel = _master_level;
	}


	/// <summary>
	/// 길드 마스터 정보 셋팅.
	/// </summary>
	/// <param name="_members"></param>
	void SetMasterInfo(List<DefGuildMember> _members)
	{
		// If there is no Leader-grade entry, or no members at all, the master fields stay as they
		// are.
		if (0 < _members.Count)
		{
			var master = _members.Find(_guild_member => _guild_member != null && (int)GuildMemberType.Leader == _guild_member.guildGrade);

			if (master != null)
			{
				SetMasterInfo(master.accountUid, master.nickname, master.level);
			}
		}
	}


	/// <summary>
	/// 길드 마크 셋팅.
	/// </summary>
	/// <param name="_bg_index"></param>
	/// <param name="_bg_color"></param>
	/// <param name="_index"></param>
	/// <param name="_color"></param>
	void SetMark(int _bg_index, int _bg_color, int _index, int _color)
	{
		markBackIndex = _bg_index;
		markBackColorIndex = _bg_color;
		markIndex = _index;
		markColorIndex = _color;
	}


	/// <summary>
	/// 길드원들 설정.
	/// </summary>
	/// <param name="_members"></param>
	private void SetMembers(int _count, int _limit, List<DefGuildMember> _recv_members)
	{
		memberCount = _count;
		memberLimit = _limit;

		// The dictionary is always rebuilt from scratch, so members missing from the new list are
		// dropped.
		_members.Clear();

		if (_recv_members == null)
		{
			return;
		}

		int count = _recv_members.Count;
		for (int i = 0; i < count; ++i)
		{
			var member = _recv_members[i];

			if(null == member)
			{
				continue;
			}

			// A duplicate accountUid keeps the first entry and skips the later one.
			if (_members.ContainsKey(member.accountUid) == false)
			{
				_members.Add(member.accountUid, new GuildMember(member));
			}
		}

		// Overrides the server count with the number actually stored, after nulls and duplicates
		// are removed.
		memberCount = _members.Count;
	}


	private void DestroyState(int _state, long _destroy_time)
	{
		guildState = _state;
		destroyExpireTime = _destroy_time;
	}
	#endregion Private members.
}


/// <summary>
/// 길드 가입 승인 요청 정보.
/// </summary>
public class GuildJoinRequestUserInfo
{
	public GuildJoinRequestUserInfo(DefGuildMember _member)
	{
		accountSerialID = _member.accountUid;
		accountLevel = _member.level;
		nickName = _member.nickname;
		heroId = _member.heroId;
		level = _member.level;
		lastLoginTime = _member.loginTime;
		arenaGrade = _member.arenaGrade;
		arenaScore = _member.arenaScore;
		heroID = _member.heroId;
		memberGrade = (GDE_GuildMemberType)_member.guildGrade;
	}


	public ulong accountSerialID { get; private set; }

	public int accountLevel { get; private set; }

	public string nickName { get; private set; }
	
	public int heroId { get; private set; }

	public int level { get; private set; }

	public long lastLoginTime { get; private set; }

	public int arenaGrade { get; private set; }

	public int arenaScore { get; private set; }
	
	public GDE_GuildMemberType memberGrade { get; private set; }
	
	public int heroID { get; private set; }	// Client heroTable ID.
}

public class GuildMarkInfo : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	void Update ()
	{
	}
}


/// <summary>
/// 길드원 정보.
/// </summary>
public class GuildMember
{
	#region Creator.
	public GuildMember(DefGuildMember _info)
	{
		accountSerialID = _info.accountUid;
		Refresh(_info);
	}
	#endregion Creator.


	#region Properties.
	public ulong accountSerialID { get; private set; }
	

	public int accountLevel { get; private set; }
	

	public string nickName { get; private set; }
	
	
	public GDE_GuildMemberType memberGrade { get; private set; }


	public int arenaGrade { get; private set; }


	public int arenaScore { get; private set; }


	public int heroID { get; private set; }


	public ulong heroSerialID { get; private set; }


	public long lastLoginTime { get; private set; }

	// GuildWar
	public int guildwarAttackDecIndex { get; private set; }		// 길드전 공격 덱 인덱스(1~5), 0이면 기본 덱
	public int guildwarDefenseDecIndex { get; private set; }	// 길드전 방어 덱 인덱스(9~13), 0이면 기본 덱
	public int guildwarPoint { get; private set; }				// 길드전 공헌자 포인트, 
	public int guildwarPointLast { get; private set; }			// 길드전 전주 공헌자 포인트,
	/// <summary>
	/// A member counts as a default attack or defense member whenever the server sent a nonzero
	/// deck index.
	/// </summary>
	public bool isDefaultAttackMember { get { return gwarAttackSlot > 0; } }
	public bool isDefaultDefenseMember { get { return gwarDefenseSlot > 0; } }
	public int gwarAttackSlot { get; private set; }
	public int gwarDefenseSlot { get; private set; }


	public long attendanceDate { set; get; } 

	public long attendanceDateLast { set; get; } 
	#endregion Properties.


	#region Public members.
	public void SetGrade(GDE_GuildMemberType newGrade)
	{
		memberGrade = newGrade;
	}


	public void Refresh(DefGuildMember _info)
	{
		accountLevel = _info.level;
		nickName = _info.nickname;
		memberGrade = (GDE_GuildMemberType)_info.guildGrade;
		heroID = _info.heroId;
		heroSerialID = _info.heroUid;
		arenaGrade = _info.arenaGrade;
		arenaScore = _info.arenaScore;
		lastLoginTime = _info.loginTime;

		guildwarAttackDecIndex = _info.gwarAttack;
		guildwarDefenseDecIndex = _info.gwarDefense;
		guildwarPoint = _info.gwarPoint;
		guildwarPointLast = _info.gwarPointLast;
		gwarAttackSlot = _info.gwarAttack;	// Client Deck Index.
		gwarDefenseSlot = _info.gwarDefense;	// Client Deck Index.
		attendanceDate = _info.attendanceDate;
		attendanceDateLast = _info.attendanceDateLast;
	}
	#endregion Public members.
}


/// <summary>
/// 길드원 Comparer.
/// </summary>
public class GuildMemberComparer
{
	#region Creator.
	public GuildMemberComparer()
	{

	}
	#endregion Creator.


	#region Properties.
	private static GuildMemberComparer _instance = null;
	/// <summary>
	/// This array is static and indexed by the align type, so its length must track
	/// GuildMemberAlignType.End; align types with no comparer registered in Initialize return null.
	/// </summary>
	private static IComparer<GuildMember>[] _comparerArray = new IComparer<GuildMember>[(int)GuildMemberAlignType.End];

	public static GuildMemberComparer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GuildMemberComparer();
				_instance.Initialize();
			}

			return _instance;
		}
	}
	#endregion Public members.


	#region Private members.
	private void Initialize()
	{
		_comparerArray[(int)GuildMemberAlignType.Contribution] = new GuildMemberComparer_Contribution();
		_comparerArray[(int)GuildMemberAlignType.ContributionDesc] = new GuildMemberComparer_ContributionDesc();

		_comparerArray[(int)GuildMemberAlignType.TotalContribution] = new GuildMemberComparer_TotalContribution();
		_comparerArray[(int)GuildMemberAlignType.TotalContributionDesc] = new GuildMemberComparer_TotalContributionDesc();
	}

	public IComparer<GuildMember> GetComparer(GuildMemberAlignType _align_type)
	{
		// Any value at or above End falls back to ascending contribution; negative values are not
		// guarded.
		if ((int)_align_type < (int)GuildMemberAlignType.End)
			return _comparerArray[(int)_align_type];

		return _comparerArray[(int)GuildMemberAlignType.Contribution];
	}
	#endregion Private members.
}


// ContributionAsc.
public sealed class GuildMemberComparer_Contribution : IComparer<GuildMember>
{
	/// <summary>
	/// Ascending by guildwarPoint; null entries sort after all non-null entries.
	/// </summary>
	public int Compare(GuildMember left, GuildMember right)
	{
		if (left == null)
		{
			if (right == null)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if (right == null)
			{
				return -1;
			}
			else
			{
				return left.guildwarPoint.CompareTo(right.guildwarPoint);
			}
		}
	}
}


public sealed class GuildMemberComparer_ContributionDesc : IComparer<GuildMember>
{
	/// <summary>
	/// Descending by guildwarPoint. A null left compared with a non-null right returns a positive
	/// value, and a null right also returns positive.
	/// </summary>
	public int Compare(GuildMember left, GuildMember right)
	{
		if (left == null)
		{
			if (right == null)
			{
				return 0;
			}
			else
			{
				return 11;
			}
		}
		else
		{
			if (right == null)
			{
				return 1;
			}
			else
			{
				return right.guildwarPoint.CompareTo(left.guildwarPoint);
			}
		}
	}
}


/// <summary>
/// Ascending by this week's points plus last week's points, with nulls last. For example, 30+20=50
/// sorts before 10+60=70.
/// </summary>
public sealed class GuildMemberComparer_TotalContribution : IComparer<GuildMember>
{
	public int Compare(GuildMember left, GuildMember right)
	{
		if (left == null)
		{
			if (right == null)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		else
		{
			if (right == null)
			{
				return -1;
			}
			else
			{
				int leftPoint = left.guildwarPoint + left.guildwarPointLast;
				int rightPoint = right.guildwarPoint + right.guildwarPointLast;
				return leftPoint.CompareTo(rightPoint);
			}
		}
	}
}


public sealed class GuildMemberComparer_TotalContributionDesc : IComparer<GuildMember>
{
	/// <summary>
	/// Descending by combined points, and unlike the ascending version, nulls sort first here.
	/// </summary>
	public int Compare(GuildMember left, GuildMember right)
	{
		if (left == null)
		{
			if (right == null)
			{
				return 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if (right == null)
			{
				return 1;
			}
			else
			{
				int leftPoint = left.guildwarPoint + left.guildwarPointLast;
				int rightPoint = right.guildwarPoint + right.guildwarPointLast;
				return rightPoint.CompareTo(leftPoint);
			}
		}
	}
}

/// <summary>
/// 친구를 대전상대로 지정했을시 필요한 테이블
/// </summary>
public class FriendshipBattleData
{
	ulong								accountUid;
	DefPVPPlayer enemys_PVPDefense;
	DefPVPPlayer enemys_GuildSiegeDefense;

    public void Clear()
    {
        this.accountUid = 0;
		this.enemys_PVPDefense = null;
		this.enemys_GuildSiegeDefense = null;
    }

	public void SetAccountuID(ulong _accountUid)
	{
		this.accountUid = _accountUid;
	}

	public void SetDefenseEnemys(HeroTeamSlot _eSlot, DefPVPPlayer _enemy)
	{
		switch (_eSlot)
		{
		case HeroTeamSlot.DefenseArena:
			this.enemys_PVPDefense = _enemy;
			break;
		case HeroTeamSlot.DefenseGuildSiege:
			this.enemys_GuildSiegeDefense = _enemy;
			break;

		default:
			return;
		}
	}

	public ulong GetAccountID()
	{
		return this.accountUid;
	}

	public DefPVPPlayer GetDefenseEnemy(HeroTeamSlot _eSlot)
	{
		switch (_eSlot)
		{
		case HeroTeamSlot.DefenseArena:
			return this.enemys_PVPDefense;
		case HeroTeamSlot.DefenseGuildSiege:
			return this.enemys_GuildSiegeDefense;

		default:
			return null;
		}
	}
}
