/*
 * Front end for an actor's skills, built on three helpers: owned skills with their cooldowns and
 * stacks, special-skill actions, and target search. Init wires the helpers and subscribes to
 * account, actor, FSM and team-energy events. Each of those events re-evaluates skill readiness
 * through CheckSkillState. The active skill is fired by reserving it and having the caller pop the
 * reservation at the next idle state, while the special skill switches the owner's FSM state.
 * Passive proc skills are checked one by one, and the block types end the scan early. A list of
 * opposing actors blocked from rush knockback is also kept and pruned when actors die.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDS_ClientDefine;

public partial class ActorSkill : ActorHandle
{
    /// <summary>
    /// The helpers are created with the handler and set up in Init. Destory releases and nulls
    /// them, so nothing may call into this handler after Destory.
    /// </summary>
    ActorHasSkill _hasSkill = new ActorHasSkill();
    ActorSpecialSkill _specialSkill = new ActorSpecialSkill();
    ActorSkillTarget _skillTarget = new ActorSkillTarget();

    /// <summary>
    /// Buffer reused by FirePassiveProcSkill; it is cleared before every search so entries from the
    /// previous call never carry over.
    /// </summary>
    List<SkillInfo> finded_passive_proc_list = new List<SkillInfo>();

    // Rush Skill block list
    List<Actor> _rush_knockback_block_targets = new List<Actor>();
    
    
    public SkillInfo CurUsingSkill { get { return _hasSkill.CurUsingSkill; } }
    public SkillInfo AbleAutoSkill { get { return _hasSkill.AbleAutoSkill; } }
    public SkillInfo ActiveSkill { get { return _hasSkill.ActiveSkill; } }
    public SkillInfo RevivePassiveProc { get { return _hasSkill.RevivePassiveProc; } }
    public SkillInfo LeaderSkill { get { return _hasSkill.LeaderSkill; } }
    public SkillInfo TransSkill { get { return _hasSkill.TransSkill; } }
    public SkillInfo SecondTransSkill { get { return _hasSkill.SecondTransSkill; } }
    public bool CounterSkill { get { return _hasSkill.isUsableCounterSKill; } }


    public List<Actor> TargetGroup { get {return _skillTarget.TargetGroup;} }
    public List<Actor> TargetList { get { return _skillTarget.TargetList; } }

    public AnimEvent Rush_anim_event { get { return _skillTarget.Rush_anim_event; } set { _skillTarget.Rush_anim_event = value; } }
    public List<Actor> Rush_target_list { get { return _skillTarget.Rushed_target_list; } }


    public GDS_Skill firstSpecialSkill { get { return _specialSkill.firstSkill; } } // different for leader skill
    public GDS_SpecialSkill cur_special_action { get { return _specialSkill.cur_special_action; } }
    public List<GDS_SpecialSkill> special_action_list { get { return _specialSkill.special_action_list; } }


    public ActorHasSkill HasSkill
    { get { return _hasSkill; } }
    
    public ActorSkill(Actor owner) : base(owner, ActorHandleType.Skill)
    { }
    
    public override void Awake()
    {
    }

    public override void Destory()
    {
        ClearSkills();
        _hasSkill.Release();
        _hasSkill = null;

        _specialSkill.Release();
        _specialSkill = null;

        _skillTarget.Release();
        _skillTarget = null;
    }

    /// <summary>
    /// _specialSkill is given _hasSkill, so _hasSkill must be initialized first. Every subscription
    /// here is undone in Release, and battleStage is null-checked in both places.
    /// </summary>
    public override bool Init()
    {
        _hasSkill.Init(owner);
        _specialSkill.Init(owner, _hasSkill);
        _skillTarget.Init(owner);

        AccountMgr.eventChangedSpecialPoint += OnChangedSpecialPoint;
        owner.eventHandle.eventDie += OnDieActor;
        owner.eventHandle.eventChangedActorState += OnChangedActorState;
        ActorFSM_ActiveSpecialSkill.Instance.eventChangeUsingSpecialSkill += OnChangeUsingSpecialSkill;

        // add skill input check
        if (null != owner.battleStage)
        {
            owner.battleStage.eventChangedTeamEnergy += OnChangedTeamEnergy;
        }
        return true;
    }

    public override void Release()
    {
        _hasSkill.Release();
        _specialSkill.Release();
        _skillTarget.Release();

        AccountMgr.eventChangedSpecialPoint -= OnChangedSpecialPoint;
        owner.eventHandle.eventDie -= OnDieActor;
        owner.eventHandle.eventChangedActorState -= OnChangedActorState;
        ActorFSM_ActiveSpecialSkill.Instance.eventChangeUsingSpecialSkill -= OnChangeUsingSpecialSkill;
        if (null != owner.battleStage)
        {
            owner.battleStage.eventChangedTeamEnergy -= OnChangedTeamEnergy;
        }
    }

    public override void Update(float _delta_time)
    {
    }

    /// <summary>
    /// This handler and the four after it all funnel into CheckSkillState so readiness follows
    /// point, death, state, special-skill and energy changes.
    /// </summary>
    void OnChangedSpecialPoint(int finalSpecialPoint)
    {
        CheckSkillState();
    }

    /// <summary>
    /// The owner's own death empties the block list; another actor's death removes only that actor.
    /// </summary>
    void OnDieActor(Actor deadActor)
    {
        CheckSkillState();

        if (deadActor == owner)
        {
            ClearRushKnockBackBlockTarget();
        }
        else
        {
            RemoveRushKnockBackBlockTarget(deadActor);
        }
    }

    void OnChangedActorState(ActorStateType actor_state)
    {
        CheckSkillState();
    }

    void OnChangeUsingSpecialSkill(bool isUsing)
    {
        CheckSkillState();
    }

    void OnChangedTeamEnergy(ActorType actorType, float energy)
    {
        CheckSkillState();
    }

    /// <summary>
    /// Each of these counter changes re-checks readiness straight away so the active and auto skill
    /// state reflects the new values.
    /// </summary>
    public void IncreaseNormalAttackCount()
    {
        _hasSkill.IncreaseNormalAttackCount();
        CheckSkillState();
    }

    public void IncreaseCurCooltime(int addMaxStack)
    {
        _hasSkill.IncreaseCurCooltime(addMaxStack);
        CheckSkillState();
    }

    public void IncreaseActiveSkillCurColltime(int addMaxStack)
    {
        _hasSkill.InceraseActiveSkillCurColltime(addMaxStack);
        CheckSkillState();
    }

    public void IncreaseMaxCooltime(int addMaxStack)
    {
        _hasSkill.IncreaseMaxCooltime(addMaxStack);
        CheckSkillState();
    }

    public void Reset_Skill_CoolTime_Player()
    {
        _hasSkill.Reset_Skill_CoolTime_Player();
    }

    void ClearSkills()
    {
        _hasSkill.Release();
        _specialSkill.Release();
        _skillTarget.Release();
    }

    public List<SkillInfo> GetSkillList(GDE_SkillType skill_type)
    {
        return  _hasSkill.GetSkillList(skill_type);
    }

    /// <summary>
    /// Active skill readiness is evaluated before auto skill readiness.
    /// </summary>
    public void CheckSkillState()
    {
        _hasSkill.CheckActiveSkillState();
        _hasSkill.CheckAutoSkillState();
    }


    /// <summary>
    /// A missing active skill slot reads as not usable.
    /// </summary>
    public bool CanuseActiveSkill()
    {
        if (_hasSkill.ActiveSkill != null)
            return _hasSkill.ActiveSkill.IsActivatedActiveSkill;
        return false;
    }

    /// <summary>
    /// The auto skill is usable only when its stack is full.
    /// </summary>
    public bool CanuseAutoSkill()
    {
        if (_hasSkill.AbleAutoSkill != null)
            return _hasSkill.AbleAutoSkill.IsFillStack;
        return false;
    }

    /// <summary>
    /// 발동한 스킬의 이름을 캐릭터 위에 표시합니다.
    /// </summary>
    public void PrintFireSkillInfluence(GDS_Skill skill_script)
    {
        // Leader and transform flags are found by comparing the script against the leader, first
        // transform and second transform slots.
        if (null != skill_script && null != owner.acotrInfluenceContainer)
        {
            bool isLeaderSkill = (null != LeaderSkill && LeaderSkill.Script == skill_script);
            bool isTransSkill = (null != TransSkill && TransSkill.Script == skill_script) || (null != SecondTransSkill && SecondTransSkill.Script == skill_script);
            owner.acotrInfluenceContainer.AddInfluence(owner, isLeaderSkill, isTransSkill, skill_script.InName);
        }
    }

    /// <summary>
    /// 영웅 궁극기 사용 요청(스킬 슬롯). 다음 대기 상태에서 발동한다.
    /// </summary>
    private bool _reservedActiveSkill = false;

    /// <summary>
    /// Only a skill usable now can be reserved; repeated calls still leave a single reservation.
    /// </summary>
    public void FireActiveSkill()
    {
        if (CanuseActiveSkill())
        {
            _reservedActiveSkill = true;
        }
    }

    /// <summary>
    /// Read-and-clear, so exactly one caller sees true for each reservation.
    /// </summary>
    public bool PopReservedActiveSkill()
    {
        bool reserved = _reservedActiveSkill;
        _reservedActiveSkill = false;
        return reserved;
    }

    /// <summary>
    /// Requires the owner's special skill to be usable and no skill to be in use globally; on
    /// success the owner enters the active special skill state.
    /// </summary>
    public bool FireSpecialSkill()
    {
        if (Helper_Skill.IsUsableSpecialSkill(owner) == true && !Helper_Skill.useingSkill)
        {
            owner.ChangeState(ActorFSM_ActiveSpecialSkill.Instance);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Procs raised by proc damage or by damage over time return false at once, so procs cannot
    /// chain off each other. An invalid owner also fires nothing.
    /// </summary>
    public bool FirePassiveProcSkill(GDE_PassiveProcType passiveProcType, Actor prevTarget = null, bool isFromPassiveProcDamage = false, bool isFromDot = false, int damage = 0, bool isAttacker = false)
    {
        if (isFromPassiveProcDamage)
            return false;
        if (isFromDot)
            return false;
        if (owner.IsValidActor() == false)
            return false;

        finded_passive_proc_list.Clear();

        _hasSkill.FindPassiveProcSkill(passiveProcType, finded_passive_proc_list);
        if (finded_passive_proc_list == null || finded_passive_proc_list.Count == 0)
            return false;

        return Helper_FSMSkill.FirePassiveProcSkill(owner, _skillTarget, finded_passive_proc_list, prevTarget, damage);
    }

    /// <summary>
    /// Checks each proc in list order and reports whether any of them fired. A damage-block type
    /// only shows its name and ends the scan. For example, with [heal, StruckDamageBlock, X] all
    /// passing, the heal fires, the block shows its name and X is never checked.
    /// </summary>
    public bool FireAttackerPassiveProcSkill(List<SkillInfo> _passive_proc_skill, Actor prevTarget, int damage = 0)
    {
        SkillInfo _skillInfo = null;
        bool fired_skill = false;
        if (_passive_proc_skill != null && _passive_proc_skill.Count > 0)
        {
            int length = _passive_proc_skill.Count;
            for (int i = 0; i < length; i++)
            {
                // length is captured before the loop; if firing a proc shrinks the list, this logs
                // and stops instead of indexing past the end.
                if (i >= _passive_proc_skill.Count)
                {
                    string errMsg = string.Format("[Fire Passive Proc Skill] - Actor : {0}, PassiveProcType : {1}", owner.name, _skillInfo.Script.PassiveProcType);
                    ExceptionHandler.Instance.SendLog(errMsg);
                    break;
                }

                _skillInfo = _passive_proc_skill[i];
                if (ActorSkillState.CheckPassiveProcState(owner, _skillInfo, damage))
                {
                    _skillInfo.UseSkill();
                    fired_skill = true;

                    if (_skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckDamageBlock
                        || _skillInfo.Script.PassiveProcType == GDE_PassiveProcType.NormalHitDamageBlock
                        || _skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckNormalHitBlock
                        )
                    {
                        PrintFireSkillInfluence(_skillInfo.Script);
                        break;
                    }

                    _skillTarget.FindPassiveProcTargets(_skillInfo.Script, prevTarget);
                    AttackProcessor.FireSkill_PassiveProc(owner, _skillTarget.PassiveProcTargetList, _skillInfo.Script);
                    // Clearing the list gives the next proc in the loop a fresh target search.
                    _skillTarget.ClearPassiveProcTargetList();
                }
            }
        }
        return fired_skill;
    }

    /// <summary>
    /// Follows the same steps as FireAttackerPassiveProcSkill, including the stop on a block type
    /// and the guard against the list shrinking.
    /// </summary>
    public bool FireVictimPassiveProcSkill(List<SkillInfo> _passive_proc_skill, Actor prevTarget, int damage = 0)
    {
        SkillInfo _skillInfo = null;
        bool fired_skill = false;
        if (_passive_proc_skill != null && _passive_proc_skill.Count > 0)
        {
            int length = _passive_proc_skill.Count;
            for (int i = 0; i < length; i++)
            {
                if (i >= _passive_proc_skill.Count)
                {
                    string errMsg = string.Format("[Fire Passive Proc Skill] - Actor : {0}, PassiveProcType : {1}", owner.name, _skillInfo.Script.PassiveProcType);
                    ExceptionHandler.Instance.SendLog(errMsg);
                    break;
                }

                _skillInfo = _passive_proc_skill[i];
                if (ActorSkillState.CheckPassiveProcState(owner, _skillInfo, damage))
                {
                    _skillInfo.UseSkill();
                    fired_skill = true;

                    if (_skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckDamageBlock 
                        || _skillInfo.Script.PassiveProcType == GDE_PassiveProcType.NormalHitDamageBlock
                        || _skillInfo.Script.PassiveProcType == GDE_PassiveProcType.StruckNormalHitBlock
                        )
                    {
                        PrintFireSkillInfluence(_skillInfo.Script);
                        break;
                    }

                    _skillTarget.FindPassiveProcTargets(_skillInfo.Script, prevTarget);
                    AttackProcessor.FireSkill_PassiveProc(owner, _skillTarget.PassiveProcTargetList, _skillInfo.Script);
                    _skillTarget.ClearPassiveProcTargetList();
                }
            }
        }
        return fired_skill;
    }
    
    /// <summary>
    /// Only a null skill fails. An empty target group logs a warning, but the fire still starts and
    /// true is returned.
    /// </summary>
    public bool StartSkillFire(SkillInfo skill)
    {
        if (null == skill)
        {
            if (Debug.isDebugBuild)
                Debug.LogError("failed StartSkillFire. skillInfo is null!");
            return false;
        }
        _skillTarget.FindTargetGroup(skill.Script);

        if (0 >= _skillTarget.TargetGroup.Count)
        {
            if (Debug.isDebugBuild)
                Debug.LogWarning("failed StartSkillFire. zero target group count!");
        }
        _hasSkill.StartSkillFire(skill);
        return true;
    }
    
    /// <summary>
    /// All three helpers are told that the skill finished so each can reset its own per-fire state.
    /// </summary>
    public void FinishedSkillFire()
    {
        _hasSkill.FinishedSkillFire();
        _specialSkill.FinishedSkillFire();
        _skillTarget.FinishedSkillFire();
    }

    public SkillInfo FindSpecialSkillInfo(ANIM_STATE anim_state)
    {
        return _hasSkill.FindSpecialSkillInfo(anim_state);
    }
    
    public void RemainSpecialSkill_Listup()
    {
        _specialSkill.RemainSpecialSkill_Listup();
    }
    
    public GDS_SpecialSkill PopRemainSpecialSkillAction()
    {
        return _specialSkill.PopRemainSpecialSkillAction();
    }
    
    /// <summary>
    /// Runs only while the owner has no special target and a first special skill exists; filling
    /// TargetGroup is a side effect of the search.
    /// </summary>
    public void FindSpecialTarget()
    {
        if (null == owner.specialSkillTarget
        && null != _specialSkill.firstSkill)
        {
            _skillTarget.FindTargetGroup(_specialSkill.firstSkill);
            owner.specialSkillTarget = _skillTarget.FindFirstTarget(_specialSkill.firstSkill);
        }
    }
    
    public void FindSpecialFirstTarget(Vector3 position)
    {
        // Chooses from the actors currently highlighted by the special skill UI, based on the
        // given position.
        owner.specialSkillTarget = Helper_Skill.FindSpecialSkillTarget(position, SpecialSkillUIController.Instance.highlightActorList);
    }
    
    public Actor FindFirstTarget(GDS_Skill skill_script)
    {
        return _skillTarget.FindFirstTarget(skill_script);
    }

    public List<Actor> FindTargetList(GDS_Skill skill_script)
    {
        return _skillTarget.FindTargetList(skill_script);
    }

    // Rush Skill block list
    public void AddRushKnockBackBlockTarget(Actor _target)
    {
        if (null == _target)
            return;
        if (owner.actorType == _target.actorType)
            return;

        if ( false == _rush_knockback_block_targets.Contains(_target) )
        {
            _rush_knockback_block_targets.Add(_target);
        }
    }

    void RemoveRushKnockBackBlockTarget(Actor _target)
    {
        if (null == _target)
            return;
        if (_rush_knockback_block_targets.Contains(_target))
        {
            _rush_knockback_block_targets.Remove(_target);
        }
    }

    public void ClearRushKnockBackBlockTarget()
    {
        _rush_knockback_block_targets.Clear();
    }

    /// <summary>
    /// A null target reads as not blocked.
    /// </summary>
    public bool ExistBlockRushKnockBack(Actor _target)
    {
        if (null != _target && _rush_knockback_block_targets.Contains(_target))
            return true;
        return false;
    }
}
