/*
 * Keeps per-actor battle scores in a list of dictionaries, one dictionary per index, each keyed by
 * the actor's actorFieldUniqueID. It also keeps running totals of attack and boss attack damage
 * for the whole group. Entries are created with Add, AddEmptyField or SetScoreDic. The Increase
 * methods then look a score up by index and id and forward the amount to it, doing nothing when
 * the pair is not found. Only ClearAll, which Init also calls, resets the totals.
 */
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public class BattleActorScoreGroup
{
    public List<Dictionary<int, BattleActorScore>> scoreList = new List<Dictionary<int, BattleActorScore>>();

    #region Property
    public ActorType actorType
    {
        get;
        private set;
    }

    public ActorFlag actorFlag
    {
        get;
        private set;
    }

    public int totalAttackDamage
    {
        get;
        private set;
    }

    public int totalBossAttackDamage
    {
        get;
        private set;
    }
    #endregion

    #region Constructor
    public BattleActorScoreGroup(ActorType _actor_type, ActorFlag _actor_flag)
    {
        actorType = _actor_type;
        actorFlag = _actor_flag;
    }
    #endregion

    #region PublicMethod
    public void                             Init()
    {
        ClearAll();
    }

    /// <summary>
    /// Each dictionary is emptied before the list is dropped. A dictionary obtained from
    /// GetScoreDic or passed to SetScoreDic is therefore emptied for whoever still holds it.
    /// </summary>
    public void                             ClearAll()
    {
        int count = scoreList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (scoreList[i] != null)
            {
                scoreList[i].Clear();
            }
        }
        scoreList.Clear();

        totalAttackDamage = 0;
        totalBossAttackDamage = 0;
    }

    /// <summary>
    /// The emptied dictionary stays in the list, so later indexes do not shift; the damage totals
    /// are kept.
    /// </summary>
    public void                             ClearAt(int index)
    {
        if (IsValidIndex(index))
        {
            if (scoreList[index] != null)
            {
                scoreList[index].Clear();
            }
        }
    }

    bool                                    IsValidIndex(int index)
    {
        int cnt = scoreList.Count;
        if (index >= 0 && index < cnt)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// An index past the end does not create that index: a new dictionary is appended at the
    /// current end. With two dictionaries, Add(5, s) stores s at index 2. A score whose id is
    /// already present is ignored, so the first one added wins.
    /// </summary>
    public void                             Add(int index, BattleActorScore score)
    {
        if (score == null)
        {
            return;
        }

        if (index < 0)
        {
            return;
        }

        Dictionary<int, BattleActorScore> scoreDic = GetScoreDic(index);
        if (scoreDic == null)
        {
            scoreDic = new Dictionary<int, BattleActorScore>();
            scoreList.Add(scoreDic);
        }
        if (scoreDic.ContainsKey(score.actorFieldUniqueID))
        {
            return;
        }

        scoreDic.Add(score.actorFieldUniqueID, score);
    }

    /// <summary>
    /// Appends empty dictionaries until the index exists. With one dictionary, AddEmptyField(3)
    /// appends three.
    /// </summary>
    public void                             AddEmptyField(int index)
    {
        if (index < 0)
        {
            return;
        }

        while (GetScoreDic(index) == null)
        {
            Dictionary<int, BattleActorScore> scoreDic = new Dictionary<int, BattleActorScore>();
            scoreList.Add(scoreDic);
        }
    }

    /// <summary>
    /// Replaces the dictionary at an existing index. Otherwise, as in Add, the dictionary is
    /// appended at the end whatever the index.
    /// </summary>
    public void                             SetScoreDic(int index, Dictionary<int, BattleActorScore> _scoreDic)
    {
        if (_scoreDic == null)
        {
            return;
        }

        if (index < 0)
        {
            return;
        }

        if (IsValidIndex(index))
        {
            scoreList[index] = _scoreDic;
        }
        else
        {
            scoreList.Add(_scoreDic);
        }
    }

    public Dictionary<int, BattleActorScore> GetScoreDic(int index)
    {
        if (IsValidIndex(index))
        {
            return scoreList[index];
        }

        return null;
    }

    public BattleActorScore                 FindActorScore(int index, int actorFieldUniqueID)
    {
        BattleActorScore fieldScore = null;
        Dictionary<int, BattleActorScore> scoreDic = GetScoreDic(index);
        if (scoreDic != null)
        {
            scoreDic.TryGetValue(actorFieldUniqueID, out fieldScore);
        }

        return fieldScore;
    }

    /// <summary>
    /// The group totals grow only when the actor is found, so they count only damage that reached a
    /// stored score. Boss damage is added to both the normal and the boss totals. Returns false
    /// when the index and id pair is missing.
    /// </summary>
    public bool                             IncreaseAttackDamage(int index, int actorFieldUniqueID, int _damage, bool _boss = false)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            totalAttackDamage += _damage;
            score.IncreaseAttackDamage(_damage);

            if (_boss)
            {
                totalBossAttackDamage += _damage;
                score.IncreaseBossAttackDamage(_damage);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Struck damage is kept per actor only; the group keeps no total for it.
    /// </summary>
    public bool                             IncreaseStruckDamage(int index, int actorFieldUniqueID, int _damage)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreaseStruckDamage(_damage);

            return true;
        }

        return false;
    }

    public void                             IncreaseHealAttack(int index, int actorFieldUniqueID, int _heal)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreaseHealAttack(_heal);
        }
    }
    
    public void                             IncreaseElementBonusAttack(int index, int actorFieldUniqueID, float _damage)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreaseElementBonusAttck(_damage);
        }
    }

    public void                             IncreaseElementBonusReduction(int index, int actorFieldUniqueID, float _damage)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreaseElementBonusReduction(_damage);
        }
    }

    public void                             IncreasePositionBonusDamage(int index, int actorFieldUniqueID, float _damage)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreasePositionBonusDamage(_damage);
        }
    }

    public void                             IncreasePositionBonusReduction(int index, int actorFieldUniqueID, float _damage)
    {
        BattleActorScore score = FindActorScore(index, actorFieldUniqueID);
        if (score != null)
        {
            score.IncreasePositionBonusReduction(_damage);
        }
    }
    #endregion
}
