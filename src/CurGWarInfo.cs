/*
 * Keeps the client's copy of the current guild war season: the season record, one attack match and
 * any number of defense matches keyed by match uid. UpdateSeasonInfo refreshes all three from
 * server messages, resolves each match's two guild uids against a shared guild list, and drops
 * defense matches the server no longer sends. UpdateBattleInfo then fills player-level attack and
 * defense data into whichever match GetMatchInfo resolves, so that match must already be known
 * from a season update. The remaining queries combine the match time window, the season's round
 * chances and the attack match's playResult to tell whether a new match may start.
 */
using System.Collections.Generic;
using System.Linq;


//====================================================================================
// 하나의 시즌 정보
//====================================================================================
public partial class CurGWarInfo
{
    /// <summary>
    /// Clear and Update change this object in place rather than replacing it, so the object handed
    /// out by seasonInfo follows later refreshes.
    /// </summary>
    private GWarSeasonInfo _seasonInfo = new GWarSeasonInfo();
    /// <summary>
    /// A matchSerial of 0 means there is no attack match. When the server sends none,
    /// UpdateAttackInfo clears this object instead of setting it to null.
    /// </summary>
    private GWarMatchInfo _attackInfo = new GWarMatchInfo();
    /// <summary>
    /// Entries persist across season updates. Player data filled in by UpdateBattleInfo stays
    /// attached to a defense match until the server stops sending that match.
    /// </summary>
    private Dictionary<ulong, GWarMatchInfo> _defenseInfos = new Dictionary<ulong, GWarMatchInfo>();

    /// <summary>
    /// Scratch list for UpdateDefenseInfos, cleared at the start of each use.
    /// </summary>
    private List<ulong> _tempList_ulong = new List<ulong>();
    /// <summary>
    /// Backing list returned by GetDefenseGuildList. Every call clears and refills this same
    /// instance, so a caller that keeps it sees its contents replaced.
    /// </summary>
    private List<GWarAttackMeGuild> _tempDefenseGuildList = new List<GWarAttackMeGuild>();



    public GWarSeasonInfo seasonInfo
    {
        get { return _seasonInfo; }
    }
    public ulong matchSerial
    {
        get { return _attackInfo != null ? _attackInfo.matchSerial : 0ul; }
    }
    public GWarMatchInfo attackInfo
    {
        get { return _attackInfo; }
    }
    public List<GWarMatchInfo> defenseInfos
    {
        // Builds a new list on each read. The GWarMatchInfo objects in it are the live ones, but
        // adding to or removing from the list leaves the dictionary unchanged.
        get { return _defenseInfos.Values.ToList(); }
    }



    // 준비 단계.
    // 다음 교전을 진행할수 있는 상태(이긴 교전 또는 비긴 교전도 포함)
    public bool IsAbleNextMatch()
    {
        // 교전 가능 시간인지 확인
        if (!IsAbleGWarMatchTime())
        {
            return false;
        }

        // 교전 횟수 체크
        if (!_seasonInfo.hasRoundChance)
        {
            return false;
        }

        // 공격하는 경기가 종료 되지 않았으면 공격 할수 없음
        // 승리한 경기도 포함
        // 무승부도 포함
        if (_attackInfo.matchSerial > 0ul && _attackInfo.playResult <= 0)
        {
            // An attack match exists but has no result yet. For example, serial 7 with playResult
            // 0 blocks. Serial 0 (no attack match) or any positive playResult, a win and a draw
            // alike, lets the check pass.
            return false;
        }

        return true;
    }
    // 교전 가능 시간 : 시즌 교전 시작부터 종료 전까지
    public bool IsAbleGWarMatchTime()
    {
        long now = GameTime.Time;
        // Half-open window in GameTime.Time units: with start 1000 and end 2000, now 1000 is
        // allowed and now 2000 is not.
        return _seasonInfo.config_MatchStart <= now && now < _seasonInfo.config_MatchEnd;
    }
    // 교전중인 경기. 종료되지 않는 경기
    public bool IsRunningWar()
    {
        // Same test as the last check in IsAbleNextMatch, so whenever this returns true,
        // IsAbleNextMatch returns false.
        if (_attackInfo.matchSerial > 0ul && _attackInfo.playResult <= 0)
        {
            return true;
        }
        return false;
    }



    // 시즌 정보 초기화
    public void Clear()
    {
        _seasonInfo.Clear();
        _attackInfo.Clear();
        // Defense entries are removed outright, whereas the season and attack objects are reset in
        // place.
        _defenseInfos.Clear();
    }



    // 시즌 갱신
    public void UpdateSeasonInfo(
        ProtoDefine.GameProtocol.DefGWarSeason _season,
        ProtoDefine.GameProtocol.DefGWarMatch _attack,
        List<ProtoDefine.GameProtocol.DefGWarMatch> _defesnes,
        List<ProtoDefine.GameProtocol.DefGWarGuild> _guilds
        )
    {
        // 시즌 정보 갱신
        _seasonInfo.Update(_season);
        // 경기 정보 갱신 -> 내가 공격하는 경기
        UpdateAttackInfo(_attack, _guilds);
        // 경기 정보 갱신 -> 내가 방어하는 경기
        UpdateDefenseInfos(_defesnes, _guilds);
    }

    // 경기 갱신 -> 내가 공격하는 경기
    private void UpdateAttackInfo(
        ProtoDefine.GameProtocol.DefGWarMatch _attack,
        List<ProtoDefine.GameProtocol.DefGWarGuild> _guilds
        )
    {
        // A null attack match resets the object, so matchSerial becomes 0 and IsAttackMatch turns
        // false.
        if (null == _attack)
        {
            _attackInfo.Clear();
            return;
        }

        // 공격 길드 정보 갱신
        _attackInfo.Update(_attack);
        // A guild uid missing from the list yields null. GWarGuildInfo.UpdateGuildInfo then keeps
        // the previous guild values and logs an error only if it was never filled.
        _attackInfo.UpdateAttackGuildInfo(FindGuildInfoInList(_attack.guildUid, _guilds));
        _attackInfo.UpdateDefenseGuildInfo(FindGuildInfoInList(_attack.dGuildUid, _guilds));
    }
    // 경기 갱신 -> 내가 방어하는 경기
    private void UpdateDefenseInfos(
        List<ProtoDefine.GameProtocol.DefGWarMatch> _defenses,
        List<ProtoDefine.GameProtocol.DefGWarGuild> _guilds
        )
    {
        // Null means no change: existing defense matches are kept. An empty list, by contrast,
        // removes them all through the cleanup loop below.
        if (null == _defenses)
        {
            return;
        }

        // 이미 있는 방어 교전에 대해서 갱신
        _tempList_ulong.Clear();
        // Snapshot of the keys before the update. Each uid the server sends is struck from it, and
        // whatever remains afterwards is removed.
        _tempList_ulong.AddRange(_defenseInfos.Keys.ToList());

        int defenses_count = _defenses.Count;
        for (int i = 0; i < defenses_count; i++)
        {
            ProtoDefine.GameProtocol.DefGWarMatch defMatch = _defenses[i];
            if (null == defMatch)
            {
                continue;
            }

            GWarMatchInfo defInfo;
            // An unknown uid gets a fresh GWarMatchInfo. Its uid is not in the snapshot, so the
            // FindIndex below finds nothing for it.
            if (false == _defenseInfos.TryGetValue(defMatch.matchUid, out defInfo))
            {
                // 기존 교전에 대한 정보가 없으면 추가
                defInfo = new GWarMatchInfo();
                _defenseInfos.Add(defMatch.matchUid, defInfo);
            }

            // 방어 교전 정보 갱신
            defInfo.Update(defMatch);
            defInfo.UpdateAttackGuildInfo(FindGuildInfoInList(defMatch.guildUid, _guilds));
            defInfo.UpdateDefenseGuildInfo(FindGuildInfoInList(defMatch.dGuildUid, _guilds));



            // 터치하는 교전 UID를 임시 리스트에서 제거해서, 이후 갱신 대상에서 제외
            int temp_list_find_index = _tempList_ulong.FindIndex(_val => _val == defMatch.matchUid);
            // Duplicate uids in the incoming list are harmless: the second occurrence updates the
            // same entry again and finds nothing left to remove.
            if (0 <= temp_list_find_index)
            {
                _tempList_ulong.RemoveAt(temp_list_find_index);
            }
        }

        // 터치되지 않은 방어 교전 정보는 종료 되었으므로 제거
        defenses_count = _tempList_ulong.Count;
        for (int i = 0; i < defenses_count; i++)
        {
            // Example: stored {1, 2, 3}, incoming {2, 4}. The snapshot starts as [1, 2, 3], 2 is
            // struck and 4 is added, then 1 and 3 are removed, leaving {2, 4}.
            _defenseInfos.Remove(_tempList_ulong[i]);
        }
    }
    // 리스트에서 해당 길드 찾기.
    private ProtoDefine.GameProtocol.DefGWarGuild FindGuildInfoInList(ulong _guild_serial, List<ProtoDefine.GameProtocol.DefGWarGuild> _guilds)
    {
        // Linear scan that returns the first guild whose guildUid matches. Null list entries are
        // skipped, and a null list or no match gives null.
        if (null != _guilds)
        {
            int guilds_count = _guilds.Count;
            for (int i = 0; i < guilds_count; i++)
            {
                ProtoDefine.GameProtocol.DefGWarGuild guild_info = _guilds[i];
                if (null == guild_info)
                {
                    continue;
                }
                if (guild_info.guildUid == _guild_serial)
                {
                    return guild_info;
                }
            }
        }
        return null;
    }



    //----------------------------------------------------------------



    // 전투 정보 갱신
    public void UpdateBattleInfo(
        ulong _match_serial,
        ProtoDefine.GameProtocol.DefGWarMatch _match_info,

        List<ProtoDefine.GameProtocol.DefGWarAttack> _attacks,
        List<ProtoDefine.GameProtocol.DefGWarPlayer> _attack_players,

        List<ProtoDefine.GameProtocol.DefGWarDefense> _defenses,
        List<ProtoDefine.GameProtocol.DefGWarPlayer> _defense_players
        )
    {
        // Only the attack match or a defense match already registered by UpdateSeasonInfo can be
        // found. Any other serial is logged and its battle data is discarded.
        GWarMatchInfo match_info = GetMatchInfo(_match_serial);
        if (null == match_info)
        {
            UnityEngine.Debug.LogError("UpdateBattleInfo() not found match info");
            return;
        }

        // Match fields are copied before the player lists are applied.
        match_info.Update(_match_info);
        match_info.UpdateAttackPlayers(_attack_players, _attacks);
        match_info.UpdateDefensePlayers(_defense_players, _defenses);
    }

    // 방어 교전 리스트
    public List<ulong> GetDefenseMatchIDList()
    {
        // Copy of the keys, so it does not change when later updates add or remove defense
        // matches.
        return _defenseInfos.Keys.ToList();
    }

    // 교전 정보 반환
    public GWarMatchInfo GetMatchInfo(ulong _match_serial)
    {
        // The attack match is checked first. When no attack match is set its matchSerial is 0, so
        // a serial of 0 resolves to that cleared object rather than null.
        if (null != _attackInfo && _attackInfo.matchSerial == _match_serial)
        {
            return _attackInfo;
        }

        GWarMatchInfo defense_match;
        if (_defenseInfos.TryGetValue(_match_serial, out defense_match))
        {
            return defense_match;
        }
        return null;
    }

    // 공격하는 교전인지 체크
    public bool IsAttackMatch()
    {
        return (null != _attackInfo && 0ul < _attackInfo.matchSerial);
    }
    // 공격하는 교전중 활성화된 교전인지
    public bool IsMyAttackMatchSerial(ulong _match_serial)
    {
        // As in GetMatchInfo, a serial of 0 returns true whenever no attack match is set.
        if (null != _attackInfo && _attackInfo.matchSerial == _match_serial)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// Pairs a defense match serial with the guild attacking in that match; GetDefenseGuildList
    /// returns these.
    /// </summary>
    public class GWarAttackMeGuild
    {
        public GWarAttackMeGuild(ulong _match_serial, GWarGuildInfo _gwar_guild)
        {
            matchSerial = _match_serial;
            gwarGuildInfo = _gwar_guild;
        }

        public ulong matchSerial { get; private set; }

        public GWarGuildInfo gwarGuildInfo { get; private set; }
    }
    
    public List<GWarAttackMeGuild> GetDefenseGuildList()
    {
        _tempDefenseGuildList.Clear();
        List<GWarMatchInfo> defense_infos_list = _defenseInfos.Values.ToList();
        if (null != defense_infos_list)
        {
            foreach (var info in defense_infos_list)
            {
                if (null == info) { continue; }
                if (null == info.attackGuildInfo) { continue; }
                // An entry is added for every defense match, including one whose attack guild was
                // never filled, in which case its guildSerial is still 0.
                _tempDefenseGuildList.Add(new GWarAttackMeGuild(
                    info.matchSerial,
                    info.attackGuildInfo
                    ));
            }
        }
        return _tempDefenseGuildList;
    }
}
