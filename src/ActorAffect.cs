/*
 * Keeps the list of timed affects (buffs, debuffs, crowd control and shields) on one owning actor
 * and applies their side effects to it. Skill hits come in through the AddAffect overloads. These
 * roll the skill's affect chances, run immunity and resist checks, and settle clashes with an
 * affect of the same condition. They then create the Affect and apply its ability, shield, taunt,
 * slow or hemostasis effect, along with visuals and state changes. Removal has two phases:
 * Add_RemoveQueue undoes every side effect at once and records the affect, and ExecuteRemoveQueue,
 * called by Update and RemoveAffectAll, later drops it from the list. A per-condition counter
 * array is raised on add and lowered on queueing, so the Has...Condition queries need no list
 * scan; Init must run first to zero it and hook pause, battle-end and death events, and Release
 * unhooks them and clears all affects.
 */
using GDS_ClientDefine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class ActorAffect : ActorHandle
{
    /// <summary>
    /// Size of the per-condition counter array. A condition type's integer value must be below it
    /// to be counted, and HasConditionByConditionType treats anything outside that range as absent.
    /// </summary>
    const int ConditionTypeCount = 73;

    /// <summary>
    /// Last pause state pushed to the affects, so OnChangedPause forwards only real changes.
    /// </summary>
    bool _pause;
    /// <summary>
    /// Live affects in the order added, so the backward loops below meet the newest first. An entry
    /// stays here after being queued for removal until ExecuteRemoveQueue drops it.
    /// </summary>
    List<Affect> _affectList = new List<Affect>();
    /// <summary>
    /// Snapshot buffer for Update, reused each frame, so affects that add or remove entries while
    /// updating don't shift the indices being walked.
    /// </summary>
    List<Affect> _tempAffectList = new List<Affect>();

    /// <summary>
    /// Affects whose side effects Add_RemoveQueue has already undone and that wait for
    /// ExecuteRemoveQueue. It also makes queueing the same affect twice a no-op.
    /// </summary>
    List<Affect> _reserveRemoveAffectList = new List<Affect>();
    /// <summary>
    /// Filled by EraseBuff with one StealAffectInfo per buff it removed, built from that buff's
    /// attack info. It is cleared at the start of each EraseBuff call.
    /// </summary>
    List<StealAffectInfo> _dispellAffectList = new List<StealAffectInfo>();

    /// <summary>
    /// The single tracked shield affect, or null. Adding a new shield queues the old one, so at
    /// most one is tracked.
    /// </summary>
    Affect _shieldAffect;

    /// <summary>
    /// Consumed by the next bad-condition or CC resist check that reaches it, whichever comes
    /// first.
    /// </summary>
    public bool Resist_RushKnockBack; // 넉백또는 공중에 뜨는 기술인 러쉬, 풀업등에 대해 저항

    public List<Affect> affectList { get { return _affectList; } }
    public List<StealAffectInfo> DispellAffectList { get { return _dispellAffectList; } }
    public Affect shieldAffect { get { return _shieldAffect; } }

    /// <summary>
    /// Animation speed factor set by a Slow affect and reset to 1 when it is removed; 1 means
    /// normal speed.
    /// </summary>
    public float ratioMultiplyAniSpeed { get; private set; }
    /// <summary>
    /// Raw AffectConditionParam of the hemostasis affect, or 0 when none is active.
    /// </summary>
    public float ratioHemostasisSteal { get; private set; }
    /// <summary>
    /// Remaining energy of the tracked shield, or 0 without one. Setting it with no shield does
    /// nothing, and negative values are stored as 0 (-15 becomes 0). The change event with current
    /// and max shield fires only when the stored value actually changes.
    /// </summary>
    public int ShieldEnergy
    {
        get
        {
            if (_shieldAffect == null)
            {
                return 0;
            }

            return _shieldAffect._shield_energy;
        }
        set
        {
            if (_shieldAffect == null)
            {
                return;
            }

            int change_shield = (value > 0) ? value : 0;
            if (_shieldAffect._shield_energy != change_shield)
            {
                _shieldAffect._shield_energy = change_shield;

                bool is_absolute = Helper_Affect.IsAbsoluteShield(_shieldAffect.affect_script);
                owner.eventHandle.OnChangedShieldEnergy(change_shield, _shieldAffect.GetMaxShield(), is_absolute);
            }
        }
    }

    /// <summary>
    /// Shield energy that applies against physical hits: the tracked shield's energy if it is an
    /// all-type or physical shield, otherwise 0.
    /// </summary>
    public int PhysicalShiledEnergy
    {
        get
        {
            if (_shieldAffect != null)
            {
                bool is_all_shield = Helper_Affect.IsAllShield(_shieldAffect.affect_script);
                bool is_phsical = Helper_Affect.IsPhysicalShield(_shieldAffect.affect_script);

                if (is_all_shield || is_phsical)
                {
                    return _shieldAffect._shield_energy;
                }
            }

            return 0;
        }
    }
    /// <summary>
    /// Shield energy that applies against magical hits: the tracked shield's energy if it is an
    /// all-type or magical shield, otherwise 0.
    /// </summary>
    public int MagicalShiledEnergy
    {
        get
        {
            if (_shieldAffect != null)
            {
                bool is_all_shield = Helper_Affect.IsAllShield(_shieldAffect.affect_script);
                bool is_magical = Helper_Affect.IsMagicalShield(_shieldAffect.affect_script);

                if (is_all_shield || is_magical)
                {
                    return _shieldAffect._shield_energy;
                }
            }

            return 0;
        }
    }
    /// <summary>
    /// Energy of the tracked shield only when it is the hit-count kind, where RefreshShield sets
    /// the energy as a number of hits rather than an amount; otherwise 0.
    /// </summary>
    public int AllHitShield
    {
        get
        {
            if (_shieldAffect != null && _shieldAffect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_HitCount)
            {
                return _shieldAffect._shield_energy;
            }

            return 0;
        }
    }

    public ActorAffect(Actor owner) : base(owner, ActorHandleType.Affect)
    {
    }

    public override void Awake()
    {
    }

    /// <summary>
    /// Drops the list, so later RemoveAffectAll calls return at their null check.
    /// </summary>
    public override void Destory()
    {
        _affectList = null;
    }

    /// <summary>
    /// Zeroes every condition counter and hooks battle-end, pause and actor-death events. The death
    /// hook is made only if a battle stage already exists. Both ratios start neutral.
    /// </summary>
    public override bool Init()
    {
        for (int index = ConditionTypeCount, i = 0; i < index; ++i)
        {
            _conditionCounter[i] = 0;
        }

        BattleHandle.eventFinishBattle += OnFinishBattle;
        owner.eventHandle.eventChangedPause += OnChangedPause;

        if (owner.battleStage != null)
        {
            owner.battleStage.eventDieActor += OnDeadActor;
        }

        ratioMultiplyAniSpeed = 1f;
        ratioHemostasisSteal = 0f;
        return true;
    }

    /// <summary>
    /// Unhooks the same events as Init, then queues and flushes every affect so each side effect is
    /// undone.
    /// </summary>
    public override void Release()
    {
        owner.eventHandle.eventChangedPause -= OnChangedPause;
        BattleHandle.eventFinishBattle -= OnFinishBattle;

        if (owner.battleStage != null)
        {
            owner.battleStage.eventDieActor -= OnDeadActor;
        }

        RemoveAffectAll();
    }

    /// <summary>
    /// Advances every affect, then queues and flushes those that report not alive. Nothing runs
    /// while the owner is dead or has no affects.
    /// </summary>
    public override void Update(float _delta_time)
    {
        if (owner.isDie == true)
        {
            return;
        }

        int affect_count = _affectList.Count;
        if (affect_count <= 0)
        {
            return;
        }

        // An affect's Update may change _affectList, so the loop walks a copy to keep its indices
        // stable.
        _tempAffectList.Clear();
        for (int i = 0; i < affect_count; ++i)
        {
            _tempAffectList.Add(_affectList[i]);
        }

        for (int i = affect_count - 1; i >= 0; --i)
        {
            Affect affect = _tempAffectList[i];
            if (affect != null)
            {
                affect.Update(_delta_time);
            }
            // An affect can kill the owner; the remaining ones are then not updated this frame.
            if (owner.isDie == true)
            {
                break;
            }
        }
        _tempAffectList.Clear();

        // Re-read the count, because affects may have been added or removed during the updates
        // above.
        affect_count = _affectList.Count;
        for (int i = affect_count - 1; i >= 0; --i)
        {
            Affect affect = _affectList[i];

            // Checked after all updates, so affects that ended this frame are queued and flushed
            // together.
            if (affect.IsAlive() == false)
            {
                Add_RemoveQueue(affect);
            }
        }

        ExecuteRemoveQueue();
    }

    /// <summary>
    /// True when the tracked shield is an all-type absolute shield. Remaining energy isn't checked.
    /// </summary>
    public bool HasAbsoluteAllShield()
    {
        if (_shieldAffect == null)
        {
            return false;
        }

        if (!Helper_Affect.IsAllShield(_shieldAffect.affect_script))
        {
            return false;
        }

        if (!Helper_Affect.IsAbsoluteShield(_shieldAffect.affect_script))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike the absolute checks, this also requires energy above 0, so a hit-count shield with no
    /// hits left counts as absent.
    /// </summary>
    public bool HasAllHitCountShield()
    {
        if (_shieldAffect == null)
        {
            return false;
        }

        if (!Helper_Affect.IsAllShield(_shieldAffect.affect_script))
        {
            return false;
        }

        if (_shieldAffect.affect_script.AffectConditionType != GDE_ConditionType.Shield_All_HitCount)
        {
            return false;
        }
        if (_shieldAffect._shield_energy <= 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// True when the tracked shield covers physical hits (physical or all-type) and is absolute.
    /// Energy isn't checked.
    /// </summary>
    public bool HasAbsolutePhysicalShield()
    {
        if (_shieldAffect == null)
        {
            return false;
        }

        bool is_phy_shield = Helper_Affect.IsPhysicalShield(_shieldAffect.affect_script);
        bool is_all_shield = Helper_Affect.IsAllShield(_shieldAffect.affect_script);

        if (!is_phy_shield && !is_all_shield)
        {
            return false;
        }

        if (!Helper_Affect.IsAbsoluteShield(_shieldAffect.affect_script))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Magical counterpart of HasAbsolutePhysicalShield: a magical or all-type shield that is
    /// absolute.
    /// </summary>
    public bool HasAbsoluteMagicalShield()
    {
        if (_shieldAffect == null)
        {
            return false;
        }

        bool is_shield = Helper_Affect.IsMagicalShield(_shieldAffect.affect_script);
        bool is_all_shield = Helper_Affect.IsAllShield(_shieldAffect.affect_script);
        if (!is_shield && !is_all_shield)
        {
            return false;
        }
        if (!Helper_Affect.IsAbsoluteShield(_shieldAffect.affect_script))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Forwards the owner's pause flag to every affect, but only when it differs from the last one
    /// seen.
    /// </summary>
    private void OnChangedPause(bool pause)
    {
        if (_pause != pause)
        {
            _pause = pause;
            int lastcount = _affectList.Count - 1;
            for (int i = lastcount; i >= 0; --i)
            {
                _affectList[i].SetPause(pause);
            }
        }
    }

    /// <summary>
    /// Any battle end clears all affects, whatever the finish type.
    /// </summary>
    private void OnFinishBattle(BattleFinishType finishType)
    {
        RemoveAffectAll();
    }

    /// <summary>
    /// The stage's death event fires for every actor; only the owner's own death clears its
    /// affects.
    /// </summary>
    private void OnDeadActor(Actor dead_actor)
    {
        if (dead_actor != owner)
        {
            return;
        }

        RemoveAffectAll();
    }

    /// <summary>
    /// Queues every affect, newest first, and flushes the queue. Exceptions are caught and logged
    /// only in debug builds, so callers such as Release and the event handlers never see them.
    /// </summary>
    public void RemoveAffectAll()
    {
        if (_affectList == null)
        {           
            return;
        }
        if (_affectList.Count <= 0)
        {        
            return;
        }

        try
        {
            int lastcount = _affectList.Count - 1;
            for (int i = lastcount; i >= 0; --i)
            {
                Add_RemoveQueue(_affectList[i]);
            }

            ExecuteRemoveQueue();
        }
        catch (System.Exception e)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogWarning(e);
            }
        }
    }

    /// <summary>
    /// Queues dispellable good affects, newest first, and records each one in DispellAffectList. A
    /// tryRemoveCount of 0 or less means no limit; with 2 and four dispellable buffs, the two
    /// newest are queued. It returns the number queued. The queue isn't flushed here, so the
    /// affects leave _affectList at the next Update or RemoveAffectAll.
    /// </summary>
    public int EraseBuff(int tryRemoveCount)
    {
        int removeEffectCount = 0;

        bool isDispelingWithCounter = (tryRemoveCount > 0);

        _dispellAffectList.Clear();
        int lastcount = _affectList.Count;

        for (int i = lastcount - 1; i >= 0; --i)
        {
            if (isDispelingWithCounter)
            {
                if (removeEffectCount >= tryRemoveCount)
                {
                    break;
                }
            }

            if (Helper_Affect.IsDispellableAffect(_affectList[i]))
            {
                if (Helper_Affect.IsGoodAffect(_affectList[i].affect_script.AffectType))
                {
                    StealAffectInfo stealAffect = new StealAffectInfo();
                    stealAffect.SetInfo(_affectList[i].attackInfo);

                    _dispellAffectList.Add(stealAffect);

                    Add_RemoveQueue(_affectList[i]);
                    removeEffectCount++;
                }
            }
        }

        return removeEffectCount;
    }

    /// <summary>
    /// Same walk and limit as EraseBuff, but for dispellable affects that aren't good, and without
    /// recording them; it also doesn't flush.
    /// </summary>
    public int EraseDebuff(int tryRemoveCount)
    {
        int removeEffectCount = 0;

        bool isDispelingWithCounter = (tryRemoveCount > 0);

        int lastcount = _affectList.Count;

        for (int i = lastcount - 1; i >= 0; --i)
        {
            if (isDispelingWithCounter)
            {
                if (removeEffectCount >= tryRemoveCount)
                {
                    break;
                }
            }

            if (Helper_Affect.IsDispellableAffect(_affectList[i]))
            {
                if (!Helper_Affect.IsGoodAffect(_affectList[i].affect_script.AffectType))
                {
                    Add_RemoveQueue(_affectList[i]);
                    removeEffectCount++;
                }
            }
        }
        return removeEffectCount;
    }

    /// <summary>
    /// Queues every affect of the sleep condition. The counter check skips the scan when none is
    /// present. Like the Erase methods, it doesn't flush.
    /// </summary>
    public void EraseSleep()
    {
        if (HasConditionByConditionType(GDE_ConditionType.CC_Sleep))
        {
            int lastcount = _affectList.Count;

            for (int i = lastcount - 1; i >= 0; --i)
            {
                if (Helper_Affect.IsSameConditionOf(_affectList[i], GDE_ConditionType.CC_Sleep))
                {
                    Add_RemoveQueue(_affectList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Returns the oldest live affect with the given condition, or null. Null entries are skipped.
    /// </summary>
    public Affect FindAffect_ByConditionType(GDE_ConditionType _condition_type)
    {
        Affect search_affect = null;
        int count = _affectList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_affectList[i] == null)
            {
                continue;
            }
            if (_affectList[i].IsAlive() == false)
            {
                continue;
            }

            if (_affectList[i].affect_script.AffectConditionType.Equals(_condition_type))
            {
                search_affect = _affectList[i];
                break;
            }
        }
        return search_affect;
    }

    /// <summary>
    /// Counts live affects whose affect type is a bad condition.
    /// </summary>
    public int GetBadConditionCount()
    {
        int count_of_buff = 0;
        int count = _affectList.Count;
        
        for (int i = 0; i < count; ++i)
        {
            if (_affectList[i] == null)
            {
                continue;
            }
            if (_affectList[i].IsAlive() == false)
            {
                continue;
            }

            if (Helper_Affect.IsBadCondition(_affectList[i].affect_script.AffectType))
            {
                count_of_buff++;
            }
        }

        return count_of_buff;
    }

    /// <summary>
    /// Counts live affects whose affect type is DoT or TimeBomb.
    /// </summary>
    public int GetDotConditionCount()
    {
        int count_of_buff = 0;
        int count = _affectList.Count;

        for (int i = 0; i < count; ++i)
        {
            if (_affectList[i] == null)
            {
                continue;
            }
            if (_affectList[i].IsAlive() == false)
            {
                continue;
            }

            if( (_affectList[i].affect_script.AffectType == GDE_AffectType.DoT)
                || _affectList[i].affect_script.AffectType == GDE_AffectType.TimeBomb )
            {
                count_of_buff++;
            }           
        }

        return count_of_buff;
    }

    /// <summary>
    /// Counts live affects whose affect type is good.
    /// </summary>
    public int GetGoodConditionCount()
    {
        int count_of_buff = 0;
        int count = _affectList.Count;

        for (int i = 0; i < count; ++i)
        {
            if (_affectList[i] == null)
            {
                continue;
            }
            if (_affectList[i].IsAlive() == false)
            {
                continue;
            }

            if (Helper_Affect.IsGoodAffect(_affectList[i].affect_script.AffectType))
            {
                count_of_buff++;
            }
        }

        return count_of_buff;
    }

    /// <summary>
    /// Same result as FindAffect_ByConditionType, the oldest live match or null, but without the
    /// null-entry guard.
    /// </summary>
    public Affect GetAffectByConditionType(GDE_ConditionType _conditionType)
    {
        int count = affectList.Count;
        for (int i = 0; i < count; ++i)
        {
            Affect tAffect = affectList[i];
            if (tAffect.IsAlive() && tAffect.affect_script.AffectConditionType.Equals(_conditionType))
            {
                return tAffect;
            }
        }
        return null;
    }

    /// <summary>
    /// Entry point for a skill hit; it needs the owner in play and a valid attack info. The skill's
    /// two affect chances are rolled independently, so neither, one or both may be attempted. Skill
    /// state is rechecked once if any roll passed, even when the attempt was then resisted.
    /// </summary>
    public void AddAffect(AttackInfoBase curattackInfo, bool isCounterCasting, GDS_Skill _skillScript)
    {
        bool bNeedUpdateSkillStatus = false;

        if (owner.IsPlaying == false)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                UnityEngine.Debug.LogWarning("failed! try AddAffect() not in playing");
            }
            return;
        }

        if (curattackInfo != null && curattackInfo.IsValidInfo())
        {
            if (_skillScript != null)
            {
                if(GameCalculation.IsApplyAffect(_skillScript.AffectProb1))
                {
                    this.AddAffect(curattackInfo, isCounterCasting, _skillScript, _skillScript.AffectSkillID1);
                    bNeedUpdateSkillStatus = true;
                }
                if(GameCalculation.IsApplyAffect(_skillScript.AffectProb2))
                {
                    this.AddAffect(curattackInfo, isCounterCasting, _skillScript, _skillScript.AffectSkillID2);
                    bNeedUpdateSkillStatus = true;
                }

                if(bNeedUpdateSkillStatus)
                {
                    owner.actorSkill.CheckSkillState();
                }
            }
        }
    }

    /// <summary>
    /// Applies one given affect of a skill without a probability roll and not as a counter-cast,
    /// then rechecks skill state.
    /// </summary>
    public void AddAffect(AttackInfoBase curattackInfo, GDS_Skill _skillScript, GDS_SkillAffect _affectScript)
    {
        if (curattackInfo != null && curattackInfo.IsValidInfo())
        {
            if (_skillScript != null && _affectScript != null)
            {
                AddAffect(curattackInfo, false, _skillScript, _affectScript.ID);
                owner.actorSkill.CheckSkillState();
            }
        }
    }

    /// <summary>
    /// 어펙트 하나를 건다: 면역/저항 검사, 같은 조건 정리, 능력치·보호막·도발·둔화·지혈 적용, 표시, 현혹 상태 전환.
    /// 저항된 경우 공격 정보의 ResistType 에 남긴다.
    /// </summary>
    void AddAffect(AttackInfoBase curattackInfo, bool isCounterCasting, GDS_Skill _skillScript, Int32 _affect_ID)
    {
        // An ID of 0 or less means no affect.
        if (_affect_ID <= 0 || null == curattackInfo || false == owner.IsValidActor())
        {
            return;
        }

        GDS_SkillAffect affect_script = GameDataSheetManager.GetData<GDS_SkillAffect>(_affect_ID);
        if (null == affect_script)
        {
            return;
        }

        // The checks run in this order, and the first one that hits stops the attempt. Immunity
        // prints its own message, bad-condition and CC resists print Immune, and a resisted good
        // affect prints nothing. The resist checks roll dice and may use up the one-shot charge,
        // so changing their order changes outcomes.
        if (IsImmune_CC(affect_script))
        {
            curattackInfo.ResistType = ResistType.ImmuneCC;
            return;
        }
        if (IsResistBadCondition(affect_script))
        {
            curattackInfo.ResistType = ResistType.ResistBadCondition;
            owner.actorStatus.PrintInfluence(HitType.Immune);
            return;
        }
        if (IsResistCC(affect_script))
        {
            curattackInfo.ResistType = ResistType.ResistCC;
            owner.actorStatus.PrintInfluence(HitType.Immune);
            return;
        }
        if (IsResistGoodCondition(affect_script))
        {
            curattackInfo.ResistType = ResistType.ResistGoodCondition;
            return;
        }
        // Also queues shorter same-condition affects and any current shield. True means a
        // same-condition affect with at least as much time left is already running, and the new
        // affect is dropped.
        if (HasSameConditionTypeAffect(affect_script))
        {
            return;
        }

        Affect affect = new Affect();
        if (false == affect.Init(owner, curattackInfo, _skillScript, affect_script))
        {
            return;
        }

        // Added and counted before the calls below run, so the list and counters already include
        // it when the ability, event and state hooks run.
        _affectList.Add(affect);
        IncConditionCounter(affect_script.AffectConditionType);

        owner.actorAbility.Execute_abil_of_affect_ability(curattackInfo.attacker, owner, affect);

        GDE_ConditionType conditionType = affect_script.AffectConditionType;
        // At most one of these special effects applies, and Add_RemoveQueue undoes each of them.
        // Slow's factor is clamped to 0.1..1, so a param of 95 still gives 0.1 and a negative
        // param gives 1.
        if (Helper_Affect.IsShieldAffect(affect_script))
        {
            RefreshShield(affect);
        }
        else if (conditionType == GDE_ConditionType.Taunt)
        {
            // The latest taunt sets the target; removing a taunt clears it to null.
            owner.tauntTarget = curattackInfo.attacker;
        }
        else if (conditionType == GDE_ConditionType.Slow)
        {
            // 30 이면 애니메이션이 70% 속도로 재생된다.
            ratioMultiplyAniSpeed = Mathf.Clamp(1f - affect_script.AffectConditionParam * 0.01f, 0.1f, 1f);
        }
        else if (conditionType == GDE_ConditionType.hemostasis)
        {
            // Stores the param as is; Add_RemoveQueue resets it to 0.
            ratioHemostasisSteal = affect_script.AffectConditionParam;
        }

        owner.actorModel.AddMaterialEffect_Affect(affect_script);
        PrintInfluence(conditionType);
        owner.eventHandle.OnChangedSkillAffect(affect_script, affect.SerialID, true);

        // Fires the bad-condition passive and may switch the owner into the mesmerized state.
        CheckMesCondition(affect_script.AffectType, conditionType, isCounterCasting, curattackInfo.isFromPassiveProc, curattackInfo.attacker);
    }

    /// <summary>
    /// Queues remove_affect without flushing, then applies the new affect as a non-counter-cast and
    /// rechecks skill state. The queue is flushed later by Update or RemoveAffectAll.
    /// </summary>
    public void AddRemoveAffect(AttackInfoBase curattackInfo, Affect remove_affect, GDS_Skill _skillScript, Int32 _affect_ID)
    {
        if (remove_affect != null)
        {
            Add_RemoveQueue(remove_affect);
        }

        if (curattackInfo != null)
        {
            AddAffect(curattackInfo, false, _skillScript, _affect_ID);
            owner.actorSkill.CheckSkillState();
        }
    }

    /// <summary>
    /// Returns true, and prints a message, when the owner's actor data makes it immune.
    /// Forced-movement CC (root, pull, push, located move) is blocked only by the force-move
    /// immunity, and every other CC only by the general CC immunity. A CC-immune actor can
    /// therefore still be rooted.
    /// </summary>
    bool IsImmune_CC(GDS_SkillAffect affect_script)
    {
        if (Helper_Affect.IsCondition_CC(affect_script))
        {
            if (Helper_Affect.IsCC_Of(GDE_ConditionType.CC_Root, affect_script)
                || Helper_Affect.IsCC_Of(GDE_ConditionType.CC_Stun_Pull, affect_script)
                || Helper_Affect.IsCC_Of(GDE_ConditionType.CC_Stun_Push, affect_script)
                || Helper_Affect.IsCC_Of(GDE_ConditionType.CC_Stun_Loc_Mov, affect_script))
            {
                if (Helper_Actor.HasImmuneForceMove(owner.actorScript))
                {
                    owner.actorStatus.PrintInfluence(HitType.ImmuneForceMove, 0, InfluenceType.None);
                    return true;
                }
            }
            else if (Helper_Actor.HasImmuneCC(owner.actorScript))
            {
                owner.actorStatus.PrintInfluence(HitType.ImmuneCC, 0, InfluenceType.None);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 스킬이 거는 상태이상(AffectSkillID1/2) 중 하나라도 저항하면 true.
    /// </summary>
    public bool IsResistBadCondition(GDS_Skill skillScript)
    {
        // Rolls the resist dice and can use up Resist_RushKnockBack, so calling it as a check
        // changes later resist outcomes.
        return IsResistAnyAffect(skillScript, IsResistBadCondition);
    }

    /// <summary>
    /// CC counterpart of the skill check above, with the same side effects.
    /// </summary>
    public bool IsResistCC(GDS_Skill skillScript)
    {
        return IsResistAnyAffect(skillScript, IsResistCC);
    }

    /// <summary>
    /// Tries AffectSkillID1, then AffectSkillID2, skipping IDs of 0 or less and missing sheet rows.
    /// It stops at the first resist, so the second affect isn't rolled in that case.
    /// </summary>
    bool IsResistAnyAffect(GDS_Skill skillScript, Func<GDS_SkillAffect, bool> isResist)
    {
        if (null == skillScript)
        {
            return false;
        }

        int[] affectIDs = { skillScript.AffectSkillID1, skillScript.AffectSkillID2 };
        for (int i = 0; i < affectIDs.Length; ++i)
        {
            GDS_SkillAffect affectScript = (0 < affectIDs[i]) ? GameDataSheetManager.GetData<GDS_SkillAffect>(affectIDs[i]) : null;
            if (null != affectScript && isResist(affectScript))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resist_RushKnockBack is a one-shot charge: the first bad-condition affect checked consumes
    /// it and is resisted with no roll. Otherwise the RatioResistBadCondition ability is compared
    /// with a percentage roll and resists when the roll isn't above it. For example, 25 against a
    /// roll of 20 resists, but against a roll of 30 it doesn't; a value of 0 or less never resists.
    /// </summary>
    public bool IsResistBadCondition(GDS_SkillAffect affectScript)
    {
        GDE_AffectType conditionType = affectScript.AffectType;
        if (Helper_Affect.IsBadCondition(conditionType))
        {
            // 넉백 러쉬 면역 : 넉백또는 공중에 뜨는 기술인 러쉬, 풀업등에 대해 저항
            if (Resist_RushKnockBack == true)
            {
                Resist_RushKnockBack = false;
                return true;
            }

            float conditionResistProb = owner.actorStatus.GetAbil(GDE_AbilityType.RatioResistBadCondition);

            float resistProb = conditionResistProb;
            if (resistProb > 0f)
            {
                float rollingDice = RandomizerBattle.Rand_Percentage();
                if (resistProb >= rollingDice)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same roll as the bad-condition check but with RatioResistGoodCondition, for good affects.
    /// The rush/knockback charge isn't used here.
    /// </summary>
    bool IsResistGoodCondition(GDS_SkillAffect affectScript)
    {
        GDE_AffectType conditionType = affectScript.AffectType;
        if (Helper_Affect.IsGoodAffect(conditionType))
        {
            float conditionResistProb = owner.actorStatus.GetAbil(GDE_AbilityType.RatioResistGoodCondition);

            float resistProb = conditionResistProb;
            if (resistProb > 0f)
            {
                float rollingDice = RandomizerBattle.Rand_Percentage();
                if (resistProb >= rollingDice)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scheme for CC, using RatioResistCC. An affect that is both a bad condition and CC meets
    /// the bad-condition check first in AddAffect, so the charge is spent, and the affect resisted,
    /// there.
    /// </summary>
    public bool IsResistCC(GDS_SkillAffect affectScript)
    {
        if (Helper_Affect.IsCondition_CC(affectScript))
        {
            // 넉백 러쉬 면역 : 넉백또는 공중에 뜨는 기술인 러쉬, 풀업등에 대해 저항
            if (Resist_RushKnockBack == true)
            {
                Resist_RushKnockBack = false;
                return true;
            }

            float conditionResistProb = owner.actorStatus.GetAbil(GDE_AbilityType.RatioResistCC);

            float resistProb = conditionResistProb;
            if (resistProb > 0f)
            {
                float rollingDice = RandomizerBattle.Rand_Percentage();
                if (resistProb >= rollingDice)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// DoT, HoT and bombs always stack. A new shield queues the current one and is never blocked.
    /// For any other condition, live affects of that condition with less time left than the new
    /// duration are queued, and one with as much or more left blocks the new affect. With 3 s left
    /// against a new 5 s affect, the old one is queued and the new one added; with 8 s left, the
    /// new one is dropped. If both exist, the shorter is still queued and the new one is still
    /// dropped.
    /// </summary>
    bool HasSameConditionTypeAffect(GDS_SkillAffect affect_script)
    {
        GDE_ConditionType checkConditionType = affect_script.AffectConditionType;
        if ((Helper_Affect.IsDOTAffect(affect_script)) || (Helper_Affect.IsHOTAffect(affect_script)))
        {
            return false;
        }
        else if (Helper_Affect.IsBombAffect(affect_script))
        {
            return false;
        }
        else if (Helper_Affect.IsShieldAffect(affect_script))
        {
            if (_shieldAffect != null)
            {
                Add_RemoveQueue(_shieldAffect);
                _shieldAffect = null;
            }
            return false;
        }

        bool bFoundSame = false;
        int lastcount = _affectList.Count - 1;
        for (int i = lastcount; i >= 0; --i)
        {
            if (_affectList[i].IsAlive())
            {
                if (_affectList[i].affect_script.AffectConditionType == checkConditionType)
                {
                    if (_affectList[i].remainDurationTime < affect_script.Duration)
                    {
                        Add_RemoveQueue(_affectList[i]);
                    }
                    else
                    {
                        bFoundSame = true;
                    }
                }
            }
        }
        return bFoundSame;
    }

    /// <summary>
    /// Undoes at once everything AddAffect applied, while the affect stays in _affectList until
    /// ExecuteRemoveQueue. An affect already in the queue returns early, so its counters and
    /// effects are undone only once per queue cycle.
    /// </summary>
    void Add_RemoveQueue(Affect affect)
    {
        if (affect == null)
        {
            return;
        }
        if (_reserveRemoveAffectList.Contains(affect))
        {
            return;
        }

        _reserveRemoveAffectList.Add(affect);
        affect.SetReservedRemove();

        // remove my ability
        if (affect.abil != null)
        {
            owner.actorAbility.Undo_abil_of_affect_ability(affect.abil);
            affect.abil = null;
        }

        // check shield
        if (affect == _shieldAffect)
        {
            // Goes through the setter so the shield event reports 0 before the shield is dropped.
            ShieldEnergy = 0;
            _shieldAffect = null;
        }

        // check special affect
        GDE_ConditionType conditionType = affect.affect_script.AffectConditionType;
        // Reverses the matching taunt, slow or hemostasis branch in AddAffect.
        if (conditionType == GDE_ConditionType.Taunt)
        {
            owner.tauntTarget = null;
        }
        else if (conditionType == GDE_ConditionType.Slow)
        {
            ratioMultiplyAniSpeed = 1f;
        }
        else if (conditionType == GDE_ConditionType.hemostasis)
        {
            ratioHemostasisSteal = 0f;
        }

        // Lowered now, so the Has...Condition queries stop seeing this condition before the list
        // entry goes.
        DecConditionCounter(affect.affect_script.AffectConditionType);

        owner.actorModel.RemoveMaterialEffect_Affect(affect.affect_script);

        owner.eventHandle.OnChangedSkillAffect(affect.affect_script, affect.SerialID, false);
        owner.actorSkill.CheckSkillState();
    }

    /// <summary>
    /// Removes and releases queued affects that report not alive. An entry that is still alive is
    /// only dropped from the queue and stays in _affectList. The queue is always emptied.
    /// </summary>
    void ExecuteRemoveQueue()
    {
        int count = _reserveRemoveAffectList.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                Affect affect = _reserveRemoveAffectList[i];
                if (affect != null)
                {
                    if (affect.IsAlive() == false)
                    {
                        _affectList.Remove(affect);
                        affect.Release();
                        affect = null;
                    }
                }
            }
        }
        _reserveRemoveAffectList.Clear();
    }

    /// <summary>
    /// Makes the affect the tracked shield and sets its max and current energy. Hit-count shields
    /// take the rounded param as a number of hits (2.6 gives 3), and by-max-HP uses the owner's max
    /// HP (2000 with param 15 gives 300). The by-my-max-HP kinds use the attacker's max HP stored
    /// in the attack info. Any other shield comes from the attacker's magic power, the skill's
    /// power and the owner's heal rate. When called from AddAffect, the previous shield was already
    /// queued, so the first check does nothing there.
    /// </summary>
    void RefreshShield(Affect affect)
    {
        if (affect != null)
        {
            if (_shieldAffect != null)
            {
                Add_RemoveQueue(_shieldAffect);
            }

            int shieldValue = 0;

            ActorLastStat attacker = affect.attackInfo.attackerInfo;
            if (affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_HitCount)
            {
                shieldValue = Mathf.RoundToInt(affect.affect_script.AffectConditionParam);
            }
            else if (affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_ByMaxHP)
            {
                int maxHP = owner.actorStatus.GetMaxHP();
                shieldValue = Mathf.RoundToInt(maxHP * affect.affect_script.AffectConditionParam * 0.01f);
            }
            else if (affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_All_ByMyMaxhP
                || affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_Physic_ByMyMaxhP
                || affect.affect_script.AffectConditionType == GDE_ConditionType.Shield_Magic_ByMyMaxhP)
            {
                int maxHP = affect.attackInfo.attackerMaxHP;
                shieldValue = Mathf.RoundToInt(maxHP * affect.affect_script.AffectConditionParam * 0.01f);
            }
            else
            {
                float magicPower = GameCalculation.GetMagicPower(
                                            attacker.BasicStat, attacker.abil, attacker.GetAllBaseAbil());
                float healPower = GameCalculation.GetHealRate(
                                            owner.actorStatus.basicStat, owner.actorStatus.abil);

                shieldValue = GameCalculation.GetFinalShield(
                                            magicPower, affect.affect_script.SkillPower, healPower);
            }

            _shieldAffect = affect;
            // The chained assignment gives max and current energy the same value. The setter fires
            // the shield event only if the current energy differs.
            this.ShieldEnergy = _shieldAffect._shield_max = shieldValue;
        }
    }

    /// <summary>
    /// Bad-condition affects fire the owner's BadCondition passive procs, passing the attacker and
    /// whether this came from a passive proc. A mesmerizing condition switches the owner to the
    /// mesmerization state unless it is already there. When the affect came from a counter-cast,
    /// the active skill is cancelled first.
    /// </summary>
    void CheckMesCondition(GDE_AffectType eAffectType, GDE_ConditionType eConditionType, bool isCounterCasting, bool isFromPassiveProc, Actor _attacker = null)
    {
        if (Helper_Affect.IsBadCondition(eAffectType))
        {
            owner.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.BadCondition, _attacker, isFromPassiveProc, false);
        }

        if (Helper_Affect.IsMesmerizationTypeCondition(eConditionType))
        {
            if (owner.curState != ActorStateType.Mesmerization)
            {
                if (isCounterCasting)
                {
                    Helper_Skill.CancelActiveSkill(owner);
                }

                owner.ChangeState(ActorFSM_Mes.Instance);
            }
        }
    }

    /// <summary>
    /// For callers without an attacker: not a counter-cast and not from a passive proc.
    /// </summary>
    public void CheckMesCondition(GDE_AffectType eAffectType, GDE_ConditionType eConditionType)
    {
        this.CheckMesCondition(eAffectType, eConditionType, false, false);
    }

    #region check condition

    /// <summary>
    /// These checks read the counters, so each costs only a few array reads. This set matches
    /// HasDontAttackCondition.
    /// </summary>
    public bool HasDontEnergyChargingTime()
    {
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Airborne)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Sleep)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Polymorph)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stone)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Freezing)) return true;
        return false;
    }
    /// <summary>
    /// The stun, airborne, sleep, polymorph, stone and freezing set, plus root.
    /// </summary>
    public bool HasDontMoveCondition()
    {
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Airborne)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Root)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Sleep)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Polymorph)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stone)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Freezing)) return true;

        return false;
    }
    /// <summary>
    /// No condition currently stops others from attacking the owner, so this always returns false.
    /// </summary>
    public bool HasDontAttackMeCondition()
    {
        return false;
    }

    public bool HasDontAttackCondition()
    {
        // Unlike HasDontMoveCondition, root doesn't stop attacking.
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Airborne)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Sleep)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Polymorph)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stone)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Freezing)) return true;

        return false;
    }

    /// <summary>
    /// The attack set plus silence and taunt, so a taunted owner can't use skills.
    /// </summary>
    public bool HasDontSkillCondition()
    {
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Push)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Pull)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stun_Loc_Mov)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Silence)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Airborne)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Sleep)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Polymorph)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Stone)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.CC_Freezing)) return true;
        if (HasConditionByConditionType(GDE_ConditionType.Taunt)) return true;
        return false;
    }

    // 참조 변수가 추가되는 경우에 해당 조건타입을 달고 있는 affect의 수만큼 가산한다.
    int[] _conditionCounter = new int[ConditionTypeCount];

    /// <summary>
    /// Values outside 0..ConditionTypeCount-1 count as absent rather than throwing.
    /// </summary>
    public bool HasConditionByConditionType(GDE_ConditionType conditionType)
    {
        if (((int)conditionType < 0) ||
            ((int)conditionType >= ConditionTypeCount))
        {
            return false;
        }

        if (_conditionCounter[(int)conditionType] > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks integer values from DoT_Poison up to ConditionTypeCount - 1. It reports whether any
    /// mesmerizing one has a nonzero counter on owner.actorAffect.
    /// </summary>
    public bool HasMesCondition()
    {
        for (GDE_ConditionType mesType = GDE_ConditionType.DoT_Poison; (int)mesType < ConditionTypeCount; ++mesType)
        {
            if (Helper_Affect.IsMesmerizationTypeCondition(mesType))
            {
                if (owner.actorAffect.HasConditionByConditionType(mesType))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// One count per live affect carrying the condition. There is no range check here, unlike
    /// HasConditionByConditionType.
    /// </summary>
    /// <summary>
    /// 걸린 상태이상의 이름을 캐릭터 위에 표시합니다.
    /// </summary>
    public void PrintInfluence(GDE_ConditionType eConditionType)
    {
        // Shows a label keyed by the enum name, so CC_Stun becomes condition_CC_Stun. Nothing is
        // shown when the owner has no influence container.
        if (null != owner.acotrInfluenceContainer)
        {
            owner.acotrInfluenceContainer.AddInfluence(owner, false, false, "condition_" + eConditionType.ToString());
        }
    }

    /// <summary>
    /// None isn't counted, and the enum value indexes the array directly.
    /// </summary>
    public void IncConditionCounter(GDE_ConditionType eConditionType)
    {
        if (eConditionType == GDE_ConditionType.None)
        {
            return;
        }

        _conditionCounter[(int)eConditionType]++;
    }

    /// <summary>
    /// Floors at 0, so an unmatched decrement can't leave a negative count that would hide a later
    /// increment.
    /// </summary>
    public void DecConditionCounter(GDE_ConditionType eConditionType)
    {
        if (eConditionType == GDE_ConditionType.None)
        {
            return;
        }

        _conditionCounter[(int)eConditionType]--;

        if (_conditionCounter[(int)eConditionType] < 0)
        {
            _conditionCounter[(int)eConditionType] = 0;
        }
    }
    #endregion
}
