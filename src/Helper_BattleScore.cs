/*
 * Builds battle-end score data from a BattleData_Score. GetBattleScoreResult appends one
 * DefBattleStatActor per actor score, player actors first and flagged as account-owned, then each
 * enemy field's dictionary in list order. GetBattleStatistics instead folds every dictionary in
 * the player group into one running stat and keeps only its three totals for the statistics view.
 */
using UnityEngine;

using ProtoDefine.GameProtocol;

public class Helper_BattleScore
{
    #region battle result

    /// <summary>
    /// 전투 종료 때 서버에 보낼 캐릭터별 점수 : 아군, 그 다음 모든 필드의 적.
    /// </summary>
    public static void GetBattleScoreResult( System.Collections.Generic.List<DefBattleStatActor> _result, BattleData_Score _score )
    {
        // Player actors come from scorePlayerDic, while GetBattleStatistics reads playerGroup. The
        // list is appended to, not cleared, so existing entries stay in front.
        GetBattleScoreResult( _result, true, _score.scorePlayerDic );
        for( int i = 0, max = _score.enemyGroup.scoreList.Count; i < max; ++i )
        {
            GetBattleScoreResult( _result, false, _score.enemyGroup.scoreList[i] );
        }
    }

    /// <summary>
    /// 통계 창에 보일 아군 전체의 준 피해, 받은 피해, 회복량.
    /// </summary>
    public static BattleStatistics GetBattleStatistics( BattleData_Score _score )
    {
        DefBattleStatActor playerTotal = new DefBattleStatActor();
        MakeTotalScore_ByScoreGroup( playerTotal, _score.playerGroup );
        // Maxima are accumulated in playerTotal as well, but only the attack, struck and heal
        // totals reach BattleStatistics.
        return new BattleStatistics( playerTotal.totalAttackDamage, playerTotal.totalStruckDamage, playerTotal.totalHealAttack );
    }

    private static void GetBattleScoreResult( System.Collections.Generic.List<DefBattleStatActor> _result, bool isPlayer, System.Collections.Generic.Dictionary<int, BattleActorScore> scoreDic )
    {
        // A null dictionary adds nothing. Null scores inside it are dropped because
        // MakeDefBattleStatActor returns null for them.
        if( null == scoreDic )
            return;
        
        System.Collections.Generic.Dictionary<int, BattleActorScore>.Enumerator enumerator = scoreDic.GetEnumerator();
        while( enumerator.MoveNext() )
        {
            BattleActorScore score = enumerator.Current.Value;
            DefBattleStatActor stat = MakeDefBattleStatActor( score, isPlayer );
            if( null != stat )
            {
                _result.Add( stat );
            }
        }
    }

    private static DefBattleStatActor MakeDefBattleStatActor( BattleActorScore battleScore, bool isPlayer )
    {
        if( null != battleScore )
        {
            DefBattleStatActor result         = new DefBattleStatActor();
            result.actorId                   = battleScore.actorID;
            result.heroUid                   = battleScore.actorServerSerial;
            // isAccount is true for player actors and false for enemies. The remaining fields are
            // copied one by one from the score.
            result.isAccount                 = isPlayer;
            result.level                     = battleScore.level;
            result.maximumAttackDamage       = battleScore.maximumAttackDamage;
            result.maximumAttackHeal         = battleScore.maximumAttackHeal;
            result.maximumStruckDamage       = battleScore.maximumStruckDamage;
            result.totalAttackDamage         = battleScore.totalAttackDamage;
            result.totalHealAttack           = battleScore.totalHealAttack;
            result.totalStruckDamage         = battleScore.totalStruckDamage;
            return result;
        }

        return null;
    }

    private static void MakeTotalScore_ByScoreGroup( DefBattleStatActor stat, BattleActorScoreGroup scoreGroup )
    {
        if( null == stat || null == scoreGroup )
            return;

        // 일반 리스트 에서 Max Total 획득.
        for( int i = 0, max = scoreGroup.scoreList.Count; i < max; ++i )
        {
            System.Collections.Generic.Dictionary<int, BattleActorScore> scoreList = scoreGroup.scoreList[i];
            if( null != scoreList )
            {
                System.Collections.Generic.Dictionary<int, BattleActorScore>.Enumerator enumerator = scoreList.GetEnumerator();
                while( enumerator.MoveNext() )
                {
                    MakeTotalScore( stat, enumerator.Current.Value );
                }
            }
        }
    }

    private static void MakeTotalScore( DefBattleStatActor stat, BattleActorScore score )
    {
        if( null == stat || null == score )
            return;

        if( null != score )
        {
            // Maxima keep the largest single value, while totals are summed. For example, starting
            // from a fresh stat, scores with totalAttackDamage 300 and 500 and maximumAttackDamage
            // 200 and 450 leave 800 and 450.
            stat.maximumAttackDamage    = ExtendMath.Max( stat.maximumAttackDamage, score.maximumAttackDamage );
            stat.maximumAttackHeal      = ExtendMath.Max( stat.maximumAttackHeal,   score.maximumAttackHeal );
            stat.maximumStruckDamage    = ExtendMath.Max( stat.maximumStruckDamage, score.maximumStruckDamage );

            stat.totalAttackDamage      += score.totalAttackDamage;
            stat.totalHealAttack        += score.totalHealAttack;
            stat.totalStruckDamage      += score.totalStruckDamage;
        }
    }

    // 디버그용.
    private static void CheckTotalScore( DefBattleStatActor playerTotal, DefBattleStatActor enemyTotal )
    {
        if( null == playerTotal || null == enemyTotal )
            return;
    }
    #endregion
}
