using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the guild war season and relays guild war changes to static
/// events. The info classes raise eventUpdatedSeasonInfo and eventChangedRemainPlayAttackChance
/// themselves, so those two are plain delegates.
/// </summary>
public class GuildWarMgr
{
	private static GuildWarMgr _instance = null;
	public static GuildWarMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new GuildWarMgr();
			return _instance;
		}
	}

	public static Action<GWarSeasonUpdate>	eventUpdatedSeasonInfo;
	public static Action<int>	eventChangedRemainPlayAttackChance;
	public static event Action<int>	eventChangedRemainWildCard;
	public static event Action<GWarMatchInfo>	eventUpdatedBattleInfo;
	public static event Action<GWarMatchInfo>	eventUpdatedOtherBattleInfo;
	public static event Action<GWarLogType, Dictionary<ulong, GWarMatchLogInfo>>	eventUpdatedMatchLogList;
	public static event Action	eventUpdatedPlayLogList;
	public static event Action	eventUpdatedTowerLog;
	public static event Action	eventUpdatedSiegeRankList;
	public static event Action	eventEntryAttackMember;
	public static event Action	eventEntryDefenseMember;
	public static event Action	eventReceivedMatchingList;
	public static event Action	eventReceivedBeforeMatchGuildPlayerList;
	public static event Action	eventReceivedBeforeMatchGuildTowerLog;
	public static event Action	eventReceivedHasDefenseTeamMemberList;
	public static event Action	eventGWarFinish;

	// 이번 시즌 : 시즌 정보, 내 길드의 공격/방어 교전
	private readonly CurGWarInfo _curGWarInfo = new CurGWarInfo();

	public CurGWarInfo curGWarInfo { get { return _curGWarInfo; } }
	public GWarSeasonInfo seasonInfo { get { return _curGWarInfo.seasonInfo; } }

	// 길드전 순위 : 이번 시즌, 지난 시즌
	public readonly List<GWarGuildInfo> rankList = new List<GWarGuildInfo>();
	public readonly List<GWarGuildInfo> lastRankList = new List<GWarGuildInfo>();
	// 교전할 상대 길드 후보
	public readonly List<GWarGuildInfo> matchingList = new List<GWarGuildInfo>();
	// 교전 전 살펴본 길드와 그 길드의 수호 타워 배치
	public readonly GWarGuildInfo beforeMatchGuildInfo = new GWarGuildInfo();
	public readonly List<GWarPlayerCL> beforeMatchTowerList = new List<GWarPlayerCL>();
	// 방어팀을 배치한 길드원
	public readonly List<ulong> hasDefenseTeamMemberList = new List<ulong>();
	// 교전별 전투 기록
	public readonly Dictionary<ulong, List<GWarPlayInfo>> playLogDic = new Dictionary<ulong, List<GWarPlayInfo>>();

	public void TryGWarInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_GWarInfo());
	}

	/// <summary>
	/// The season info raises its own updates; a changed wild card count of the attack match is told
	/// here.
	/// </summary>
	public void Recv_GWarInfo(S2C_GWarInfo _res)
	{
		int prevWildCard = _curGWarInfo.attackInfo.remainWildCard;
		_curGWarInfo.UpdateSeasonInfo(_res.season, _res.attack, _res.defenses, _res.guilds);

		if (prevWildCard != _curGWarInfo.attackInfo.remainWildCard && null != eventChangedRemainWildCard)
		{
			eventChangedRemainWildCard(_curGWarInfo.attackInfo.remainWildCard);
		}
	}

	public void TryGWarRankList(Boolean _is_last)
	{
		C2S_GWarRankList req = new C2S_GWarRankList();
		req.isLast = _is_last;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarRankList(S2C_GWarRankList _res)
	{
		List<GWarGuildInfo> list = _res.isLast ? lastRankList : rankList;
		list.Clear();
		for (int i = 0, count = _res.guilds.Count; i < count; i++)
		{
			GWarGuildInfo guild = new GWarGuildInfo();
			guild.UpdateGuildInfo(_res.guilds[i]);
			list.Add(guild);
		}

		if (null != eventUpdatedSiegeRankList)
		{
			eventUpdatedSiegeRankList();
		}
	}

	public void TryGWarRegister(Boolean _is_register)
	{
		C2S_GWarRegister req = new C2S_GWarRegister();
		req.isRegister = _is_register;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarRegister(S2C_GWarRegister _res)
	{
		seasonInfo.Update_IsRegister(_res.isRegister);
	}
}
