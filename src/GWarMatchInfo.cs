/*
 * Holds one guild war match as the client sees it: scalar match fields copied from the server
 * message, the attacking and defending guilds, and attack and defense players keyed by account
 * uid. Update copies the match fields. UpdateAttackPlayers and UpdateDefensePlayers first create
 * or refresh players from the player list, then apply per-player attack or defense records to
 * players already present. After defense data is applied, the tower index array is rebuilt from
 * each defender's slot, and only then is the defense area regrouped. The update methods add or
 * refresh players but do not remove them; Clear resets every field and collection in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;


//====================================================================================
// 경기에 대한 정보
//====================================================================================
public partial class GWarMatchInfo
{
    /// <summary>
    /// The guild objects are reused; Clear and the Update*GuildInfo methods change them in place
    /// instead of replacing them.
    /// </summary>
    private GWarGuildInfo _attackGuildInfo = new GWarGuildInfo();
    private GWarGuildInfo _defenseGuildInfo = new GWarGuildInfo();
    /// <summary>
    /// Keyed by account uid; GetPlayerInfo searches this dictionary before the attack one.
    /// </summary>
    private Dictionary<ulong, GWarDefensePlayerInfo> _defensePlayerDic = new Dictionary<ulong, GWarDefensePlayerInfo>();
    private Dictionary<ulong, GWarAttackPlayerInfo> _attackPlayerDic = new Dictionary<ulong, GWarAttackPlayerInfo>();

    // 수홍타워에 배치된 길드원 정보
    // 플레이어의 정보가 바뀌면 이 인덱스 테이블도 초기화 해야 한다.
    private GWarDefensePlayerInfo[] _towerIndex = new GWarDefensePlayerInfo[GameDB.Guild.GuildWarMaxMember];
    // 방어수호대 구역
    private GWarDefenseArea _defenseArea = new GWarDefenseArea();



    /// <summary>
    /// Both constructors clear first, which also empties the tower index and both dictionaries.
    /// </summary>
    public GWarMatchInfo()
    {
        Clear();
    }
    public GWarMatchInfo(ProtoDefine.GameProtocol.DefGWarMatch _match_info)
    {
        Clear();
        // Update reads the message without a null check, so this constructor needs a non-null
        // message.
        Update(_match_info);
    }



    public ulong matchSerial { get; protected set; }
    public ulong attackGuildSerial { get; protected set; }
    public ulong defenseGuildSerial { get; protected set; }
    public int season { get; protected set; }
    public int round { get; protected set; }
    public long startTime { get; protected set; }
    public long endTime { get; protected set; }
    public int entry { get; protected set; }
    public int dEntry { get; protected set; }
    public int useWildcard { get; protected set; }
    public int wildcardMax { get; protected set; }
    /// <summary>
    /// CurGWarInfo treats 0 or below as an unfinished match and any positive value as finished.
    /// </summary>
    public int playResult { get; protected set; }
    public int play { get; protected set; }
    public int win { get; protected set; }
    public int dWin { get; protected set; }
    public int score { get; protected set; }
    public int dScore { get; protected set; }
    public int gwarGrade { get; protected set; }
    public int gwarScore { get; protected set; }
    public int dGwarGrade { get; protected set; }
    public int dGwarScore { get; protected set; }
    public int damage { get; protected set; }
    public int damageMax { get; protected set; }
    /// <summary>
    /// Threshold for isWinning, compared against damage; damageMax is the scale for hpPercent and
    /// winPercent.
    /// </summary>
    public int damageWin { get; protected set; }



    public bool isWinning
    {
        // Reaching the threshold exactly counts: damage 50 with damageWin 50 is winning, damage 49
        // is not.
        get { return damage >= damageWin; }
    }
    public float hpPercent
    {
        // Puts damage on the damageMax scale through the same helper winPercent uses for
        // damageWin, so both values are computed the same way.
        get { return ExtendMath.PercentClamp(damageMax, damage); }
    }
    public float winPercent
    {
        get { return ExtendMath.PercentClamp(damageMax, damageWin); }
    }
    // 남은 와일드카드 횟수
    public int remainWildCard
    {
        // Not clamped: wildcardMax 3 with useWildcard 1 gives 2, and a useWildcard above
        // wildcardMax gives a negative count.
        get { return wildcardMax - useWildcard; }
    }



    // 길드 정보
    public GWarGuildInfo attackGuildInfo
    {
        get { return _attackGuildInfo; }
    }
    public GWarGuildInfo defenseGuildInfo
    {
        get { return _defenseGuildInfo; }
    }
    // 방어정보
    public Dictionary<ulong, GWarDefensePlayerInfo> defensePlayerDic
    {
        // Live dictionary. Editing it directly does not rebuild towerIndex or defenseArea;
        // UpdateDefensePlayers does that.
        get { return _defensePlayerDic; }
    }
    // 방어자 포함 여부
    public bool isValidDefensePlayer
    {
        // True once UpdateDefensePlayers has registered at least one defender; Clear makes it
        // false again.
        get { return 0 < _defensePlayerDic.Count; }
    }
    // 공격정보
    public Dictionary<ulong, GWarAttackPlayerInfo> attackPlayerDic
    {
        get { return _attackPlayerDic; }
    }
    // 타워 인덱스
    public GWarDefensePlayerInfo[] towerIndex
    {
        // Live array: the defender with server slot n sits at position n - 1, and positions
        // without a defender hold null.
        get { return _towerIndex; }
    }
    // 방어수호대
    public GWarDefenseArea defenseArea
    {
        get { return _defenseArea; }
    }



    // 정보 초기화
    public void Clear()
    {
        matchSerial = 0ul;
        attackGuildSerial = 0ul;
        defenseGuildSerial = 0ul;
        season = 0;
        round = 0;
        startTime = 0;
        endTime = 0;
        entry = 0;
        dEntry = 0;
        useWildcard = 0;
        wildcardMax = 0;
        playResult = 0;
        play = 0;
        win = 0;
        dWin = 0;
        score = 0;
        dScore = 0;
        gwarGrade = 0;
        gwarScore = 0;
        dGwarGrade = 0;
        dGwarScore = 0;
        damage = 0;
        damageMax = 0;
        damageWin = 0;
        // Empties the tower array in place, so the same array instance stays visible through
        // towerIndex.
        ClearDefenseTowerIndex();

        // Clearing the guild objects also resets their received-data flag, so a null guild message
        // after this is logged as an error again.
        _attackGuildInfo.Clear();
        _defenseGuildInfo.Clear();
        _attackPlayerDic.Clear();
        _defensePlayerDic.Clear();
    }



    // 경기 플레이어 반환
    public GWarPlayerInfo GetPlayerInfo(ulong _account_serial)
    {
        // The defense dictionary wins: an account present in both returns its defense record.
        GWarPlayerInfo player_info = GetDefensePlayerInfo(_account_serial);
        if (null != player_info)
        {
            return player_info;
        }
        player_info = GetAttackPlayerInfo(_account_serial);
        if (null != player_info)
        {
            return player_info;
        }
        return null;
    }
    // 경기 방어자 반환
    public GWarDefensePlayerInfo GetDefensePlayerInfo(ulong _account_serial)
    {
        GWarDefensePlayerInfo player_info;
        if (_defensePlayerDic.TryGetValue(_account_serial, out player_info))
        {
            return player_info;
        }
        return null;
    }
    // 경기 공격자 반환
    public GWarAttackPlayerInfo GetAttackPlayerInfo(ulong _account_serial)
    {
        GWarAttackPlayerInfo player_info;
        if (_attackPlayerDic.TryGetValue(_account_serial, out player_info))
        {
            return player_info;
        }
        return null;
    }



    // 경기 정보 갱신
    public void Update(ProtoDefine.GameProtocol.DefGWarMatch _match_info)
    {
        // Overwrites every field, matchSerial included, so one object can be moved to another
        // match. CurGWarInfo reuses its attack match object this way.
        matchSerial = _match_info.matchUid;
        attackGuildSerial = _match_info.guildUid;
        defenseGuildSerial = _match_info.dGuildUid;
        season = _match_info.season;
        round = _match_info.round;
        startTime = _match_info.startTime;
        endTime = _match_info.endTime;
        entry = _match_info.entry;
        dEntry = _match_info.dEntry;
        useWildcard = _match_info.useWildcard;
        wildcardMax = _match_info.wildcardMax;
        playResult = _match_info.playResult;
        play = _match_info.play;
        win = _match_info.win;
        dWin = _match_info.dWin;
        score = _match_info.score;
        dScore = _match_info.dScore;
        gwarGrade = _match_info.gwarGrade;
        gwarScore = _match_info.gwarScore;
        dGwarGrade = _match_info.dGwarGrade;
        dGwarScore = _match_info.dGwarScore;
        damage = _match_info.damage;
        damageMax = _match_info.damageMax;
        damageWin = _match_info.damageWin;
    }
    // 길드 정보 갱신
    public void UpdateAttackGuildInfo(ProtoDefine.GameProtocol.DefGWarGuild _guild)
    {
        // A null guild keeps the earlier guild values, as GWarGuildInfo.UpdateGuildInfo does for
        // null.
        _attackGuildInfo.UpdateGuildInfo(_guild);
    }
    public void UpdateDefenseGuildInfo(ProtoDefine.GameProtocol.DefGWarGuild _guild)
    {
        _defenseGuildInfo.UpdateGuildInfo(_guild);
    }



    // 경기 방어 정보 갱신
    public void UpdateDefensePlayers(
        List<ProtoDefine.GameProtocol.DefGWarPlayer> _defense_players,
        List<ProtoDefine.GameProtocol.DefGWarDefense> _defenses
        )
    {
        // 경기 방어 플레이어 정보 갱신
        if (null != _defense_players)
        {
            // Players are created or refreshed but none are removed, so an account missing from a
            // later list keeps its old entry.
            for (int defense_players_max = _defense_players.Count, i = 0; i < defense_players_max; i++)
            {
                ProtoDefine.GameProtocol.DefGWarPlayer player_info = _defense_players[i];
                if (null == player_info)
                {
                    continue;
                }

                // 방어 플레이어 정보 검색
                GWarDefensePlayerInfo player;
                // An unseen account gets a new defender, which stays cleared until UpdateDefense
                // supplies its numbers.
                if (false == _defensePlayerDic.TryGetValue(player_info.accountUid, out player))
                {
                    // 방어 플레이어 정보가 없으므로 추가된 것으로 간주
                    player = new GWarDefensePlayerInfo();
                    _defensePlayerDic.Add(player_info.accountUid, player);
                }
                // UpdateDefensePlayers() 방어 플레이어 정보 갱신
                player.UpdatePlayer(player_info);
            }
        }

        // 경기 방어 정보 갱신
        if (null != _defenses)
        {
            // Runs after the player loop so that defenders added above can receive their records.
            // The tower index and defense area below are rebuilt even when both lists are null.
            for (int defenses_max = _defenses.Count, i = 0; i < defenses_max; i++)
            {
                ProtoDefine.GameProtocol.DefGWarDefense defense_info = _defenses[i];
                if (null == defense_info)
                {
                    continue;
                }

                // 방어 정보에 맞게 방어자 정보 갱신
                GWarDefensePlayerInfo player;
                // A record applies only to an account already in the dictionary, added by this
                // call's player list or an earlier one. For example, a record for account 42 with
                // no player 42 is dropped.
                if (_defensePlayerDic.TryGetValue(defense_info.accountUid, out player))
                {
                    // UpdateDefensePlayers() 방어 정보 갱신
                    player.UpdateDefense(defense_info);
                }
            }
        }

        // 갱신된 방어수호대 정보에 맞게 타워 인덱스를 갱신
        UpdateDefenseTowerIndex();

        // 타워 인덱스에 방어 플레이어가 어느 위치에 배치되어 있는지에 대한 정보가 반영되기 때문에
        // 인덱스를 모두 갱신한 다음에 진행해준다.
        // 방어수호대 갱신
        _defenseArea.Update(_defensePlayerDic.Values.ToList());
    }
    // 경기 공격 정보 갱신
    public void UpdateAttackPlayers(
        List<ProtoDefine.GameProtocol.DefGWarPlayer> _attack_players,
        List<ProtoDefine.GameProtocol.DefGWarAttack> _attacks
        )
    {
        // 경기 공격 플레이어 정보 갱신
        if (null != _attack_players)
        {
            // Same create-or-refresh pattern as for defenders; attackers have no tower index or
            // area to rebuild.
            for (int attack_players_max = _attack_players.Count, i = 0; i < attack_players_max; i++)
            {
                ProtoDefine.GameProtocol.DefGWarPlayer player_info = _attack_players[i];
                if (null == player_info)
                {
                    continue;
                }

                // 공격 플레이어 정보 검색
                GWarAttackPlayerInfo player;
                if (false == _attackPlayerDic.TryGetValue(player_info.accountUid, out player))
                {
                    // 공격 플레이어 정보가 없으므로 추가된 것으로 간주
                    player = new GWarAttackPlayerInfo();
                    _attackPlayerDic.Add(player_info.accountUid, player);
                }
                // UpdateAttackPlayers() 공격 플레이어 정보 갱신
                player.UpdatePlayer(player_info);
            }
        }

        // 경기 공격 정보 갱신
        if (null != _attacks)
        {
            for (int attacks_max = _attacks.Count, i = 0; i < attacks_max; i++)
            {
                ProtoDefine.GameProtocol.DefGWarAttack attack_info = _attacks[i];
                if (null == attack_info)
                {
                    continue;
                }

                // 공격 정보에 맞게 공격자 정보 갱신
                GWarAttackPlayerInfo player;
                // Records for unknown accounts are dropped. UpdateAttack may raise the
                // remaining-chance event when the record is the local player's own.
                if (_attackPlayerDic.TryGetValue(attack_info.accountUid, out player))
                {
                    // UpdateAttackPlayers() 공격 정보 갱신
                    player.UpdateAttack(attack_info);
                }
            }
        }
    }



    //-------------------------------------------
    // 방어자의 위치 인덱스 갱신
    private void UpdateDefenseTowerIndex()
    {
        // Rebuilt from scratch each time, so a defender who changed slot or left does not keep a
        // stale position.
        ClearDefenseTowerIndex();

        // When two defenders share a slot, the one enumerated first keeps it, because
        // SetDefenseTowerIndex rejects a taken position. Dictionary enumeration order is not
        // specified, so which one wins is not fixed.
        using (var enumerator = _defensePlayerDic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GWarDefensePlayerInfo player = enumerator.Current.Value;
                if (null == player)
                {
                    continue;
                }

                // 방어자 위치값으로 타워 인덱스 갱신
                SetDefenseTowerIndex(player.slot, player);
            }
        }
    }
    // 방어자 타워 인덱스 초기화
    private void ClearDefenseTowerIndex()
    {
        for (int length = _towerIndex.Length, i = 0; i < length; i++)
        {
            _towerIndex[i] = null;
        }
    }
    // 방어자 타워 인덱스 갱신
    private void SetDefenseTowerIndex(int _index, GWarDefensePlayerInfo _player)
    {
        if (null == _player)
        {
            // Errors here are logged only in debug builds; in other builds a rejected defender is
            // skipped silently.
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError("GWarMatchInfo::SetDefenseTowerIndex() GWarDefensePlayerInfo is null");
            }
            return;
        }
        // Server slots start at 1, so 0 or below is rejected.
        if (_index <= 0)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogError("GWarMatchInfo::SetDefenseTowerIndex() no index");
            }
            return;
        }

        // 타워 배열은 0부터 시작하지만 서버에서는 1부터 시작
        int used_index = _index - 1;
        // Slot 1 maps to position 0, and a slot equal to the array length maps to the last
        // position; one slot past that fails here.
        if (false == IsValidTowerIndex(used_index))
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogErrorFormat("GWarMatchInfo::SetDefenseTowerIndex() invalid index. used='{0}'",
                    used_index
                    );
            }
            return;
        }
        // The first defender keeps the position; a later one with the same slot is left out of
        // towerIndex.
        if (null != _towerIndex[used_index])
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogErrorFormat("GWarMatchInfo::SetDefenseTowerIndex() already used index. used='{0}'",
                    used_index
                    );
            }
            return;
        }

        _towerIndex[used_index] = _player;
    }
    private bool IsValidTowerIndex(int _index)
    {
        // Bounds check against the array's length, which is GameDB.Guild.GuildWarMaxMember.
        return (0 <= _index && _index < _towerIndex.Length);
    }
}
