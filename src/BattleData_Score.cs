/*
 * Tracks per-actor battle statistics (damage dealt and taken, bonus damage and reduction, healing)
 * over a run that spans several fields. Scores sit in five BattleActorScoreGroup instances, split
 * by side and by flag. GetBattleScoreGroup turns an ActorType and ActorFlag into one group plus a
 * slot index: players and friends always use slot 0, while enemy and event groups use the current
 * _lastFieldIndex. So SetLastFieldIndex has to run before a field's enemies and event actors are
 * registered. Hit results go through IncreaseScore into both the attacker's and the victim's
 * group, and the Find and Get methods read the dictionaries back sorted by unique ID.
 */
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public class BattleData_Score {
    public const bool useScoreLog = false;

    // 누적되는 스코어(저장할때 이게 사용된다)
    public BattleActorScoreGroup playerGroup = new BattleActorScoreGroup(ActorType.Player, ActorFlag.None);
    /// <summary>
    /// Enemy scores are kept per field. AddActorType stores each field's dictionary under the
    /// current _lastFieldIndex.
    /// </summary>
    public BattleActorScoreGroup enemyGroup = new BattleActorScoreGroup(ActorType.Enemy, ActorFlag.None);

    /// <summary>
    /// The event groups get an empty slot for each field in SetLastFieldIndex, and they are always
    /// read and written at the current field index.
    /// </summary>
    public BattleActorScoreGroup eventPlayerGroup = new BattleActorScoreGroup(ActorType.Player, ActorFlag.EventActor);
    public BattleActorScoreGroup eventEnemyGroup = new BattleActorScoreGroup(ActorType.Enemy, ActorFlag.EventActor);
    /// <summary>
    /// Friend scores live in slot 0, and they are dropped whenever player field actors are cleared.
    /// </summary>
    public BattleActorScoreGroup friendGroup = new BattleActorScoreGroup(ActorType.Player, ActorFlag.Friend);

    // 마지막 진행 스테이지 index
    private int _lastFieldIndex = 0;

    /// <summary>
    /// These resolve at call time, so the enemy one reads whichever field _lastFieldIndex points to
    /// at that moment.
    /// </summary>
    public Dictionary<int, BattleActorScore> scorePlayerDic { get { return GetScoreDictionary(ActorType.Player, ActorFlag.None); } }
    public Dictionary<int, BattleActorScore> scoreFriendDic { get { return GetScoreDictionary(ActorType.Player, ActorFlag.Friend); } }
    public Dictionary<int, BattleActorScore> scoreEnemyDic { get { return GetScoreDictionary(ActorType.Enemy, ActorFlag.None); } }

    /// <summary>
    /// For Enemy the flag is ignored and the ordinary enemy dictionary of the current field is
    /// returned. A Player with a flag other than None or Friend, or any other type, gets a fresh
    /// empty dictionary that nothing else holds.
    /// </summary>
    public Dictionary<int, BattleActorScore> GetScoreDic(ActorType _type, ActorFlag _flag) {
        if (_type == ActorType.Player) {
            if (_flag == ActorFlag.None)
                return scorePlayerDic;

            if (_flag == ActorFlag.Friend)
                return scoreFriendDic;
        }
        else if (_type == ActorType.Enemy) {
            return scoreEnemyDic;
        }

        return new Dictionary<int, BattleActorScore>();
    }

    // 마지막 진행 index 얻기
    public int lastFieldIndex {
        get { return this._lastFieldIndex; }
    }


    #region init..

    public void Init() {
        this.Clear();
    }

    /// <summary>
    /// The field index goes back to 0 too, so later enemy and event writes start in slot 0 again.
    /// </summary>
    public void Clear() {
        this._lastFieldIndex = 0;
        this.playerGroup.ClearAll();
        this.enemyGroup.ClearAll();
        this.eventPlayerGroup.ClearAll();
        this.eventEnemyGroup.ClearAll();
        this.friendGroup.ClearAll();
    }

    /// <summary>
    /// Only the two event groups get a new empty slot here. The enemy dictionary arrives through
    /// AddActorType, which uses _lastFieldIndex, so it must be called after this to land in the new
    /// field's slot.
    /// </summary>
    public void SetLastFieldIndex( int _cur_field_index ) {
        // 스테이지가 바뀌면서 maxFieldIndex가 바뀌었다
        _lastFieldIndex = _cur_field_index;
        this.eventPlayerGroup.AddEmptyField( _cur_field_index );
        this.eventEnemyGroup.AddEmptyField( _cur_field_index );
    }

    /// <summary>
    /// Clears the ordinary dictionary for that side: slot 0 for players, the current field for
    /// enemies. Clearing players also wipes the whole friend group. If the group has no dictionary
    /// at that index, the method returns before doing anything.
    /// </summary>
    public void ClearFieldActor( ActorType actorType ) {
        Dictionary<int, BattleActorScore> scoreDic = this.GetScoreDictionary( actorType, ActorFlag.None );
        if( scoreDic == null )
            return;

        scoreDic.Clear();

        if (actorType == ActorType.Player)
            this.friendGroup.ClearAll();
    }

    // startField 때 Dictionary를 새로 만들기 때문에 한번만 호출하자
    public void AddActorType(ActorType _actorType, Dictionary<int, BattleActorScore> _actorScores) {
        // Players always target slot 0, whatever the field. Enemies go to the current field index.
        // Any other actor type is ignored.
        if (_actorType == ActorType.Player) {
            playerGroup.SetScoreDic(0, _actorScores);
        }
        else if (_actorType == ActorType.Enemy) {
            enemyGroup.SetScoreDic(_lastFieldIndex, _actorScores);
        }
    }

    /// <summary>
    /// Skips null actors and actors without a script. Any type other than Player goes to the enemy
    /// event group, always under the current field index, whatever the actor's flag.
    /// </summary>
    public void AddEventActorScore( Actor eventActor ) {
        if( null == eventActor )
            return;

        if( eventActor.actorScript == null)
            return;

            BattleActorScore score = MakeScoreClass( eventActor.actorScript, eventActor.battleActorUniqueID
                                                    , eventActor.startPosIndex
                                                    , eventActor.actorServerSerial
                                                    , eventActor.actorID
                                                    , eventActor.GetName()
                                                    , eventActor.actorLevel
                                                    , eventActor.actorAwakeLevel
                                                    , eventActor.actorLevel       // active leaderSkill
                                                                                //actor leaderSkill -> actor level... 좀더 나은 것으로는 사용안할 방법이 있을 수 있으나 할수 없다고 판단
                                                    , eventActor.transCount
                                                    , eventActor.GetActorFlag() );
            if( eventActor.actorType == ActorType.Player ) {
                this.eventPlayerGroup.Add( _lastFieldIndex, score );
            } else {
                this.eventEnemyGroup.Add( _lastFieldIndex, score );
            }
    }

    /// <summary>
    /// A unique ID that is already in _actorScores returns without change. Otherwise a score with
    /// the same server serial, actor ID and flag, found in the group slot that type and flag
    /// resolve to, is reused, and a new one is made only if none exists. Example: serial 77, ID 5
    /// added as unique 10 and later as 12 in the same dictionary leaves two keys sharing one
    /// record.
    /// </summary>
    public void AddFieldActor(GDS_ClientDefine.GDS_Actor _actorScript, ActorType actorType, int curFieldIndex, int actorFieldUniqueID, ulong _serverSerial, int _actorId, string _actorName, int _actorLv, int _awake_level, int _leaderSkill, int _trans_Count, ActorFlag _actorFlag, ref Dictionary<int, BattleActorScore> _actorScores) {
        if(_actorScores == null)
            return;

        // 중복 체크
        if (_actorScores.ContainsKey(actorFieldUniqueID)) {
            return;
        }

        // 같은 지역에 있어도, global 검색하는것
        BattleActorScore score = FindSameScoreData( actorType, _serverSerial, _actorId, _actorFlag );
        if (score == null) {
            score = MakeScoreClass(_actorScript, actorFieldUniqueID, curFieldIndex, _serverSerial, _actorId, _actorName, _actorLv, _awake_level, _leaderSkill, _trans_Count, _actorFlag);
        }
        
        _actorScores.Add(actorFieldUniqueID, score);
    }

    /// <summary>
    /// Returns the first match in enumeration order. It returns null when nothing matches or when
    /// the resolved slot has no dictionary. Null entries are skipped.
    /// </summary>
    private BattleActorScore FindSameScoreData(ActorType actorType, ulong _serverSerial, int _actorId, ActorFlag _actorFlag ) {
        // 초기값
        BattleActorScore findedData = null;

        Dictionary<int, BattleActorScore> scoreDic = GetScoreDictionary( actorType, _actorFlag );
        if( scoreDic != null ) {
            // 비교
            Dictionary<int, BattleActorScore>.Enumerator e = scoreDic.GetEnumerator();
            while( e.MoveNext() ) {
                BattleActorScore score = e.Current.Value;
                if( score == null )
                    continue;

                // 다음 조건식들에서 걸리지 않은 것이, 찾던 대상
                if (score.actorServerSerial == _serverSerial && score.actorID == _actorId && score.actorFlag == _actorFlag) {
                    findedData = score;
                    break;
                }
            }
        }

        // 찾았든 못찾았든, best 리턴
        return findedData;
    }

    /// <summary>
    /// Creates the score and runs Init on it in one step, so every caller builds scores with the
    /// same argument order.
    /// </summary>
    private BattleActorScore MakeScoreClass(GDS_ClientDefine.GDS_Actor _actorScript, int _actorFieldUniqueID, int curFieldIndex, ulong _serverSerial, int _actorId, string _actorName, int _actorLv, int _awake_level, int _leaderSkill, int _trans_Count, ActorFlag _actorFlag) {
        BattleActorScore score = new BattleActorScore();
        score.Init(_actorScript, _actorFieldUniqueID, _serverSerial, _actorId, _actorName, _actorLv, _awake_level, _leaderSkill, _trans_Count, _actorFlag, curFieldIndex);

        return score;
    }

    /// <summary>
    /// Returns null for a null actor. Unlike AddEventActorScore, it passes the actor's own
    /// leaderSkill.
    /// </summary>
    private BattleActorScore MakeScoreClass(Actor _actor) {
        if (null != _actor)
            return this.MakeScoreClass(_actor.actorScript, _actor.battleActorUniqueID, _actor.startPosIndex,
                                        _actor.actorServerSerial, _actor.actorID, _actor.GetName(), _actor.actorLevel, _actor.actorAwakeLevel, _actor.leaderSkill, _actor.transCount, _actor.GetActorFlag());
        return null;
    }

    #endregion

    #region action

    /// <summary>
    /// Can return null when the group has no dictionary at the resolved slot. Most callers here
    /// check for that.
    /// </summary>
    private Dictionary<int, BattleActorScore> GetScoreDictionary( ActorType actorType, ActorFlag actorFlag ) {
        int _index;
        BattleActorScoreGroup scoreGroup = GetBattleScoreGroup( out _index, actorType, actorFlag );
        Dictionary<int, BattleActorScore> score = scoreGroup.GetScoreDic( _index );
        return score;
    }

    /// <summary>
    /// Never returns null: any non-Player type is treated as an enemy. Player with None or Friend
    /// uses slot 0 of its group, and Player with other flags uses the event group at the current
    /// field. Enemy with None or Boss uses enemyGroup at the current field, and other flags use
    /// eventEnemyGroup there. Example: a Boss while _lastFieldIndex is 2 resolves to enemyGroup,
    /// slot 2.
    /// </summary>
    private BattleActorScoreGroup GetBattleScoreGroup( out int _groupIndex, ActorType _actorType, ActorFlag _actorFlag ) {
        BattleActorScoreGroup _group = null;
        _groupIndex = 0;

        if (_actorType == ActorType.Player) {
            if (_actorFlag == ActorFlag.None) {
                _group = playerGroup;
                _groupIndex = 0;
            }
            else if (_actorFlag == ActorFlag.Friend) {
                _group = friendGroup;
                _groupIndex = 0;
            }
            else {
                _group = eventPlayerGroup;             // 같은 필드상의 이벤트는 보인다, 이벤트 좌표도
                _groupIndex = _lastFieldIndex;
            }
        }
        else {
            if (_actorFlag == ActorFlag.None ||
                _actorFlag == ActorFlag.Boss) {
                _group = enemyGroup;
                _groupIndex = _lastFieldIndex;
            }
            else {
                _group = eventEnemyGroup;          // 같은 필드상의 이벤트는 보인다, 이벤트 좌표도
                _groupIndex = _lastFieldIndex;
            }
        }

        return _group;
    }

    // 유닛의 score를 올린다
    public void IncreaseScore( AttackResultInfo attackResult, Actor victim ) {
        // Records nothing if the result, its attacker info or the victim is null.
        if( null != attackResult ) {
            if( null != attackResult.attackerInfo ) {
                if( null != victim ) {
                    this.IncreaseScore( attackResult.attackerInfo.actorUniqueID
                                        , attackResult.attackerInfo.actorType
                                        , attackResult.attackerInfo.actorFlag
                                        , victim.battleActorUniqueID
                                        , victim.actorType
                                        , victim.GetActorFlag(),attackResult.hitType
                                        , attackResult.finalDamage
                                        , attackResult.elementBonusDamage
                                        , attackResult.elementBonusReduction
                                        , attackResult.positionBonusDamage
                                        , attackResult.positionBonusReduction
                                        , attackResult.stoleLife );
                }
            }
        }
    }

    // 힐량 올린다
    public void IncreaseHealScore(int attackerUniqueID, ActorType attackerActorType, ActorFlag attackerActorFlag, int victimUniqueID, ActorType victimActorType, ActorFlag victimActorFlag, int damage) {
        // Heal hits add only to the healer's heal total. The target's score is untouched and every
        // bonus is zero.
        this.IncreaseScore( attackerUniqueID, attackerActorType, attackerActorFlag, victimUniqueID, victimActorType, victimActorFlag, HitType.Heal, damage, 0, 0, 0, 0, 0 );
    }

    /// <summary>
    /// HitType.End matches neither branch in IncreaseScore, so only the stolen life reaches the
    /// attacker's heal total, and only when it is positive.
    /// </summary>
    public void IncreaseStoleScore( int attackerUniqueID, ActorType attackerActorType, ActorFlag attackerActorFlag, int victimUniqueID, ActorType victimActorType, ActorFlag victimActorFlag, int stoleLife ) {
        this.IncreaseScore( attackerUniqueID, attackerActorType, attackerActorFlag, victimUniqueID, victimActorType, victimActorFlag, HitType.End, 0, 0, 0, 0, 0, stoleLife );
    }

    /// <summary>
    /// 공격 유닛과 피격 유닛의 score를 hitType에 따라 올린다.
    /// Normal, Critical, Reflection은 공격자의 공격 데미지와 피격자의 피격 데미지를 올리고, Heal은 공격자의 힐량을 올린다
    /// stoleLife가 있으면 공격자의 힐량도 올린다
    /// </summary>
    public void IncreaseScore( int attackerUniqueID, ActorType attackerActorType, ActorFlag attackerActorFlag, int victimUniqueID, ActorType victimActorType, ActorFlag victimActorFlag, HitType hitType, int damage, int elementBounusDamage, int elementBounusReduction, int positionBounusDamage, int positionBounusReduction, int stoleLife) {
        // attacker group
        int _attakerFieldIndex;
        // Both groups are resolved before the branch because each side can sit in a different
        // group and slot. Example: a Normal 120-damage hit on a Boss adds 120 to the attacker's
        // attack damage and 120 to the victim's struck damage. Any other hit type besides Heal
        // records only stolen life.
        BattleActorScoreGroup attackerGroup = GetBattleScoreGroup( out _attakerFieldIndex, attackerActorType, attackerActorFlag );

        // victom group
        int _victimFieldIndex;
        BattleActorScoreGroup victimGroup = GetBattleScoreGroup( out _victimFieldIndex, victimActorType, victimActorFlag );

        if (hitType == HitType.Normal || hitType == HitType.Critical || hitType == HitType.Reflection) {
            // True only when the victim is flagged Boss. It is passed on to the attacker group
            // together with the damage.
            bool ignore_attack_count = (victimActorFlag == ActorFlag.Boss);
            attackerGroup.IncreaseAttackDamage( _attakerFieldIndex, attackerUniqueID, damage, ignore_attack_count);
            victimGroup.IncreaseStruckDamage(_victimFieldIndex, victimUniqueID, damage);

            attackerGroup.IncreaseElementBonusAttack( _attakerFieldIndex, attackerUniqueID, elementBounusDamage );
            victimGroup.IncreaseElementBonusReduction( _victimFieldIndex, victimUniqueID, elementBounusReduction );

            attackerGroup.IncreasePositionBonusDamage( _attakerFieldIndex, attackerUniqueID, positionBounusDamage );
            victimGroup.IncreasePositionBonusReduction( _victimFieldIndex, victimUniqueID, positionBounusReduction );
        }
        else if (hitType == HitType.Heal) {
            attackerGroup.IncreaseHealAttack(_attakerFieldIndex, attackerUniqueID, damage);
        }

        // Checked after either branch, so a Heal hit that also carries stolen life adds to the
        // heal total twice.
        if( stoleLife > 0 )
            attackerGroup.IncreaseHealAttack( _attakerFieldIndex, attackerUniqueID, stoleLife );
    }

    // player team score 구하기
    public void FindPlayerTotalScore(out int _total_score, out List<BattleActorScore> _score_list) {
        // 누적 점수다
        FindScore(GetScoreDictionary(ActorType.Player, ActorFlag.None), -1, out _total_score, out _score_list);
    }

    // enemy team score 구하기
    public void FindEnemyTotalScore(out int _total_score, out List<BattleActorScore> _score_list) {
        // 누적 점수다
        FindScore(GetScoreDictionary(ActorType.Enemy, ActorFlag.None), -1, out _total_score, out _score_list);
    }

    // player team score 구하기
    public void FindPlayerMaxScore(out int _total_score, out List<BattleActorScore> _score_list) {
        // 최대 점수다
        FindMaxScore(GetScoreDictionary(ActorType.Player, ActorFlag.None), -1, out _total_score, out _score_list);
    }

    // enemy team score 구하기
    public void FindEnemyMaxScore(out int _total_score, out List<BattleActorScore> _score_list) {
        // 최대 점수다
        FindMaxScore(GetScoreDictionary(ActorType.Enemy, ActorFlag.None), -1, out _total_score, out _score_list);
    }

    /// <summary>
    /// Keeps only scores whose startFieldIndex equals the current field. Because players all share
    /// slot 0, this filter is what limits the result to one field. The Total and Max variants pass
    /// -1 to skip it.
    /// </summary>
    public void FindPlayerLastFieldScore( out int _total_score, out List<BattleActorScore> _score_list ) {
        FindScore( this.GetScoreDictionary( ActorType.Player, ActorFlag.None ), _lastFieldIndex, out _total_score, out _score_list );
    }

    public void FindEnemyLastFieldScore( out int _total_score, out List<BattleActorScore> _score_list ) {
        this.FindScore( this.GetScoreDictionary( ActorType.Enemy, ActorFlag.None), _lastFieldIndex, out _total_score, out _score_list );
    }

    public void GetPlayerStats( List<DefHeroStats> _result ) {
        this.GetStats( this.GetScoreDictionary( ActorType.Player, ActorFlag.None ), _result );
    }

    public void GetEnemyStats( List<DefHeroStats> _result ) {
        this.GetStats( this.GetScoreDictionary( ActorType.Enemy, ActorFlag.None ), _result );
    }

    /// <summary>
    /// The caller should pass a list: its contents are cleared and refilled. A null source leaves
    /// the list as it was. A score shared under two unique IDs is reported twice.
    /// </summary>
    private void GetStats( Dictionary<int, BattleActorScore> _src, List<DefHeroStats> _result ) {
        if( _src != null ) {
            if( null == _result )
                _result = new List<DefHeroStats>();

            _result.Clear();

            Dictionary<int, BattleActorScore>.Enumerator e = _src.GetEnumerator();
            while( e.MoveNext() ) {
                DefHeroStats stat = new DefHeroStats();

                BattleActorScore score = e.Current.Value;
                if( score != null ) {
                    stat.heroUid = score.actorServerSerial;
                    stat.damage = score.totalAttackDamage;
                    _result.Add( stat );
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a null actor. Otherwise it looks up the actor's unique ID in the group and
    /// slot its type and flag resolve to.
    /// </summary>
    public BattleActorScore FindActorScore( Actor _actor ) {
        BattleActorScore result = null;

        if( null != _actor ) {
            int _index;
            BattleActorScoreGroup group = GetBattleScoreGroup( out _index, _actor.actorType, _actor.GetActorFlag() );
            result = group.FindActorScore( _index, _actor.battleActorUniqueID );
        }

        return result;
    }

    /// <summary>
    /// 목록을 정렬해서 넘긴다
    /// </summary>
    private void FindScore(Dictionary<int, BattleActorScore> _score_dic, int _field_index, out int _total_score, out List<BattleActorScore> _score_list) {
        // Total is the sum of totalAttackDamage over the kept scores. Example: key 1 with 70
        // damage in field 0 and key 3 with 50 in field 1. With -1 the list is [1, 3] and the total
        // 120; with field 1 it is [3] and 50. A null dictionary gives 0 and an empty list.
        _total_score = 0;
        _score_list = new List<BattleActorScore>();

        if (null != _score_dic) {
            // Copying into a SortedDictionary orders the result by unique ID ascending and leaves
            // the source dictionary's order untouched.
            SortedDictionary<int, BattleActorScore> sortedDic = new SortedDictionary<int, BattleActorScore>(_score_dic);
            SortedDictionary<int, BattleActorScore>.Enumerator enumerator = sortedDic.GetEnumerator();
            while (enumerator.MoveNext()) {
                BattleActorScore score = enumerator.Current.Value;
                if (score != null) {
                    if (_field_index > -1) {
                        if (_field_index == score.startFieldIndex) {
                            _total_score += score.totalAttackDamage;
                            _score_list.Add(score);
                        }
                    } else {
                        _total_score += score.totalAttackDamage;
                        _score_list.Add(score);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same filtering and ordering as FindScore, but the total is the single highest
    /// totalAttackDamage, not the sum. The list still holds every kept score. It starts at 0, so if
    /// no score is positive the result stays 0. Example: 70 and 50 give 70.
    /// </summary>
    private void FindMaxScore(Dictionary<int, BattleActorScore> _score_dic, int _field_index, out int _total_score, out List<BattleActorScore> _score_list) {
        _total_score = 0;
        _score_list = new List<BattleActorScore>();

        if( null == _score_dic )
            return;

        SortedDictionary<int, BattleActorScore> sortedDic = new SortedDictionary<int, BattleActorScore>( _score_dic );
        SortedDictionary<int, BattleActorScore>.Enumerator enumerator = sortedDic.GetEnumerator();

        while (enumerator.MoveNext()) {
            BattleActorScore score = enumerator.Current.Value;
            if( score == null )
                continue;
                    
            if (_field_index > -1) {
                if (_field_index == score.startFieldIndex) {
                    if (_total_score < score.totalAttackDamage)
                        _total_score = score.totalAttackDamage;

                    _score_list.Add(score);
                }
            }
            else {
                if( _total_score < score.totalAttackDamage )
                    _total_score = score.totalAttackDamage;

                _score_list.Add(score);
            }
        }
    }

    #endregion

}
