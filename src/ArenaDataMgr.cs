/*
 * Turns arena protocol records (rankings, battle history, match candidates and player summaries)
 * into plain client data objects, and sends and routes arena requests and replies. ArenaDataMgr is
 * one shared instance. It sends history, ranking and opponent-info requests for a given map type.
 * It hands ranking lists and the login mode state to the battle handler registered for that map
 * type. The only state it keeps is, per arena, the absolute UTC tick at which the opponent list
 * may be refreshed; the match-list replies write it and GetMatchRefreshRemainTick reads it.
 * ArenaSelectedMatchData picks either a match-list entry (rival) or a history entry (revenge) as
 * the opponent to fight.
 */
using System.Collections.Generic;

using UnityEngine;
using ProtoDefine.GameProtocol;

//=========================================================

// 랭킹 리스트 데이터
public class ArenaRankingListData
{
	public OtherPlayerLobbyType lobbyType;
	public ulong accountID;
	public int grade;
	public string nickName;
	public string guildName;
	public int profileActorID;
	public int level;
	public int rank;
	public int rankLast;
	public int score;
	public int scoreLast;
	public int serverIdx;
	public int serverRank;

	public ArenaRankingListData()
	{

	}

	/// <summary>
	/// A null record leaves every field, lobby type included, as it was, so a reused object keeps
	/// its previous row.
	/// </summary>
	public void SetData(DefPVPRank _data, OtherPlayerLobbyType _type)
	{
		if(_data != null)
		{
			this.lobbyType = _type;
			this.accountID = _data.accountUid;
			this.grade = _data.grade;
			this.nickName = _data.nickname;
			this.guildName = _data.guildName;
			this.profileActorID = _data.profileHeroId;
			this.level = _data.level;
			this.rank = _data.rank;
			this.rankLast = _data.rankLast;
			this.score = _data.score;
			this.scoreLast = _data.scoreLast;
			this.serverIdx = _data.serverIdx;
			this.serverRank = _data.serverRank;
		}
	}
}

//=========================================================

// 아레나 전적 리스트
public class ArenaRecordListData
{
	public GDE_MapType contentType;

	public int			recordIndex;
	public ulong		recordSerialID;
	public BattleFinishType revengeResult;
	public BattleFinishType defenseResult;
	public long			timeStamp;

	public ulong		enemyAccountID;
	public string		enemyNickName;
	public string		enemyGuildName;
	public int			enemyProfileActorID;
	public int			enemyLevel;
	public int			enemyGrade;
	public int			enemyScore;
	public int			enemyServerIdx;
	public int			enemyServerRank;
	public ArenaRecordListData()
	{
	}

	/// <summary>
	/// contentType and recordIndex are set even when the record is null; all other fields then keep
	/// their earlier values.
	/// </summary>
	public void InitData(int _index, DefPVPHistoryInfo _data, GDE_MapType _content_type)
	{
		this.contentType = _content_type;
		recordIndex = _index;
		if(_data != null)
		{
			recordSerialID = _data.historyUid;
			revengeResult = (BattleFinishType)_data.playResult;
			defenseResult = (BattleFinishType)_data.result;
			timeStamp = _data.timestamp;

			enemyAccountID = _data.enemyUid;
			enemyNickName = _data.nickname;
			enemyGuildName = _data.guildName;
			enemyProfileActorID = _data.heroId;
			enemyLevel = _data.level;
			enemyGrade = _data.grade;
			enemyScore = _data.score;
			enemyServerIdx = _data.serverIdx;
			enemyServerRank = _data.serverRank;
		}
	}

	/// <summary>
	/// Revenge is offered only while no revenge battle has finished for this record, that is, while
	/// revengeResult is still None.
	/// </summary>
	public bool IsValidRevenge()
	{
		return BattleFinishType.None == revengeResult;
	}

	void CopyDamageList(List<int> _src_list, List<int> _dst_list)
	{
		if(_src_list != null && _dst_list != null)
		{
			_dst_list.Clear();
			int serverListCount = _src_list.Count;
			for(int i = 0; i < serverListCount; ++i)
			{
				_dst_list.Add(_src_list[i]);
			}
		}
	}

	/// <summary>
	/// Builds one damage value per team slot from server hero stats. Entries are read in order, up
	/// to the group's slotCount. An entry counts only when its heroUid matches the serial of the
	/// actor in the same slot; otherwise 0 is written. Example: slotCount 3 and five stats whose
	/// second uid does not match give [d0, 0, d2]. A null stats entry also gives 0, so output
	/// positions stay aligned with slots.
	/// </summary>
	void CopyDamageList(List<DefHeroStats> _src_list, BattleActorDataGroup _group, List<int> _dst_list)
	{
		if(_src_list != null && _group != null && _dst_list != null)
		{
			_dst_list.Clear();
			int slotCount = _group.slotCount;
			int serverListCount = _src_list.Count;
			for(int i = 0; i < serverListCount; ++i)
			{
				if(slotCount <= i)
				{
					break;
				}

				int damage = 0;
				DefHeroStats heroStates = _src_list[i];
				if(heroStates != null)
				{
					if(_group.GetActor(i).actorSerial == heroStates.heroUid)
					{
						damage = heroStates.damage;
					}
					else
					{
						if (UnityEngine.Debug.isDebugBuild)
							UnityEngine.Debug.LogWarning("invalid actorSerial");
					}
				}
				_dst_list.Add(damage);
			}
		}
	}
}

//=========================================================

// 아레나 매칭 리스트
public class ArenaMatchListData
{
	public ulong			matchSerial;
	public BattleFinishType	playResult;

	public ulong		accountID;
	public string		nickName;
	public int			profileActorID;
	public int			level;
	public int			grade;
	public int			score;

	/// <summary>
	/// A null record logs an error in debug builds and leaves every field at its default: zero,
	/// null, and the enum value 0 for playResult.
	/// </summary>
	public ArenaMatchListData(DefPVPMatchInfo _data)
	{
		if(_data != null)
		{
			matchSerial = _data.matchUid;
			playResult = (BattleFinishType)_data.playResult;
			accountID = _data.enemyUid;
			nickName = _data.nickname;
			profileActorID = _data.heroId;
			level = _data.level;
			grade = _data.grade;
			score = _data.score;

		}
		else
		{
			if (UnityEngine.Debug.isDebugBuild)
				Debug.LogError("matchData is null");
		}
	}

	/// <summary>
	/// Any result other than Win keeps the opponent fightable, so both unplayed and lost matches
	/// can be chosen again.
	/// </summary>
	public bool IsValidBattle()
	{
		return !(BattleFinishType.Win == playResult);
	}
}

//=========================================================

// 아레나 선택 매칭
public class ArenaSelectedMatchData
{
	public PVPMatchType matchType;
	public ulong matchSerial;
	public ulong accountID;
	
	public ArenaSelectedMatchData()
	{
		
	}

	/// <summary>
	/// The two Init overloads choose where the opponent ids come from. A match-list entry becomes a
	/// rival fight keyed by its match serial. A history entry becomes a revenge keyed by its record
	/// serial. Clear resets only the two ids, so with null data matchType keeps whatever it held
	/// before.
	/// </summary>
	public void Init(ArenaMatchListData _data)
	{
		Clear();

		if(_data != null)
		{
			matchType = PVPMatchType.Rival;
			matchSerial = _data.matchSerial;
			accountID = _data.accountID;
		}
	}

	public void Init(ArenaRecordListData _data)
	{
		Clear();

		if(_data != null)
		{
			matchType = PVPMatchType.Revenge;
			matchSerial = _data.recordSerialID;
			accountID = _data.enemyAccountID;
		}
	}

	public void Clear()
	{
		accountID = 0;
		matchSerial = 0;
	}
}

//=========================================================

// 등급전 유저 데이터
public class BattleUserAccountData
{
	public ulong	accountID;
	public string	nickName = string.Empty;
	public int		accountLevel;
	public int		profileActorID;
	public int		pvpGrade;
	public int		pvpScore;
	public int		serverIndex;

	public BattleUserAccountData()
	{

	}

	public void InitData(DefPVPPlayer _data)
	{
		if(_data != null)
		{
			this.accountID = _data.accountUid;
			this.accountLevel = _data.level;
			this.nickName = _data.nickname;
			this.profileActorID = _data.profileHeroId;
			this.pvpGrade = _data.grade;
			this.pvpScore = _data.score;
			this.serverIndex = _data.serverIdx;
		}
		else
		{
			if (UnityEngine.Debug.isDebugBuild)
				UnityEngine.Debug.LogError("invalid PVPPlayer");
		}
	}

	/// <summary>
	/// Works like the first overload, but level and nickname come from the arguments instead of the
	/// record.
	/// </summary>
	public void InitData(DefPVPPlayer _data, int _level, string _nick_name)
	{
		if(_data != null)
		{
			this.accountID = _data.accountUid;
			this.accountLevel = _level;
			this.nickName = _nick_name;
			this.profileActorID = _data.profileHeroId;
			this.pvpGrade = _data.grade;
			this.pvpScore = _data.score;
			this.serverIndex = _data.serverIdx;
		}
		else
		{
			if (UnityEngine.Debug.isDebugBuild)
				UnityEngine.Debug.LogError("invalid PVPPlayer");
		}
	}

	/// <summary>
	/// The team reply carries no arena grade or score, so pvpGrade and pvpScore keep their previous
	/// values.
	/// </summary>
	public void InitData(S2C_OtherPlayerTeam _data)
	{
		if(_data != null)
		{
			this.accountID = _data.accountUid;
			this.accountLevel = _data.level;
			this.nickName = _data.nickname;
			this.profileActorID = _data.profileHeroId;
			this.serverIndex = _data.serverIdx;
		}
		else
		{
			if (UnityEngine.Debug.isDebugBuild)
				UnityEngine.Debug.LogError("invalid OtherPlayerAccount");
		}
	}
}

//=========================================================

// 아레나 창들의 요청 중 battle handle이 보내지 않는 것: 상대 정보, 대전 기록, 순위 목록.
// 응답은 그 아레나의 battle handle이 받는다.
public class ArenaDataMgr
{
	private static ArenaDataMgr _instance = null;
	/// <summary>
	/// Created on first access and then shared; nothing here resets it.
	/// </summary>
	public static ArenaDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ArenaDataMgr();
			return _instance;
		}
	}

	// 아레나별로 상대 목록을 다시 받을 수 있는 시각 (UTC 틱)
	private readonly Dictionary<GDE_MapType, long> _matchRefreshTick = new Dictionary<GDE_MapType, long>();

	public void Recv_PVPMatchList(S2C_PVPMatchList _res)
	{
		// The value is stored as is and overwrites the previous one for Arena.
		// GetMatchRefreshRemainTick compares it with DateTime.UtcNow.Ticks, so it must be an
		// absolute UTC tick count.
		_matchRefreshTick[GDE_MapType.Arena] = _res.matchRefreshTime;
	}

	public void Recv_PVMMatchList(S2C_PVMMatchList _res)
	{
		_matchRefreshTick[GDE_MapType.ArenaMinor] = _res.matchRefreshTime;
	}

	/// <summary>
	/// 상대 목록을 다시 받을 수 있을 때까지 남은 틱 (지났으면 0).
	/// </summary>
	public long GetMatchRefreshRemainTick(GDE_MapType _map_type)
	{
		// An arena with no reply yet leaves tick at 0, which lies in the past, so the result is 0.
		// Example: a stored value of now plus 300000000 ticks returns 300000000, which is thirty
		// seconds at 100 ns per tick.
		long tick;
		_matchRefreshTick.TryGetValue(_map_type, out tick);
		return System.Math.Max(0, tick - System.DateTime.UtcNow.Ticks);
	}

	/// <summary>
	/// 상대 하나의 팀 정보 (라이벌은 매치 번호, 복수는 기록 번호). 아레나(Arena)와 마이너(ArenaMinor)만.
	/// </summary>
	public void TryMatchInfo(GDE_MapType _map_type, PVPMatchType _match_type, ulong _uid)
	{
		// Only ArenaMinor uses the PVM request; every other map type, TeamArena and ArenaWorld
		// included, falls through to the PVP request.
		if (GDE_MapType.ArenaMinor == _map_type)
		{
			C2S_PVMMatchInfo req = new C2S_PVMMatchInfo();
			req.matchType = (int)_match_type;
			req.matchListUid = _uid;
			NetworkMgr.GetInstance().Request(req);
		}
		else
		{
			C2S_PVPMatchInfo req = new C2S_PVPMatchInfo();
			req.matchType = (int)_match_type;
			req.matchListUid = _uid;
			NetworkMgr.GetInstance().Request(req);
		}
	}

	public void TryHistoryList(GDE_MapType _map_type)
	{
		// Map types other than these four send nothing.
		switch (_map_type)
		{
			case GDE_MapType.Arena:			NetworkMgr.GetInstance().Request(new C2S_PVPHistoryList()); break;
			case GDE_MapType.ArenaMinor:	NetworkMgr.GetInstance().Request(new C2S_PVMHistoryList()); break;
			case GDE_MapType.TeamArena:		NetworkMgr.GetInstance().Request(new C2S_TeamPVPHistoryList()); break;
			case GDE_MapType.ArenaWorld:	NetworkMgr.GetInstance().Request(new C2S_PVWHistoryList()); break;
		}
	}

	public void TryRankingList(GDE_MapType _map_type, ArenaSeasonType _season_type)
	{
		// One request type serves every arena; map and season travel as ints. Recv_PVPRankingList
		// routes the reply by the mapType and seasonType fields it carries.
		C2S_PVPRankingList req = new C2S_PVPRankingList();
		req.mapType = (int)_map_type;
		req.seasonType = (int)_season_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// 순위 목록은 그 아레나의 battle handle로 간다.
	/// </summary>
	public void Recv_PVPRankingList(S2C_PVPRankingList _res)
	{
		ArenaSeasonType seasonType = (ArenaSeasonType)_res.seasonType;
		// Each handler is cast to its concrete class, and the two team arenas take the list
		// through Recv_TeamPVPRankingList. A reply for any other map type is dropped.
		switch ((GDE_MapType)_res.mapType)
		{
			case GDE_MapType.Arena:
				((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Recv_PVPRankingList(seasonType, _res.ranks);
				break;
			case GDE_MapType.ArenaMinor:
				((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Recv_PVPRankingList(seasonType, _res.ranks);
				break;
			case GDE_MapType.TeamArena:
				((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Recv_TeamPVPRankingList(seasonType, _res.ranks);
				break;
			case GDE_MapType.ArenaWorld:
				((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Recv_TeamPVPRankingList(seasonType, _res.ranks);
				break;
		}
	}

	/// <summary>
	/// 로그인 뒤의 모드 상태: 네 아레나의 내 기록과 시즌.
	/// </summary>
	public void Recv_UserState(S2C_UserState _res)
	{
		// Each arena part of the reply is optional; a missing part leaves that handler untouched.
		if (null != _res.pvp)
			((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).Init(_res.pvp);
		if (null != _res.pvm)
			((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).Init(_res.pvm);
		if (null != _res.teamPvp)
			((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).Init(_res.teamPvp);
		if (null != _res.worldPvp)
			((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld)).Init(_res.worldPvp);
	}
}
