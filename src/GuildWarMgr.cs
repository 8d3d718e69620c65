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

	// 교전할 상대 길드 후보
	public void TryGWarMatchingList()
	{
		NetworkMgr.GetInstance().Request(new C2S_GWarMatchingList());
	}

	public void Recv_GWarMatchingList(S2C_GWarMatchingList _res)
	{
		matchingList.Clear();
		for (int i = 0, count = _res.guilds.Count; i < count; i++)
		{
			GWarGuildInfo guild = new GWarGuildInfo();
			guild.UpdateGuildInfo(_res.guilds[i]);
			matchingList.Add(guild);
		}

		if (null != eventReceivedMatchingList)
		{
			eventReceivedMatchingList();
		}
	}

	// 교전 전 상대 길드의 수호 타워 배치
	public void TryGWarBeforeMatchTowerLog(GWarGuildInfo _guild)
	{
		C2S_GWarBeforeMatchTowerLog req = new C2S_GWarBeforeMatchTowerLog();
		req.guildUid = _guild.guildSerial;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarBeforeMatchTowerLog(S2C_GWarBeforeMatchTowerLog _res)
	{
		beforeMatchGuildInfo.UpdateGuildInfo(_res.guild);
		beforeMatchTowerList.Clear();
		for (int i = 0, count = _res.players.Count; i < count; i++)
		{
			GWarPlayerCL player = new GWarPlayerCL();
			player.Update(_res.players[i]);
			beforeMatchTowerList.Add(player);
		}

		if (null != eventReceivedBeforeMatchGuildTowerLog)
		{
			eventReceivedBeforeMatchGuildTowerLog();
		}
	}

	// 살펴본 길드를 공격할 내 길드원
	public void TryGWarBeforeMatchPlayerList()
	{
		C2S_GWarBeforeMatchPlayerList req = new C2S_GWarBeforeMatchPlayerList();
		req.guildUid = beforeMatchGuildInfo.guildSerial;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarBeforeMatchPlayerList(S2C_GWarBeforeMatchPlayerList _res)
	{
		if (null != GuildMgr.Instance.myGuildInfo)
		{
			GuildMgr.Instance.myGuildInfo.UpdateMembers(_res.members, null);
		}

		if (null != eventReceivedBeforeMatchGuildPlayerList)
		{
			eventReceivedBeforeMatchGuildPlayerList();
		}
	}

	// 살펴본 길드에 공격대 배치 : 교전 시작
	public void TryGWarEntryAttack(List<ulong> _account_serials)
	{
		C2S_GWarEntryAttack req = new C2S_GWarEntryAttack();
		req.guildUid = beforeMatchGuildInfo.guildSerial;
		req.accountUids.AddRange(_account_serials);
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarEntryAttack(S2C_GWarEntryAttack _res)
	{
		_curGWarInfo.UpdateSeasonInfo(_res.season, _res.attack, null, _res.guilds);

		if (null != eventEntryAttackMember)
		{
			eventEntryAttackMember();
		}
	}

	// 방어팀을 배치한 길드원
	public void TryGWarHasDefenseTeamMemberList()
	{
		NetworkMgr.GetInstance().Request(new C2S_GWarHasDefenseTeamMemberList());
	}

	public void Recv_GWarHasDefenseTeamMemberList(S2C_GWarHasDefenseTeamMemberList _res)
	{
		hasDefenseTeamMemberList.Clear();
		hasDefenseTeamMemberList.AddRange(_res.accountUids);

		if (null != eventReceivedHasDefenseTeamMemberList)
		{
			eventReceivedHasDefenseTeamMemberList();
		}
	}

	// 수호대 배치
	public void TryGWarEntryDefense(List<ulong> _account_serials)
	{
		C2S_GWarEntryDefense req = new C2S_GWarEntryDefense();
		req.accountUids.AddRange(_account_serials);
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarEntryDefense(S2C_GWarEntryDefense _res)
	{
		seasonInfo.Update_Entry(_res.entry);

		if (null != eventEntryDefenseMember)
		{
			eventEntryDefenseMember();
		}
	}

	// 교전의 전투 현황 : 공격자와 방어자
	public void TryGWarBattleInfo(ulong _match_serial)
	{
		C2S_GWarBattleInfo req = new C2S_GWarBattleInfo();
		req.matchUid = _match_serial;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// My attack match's battle is told as mine (and as finished once it has a result); a match I
	/// defend in as another's.
	/// </summary>
	public void Recv_GWarBattleInfo(S2C_GWarBattleInfo _res)
	{
		GWarMatchInfo match_info = _curGWarInfo.GetMatchInfo(_res.matchUid);
		if (null == _res.match || null == match_info)
		{
			return;
		}

		_curGWarInfo.UpdateBattleInfo(_res.matchUid, _res.match, _res.attacks, _res.attackPlayers, _res.defenses, _res.defensePlayers);

		if (false == _curGWarInfo.IsMyAttackMatchSerial(_res.matchUid))
		{
			if (null != eventUpdatedOtherBattleInfo)
			{
				eventUpdatedOtherBattleInfo(match_info);
			}
			return;
		}

		if (null != eventUpdatedBattleInfo)
		{
			eventUpdatedBattleInfo(match_info);
		}
		if (0 < match_info.playResult && null != eventGWarFinish)
		{
			eventGWarFinish();
		}
	}

	// 수호 타워 하나의 기록 : 방어자, 방어팀, 그 타워를 공격한 전투
	public GWarTowerLog towerLog { get; private set; }

	public void TryGWarTowerLog(ulong _match_serial, ulong _account_serial)
	{
		C2S_GWarTowerLog req = new C2S_GWarTowerLog();
		req.matchUid = _match_serial;
		req.accountUid = _account_serial;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarTowerLog(S2C_GWarTowerLog _res)
	{
		if (null == _res.player)
		{
			return;
		}

		towerLog = new GWarTowerLog(_res.defense, _res.plays, _res.players, _res.player.arenaGrade, _res.player.arenaScore, _res.player.nickname, _res.player.level);
		// 그 탑의 방어 팀이 점령전 전투의 적 팀이 된다
		((BattleHandle_GuildSiege)BattleHandle.GetBattleHandler(GDE_MapType.GuildSiege)).InitEnemyTeam(_res.defense);

		if (null != eventUpdatedTowerLog)
		{
			eventUpdatedTowerLog();
		}
	}

	// 교전 기록 : 상대 길드가 _log_type 쪽에 선 내 길드의 교전
	public void TryGWarMatchLogList(GWarLogType _log_type)
	{
		C2S_GWarMatchLogList req = new C2S_GWarMatchLogList();
		req.logType = (int)_log_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// Each match gets the guild on the log's side as its opponent (the match keeps it too, for
	/// the windows opened from a match); told by match serial.
	/// </summary>
	public void Recv_GWarMatchLogList(S2C_GWarMatchLogList _res)
	{
		GWarLogType log_type = (GWarLogType)_res.logType;
		Dictionary<ulong, GWarMatchLogInfo> match_log_dic = new Dictionary<ulong, GWarMatchLogInfo>();
		for (int i = 0, count = _res.matches.Count; i < count; i++)
		{
			GWarMatchLogInfo log_info = new GWarMatchLogInfo(_res.matches[i]);
			DefGWarGuild guild = _res.guilds.Find(g => log_info.IsValidEnemyGuildSerial(log_type, g.guildUid));
			if (null != guild)
			{
				log_info.UpdateGuildInfo(log_type, guild);
				if (GWarLogType.ATTACK == log_type)
				{
					log_info.match.UpdateAttackGuildInfo(guild);
				}
				else
				{
					log_info.match.UpdateDefenseGuildInfo(guild);
				}
			}
			match_log_dic[_res.matches[i].matchUid] = log_info;
		}

		if (null != eventUpdatedMatchLogList)
		{
			eventUpdatedMatchLogList(log_type, match_log_dic);
		}
	}

	// 교전 하나의 전투 기록
	public void TryGWarPlayLogList(ulong _match_serial)
	{
		C2S_GWarPlayLogList req = new C2S_GWarPlayLogList();
		req.matchUid = _match_serial;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarPlayLogList(S2C_GWarPlayLogList _res)
	{
		List<GWarPlayInfo> play_list = new List<GWarPlayInfo>();
		for (int i = 0, count = _res.plays.Count; i < count; i++)
		{
			GWarPlayInfo play = new GWarPlayInfo(_res.plays[i]);
			_res.players.ForEach(play.UpdatePlayerInfo);
			play_list.Add(play);
		}
		playLogDic[_res.matchUid] = play_list;

		if (null != eventUpdatedPlayLogList)
		{
			eventUpdatedPlayLogList();
		}
	}
}
