using UnityEngine;

public partial class ActorSkillState
{
    public ActorSkillState()
    {

    }

    public static bool CheckActiveSkillState(Actor owner, SkillInfo activeSkill)
    {
        if (null == owner || null == activeSkill) return false;

        if (activeSkill.Script.SkillType != GDE_SkillType.Active) return false;

        // Active skills pass false to the common actor check; event skills pass true so they can
        // be checked mid-skill.
        if (false == CheckCommonActorState(owner, false)) return false;
        
        if (false == CheckCommonSkillState(owner, activeSkill)) return false;
        
        // Active skills also need the team energy pool to be full; auto and event skills do not.
        if (false == owner.IsFillTeamEnergy) return false;

        //이미 궁극기 스킬 쓰고 있으면 사용안함.
        if (owner.curState == ActorStateType.ActiveSkill || owner.curState == ActorStateType.SpecialSkill)
        {
            return false;
        }

        if(owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Charm))
        {
            return false;
        }

        if (IsWaitForBossActiveSkill(owner)) return false;

        return true;
    }

    /// <summary>
    /// 보스의 궁극기 스킬 발동 처리 중에 다른 에너미 궁극기 발동은 보스가 끝날 때 까지 대기해야함.
    /// </summary>
    private static bool IsWaitForBossActiveSkill(Actor owner)
    {
        if (null == owner) return false;
        // Only non-player actors wait. A boss that can use its active skill holds back every other
        // enemy's active skill.
        if (false == owner.isPlayerType)
        {
            if (null != owner.battleStage.bossActor)
            {
                if (owner.battleStage.bossActor.actorSkill.CanuseActiveSkill())
                {
                    if (owner.battleStage.bossActor != owner) //보스 본인인 경우는 대기하지 않음.
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public static bool CheckAutoSkillState(Actor owner, SkillInfo autoSkill)
    {
        if (null == owner || null == autoSkill) return false;

        if (autoSkill.Script.SkillType != GDE_SkillType.Auto) return false;

        if (false == CheckCommonActorState(owner, false)) return false;
        
        if (false == CheckCommonSkillState(owner, autoSkill)) return false;

        //이미 스킬 쓰고 있으면 사용안함.
        if (owner.curState == ActorStateType.ActiveSkill || owner.curState == ActorStateType.SpecialSkill || owner.curState == ActorStateType.Skill)
        {
            return false;
        }

        return true;
    }

    public static bool CheckPassiveProcState(Actor owner, SkillInfo passiveProcSkill, int damage = 0)
    {
        if (null == owner || null == passiveProcSkill) return false;

        if (passiveProcSkill.Script.SkillType != GDE_SkillType.PassiveProc) return false;

        if (false == CheckCommonActorState(owner, true/*이벤트스킬 쓰는 도중에도 조건을 체크하고 대기상태에 반응하도록 변경.*/)) return false;

        if (false == CheckCommonSkillState(owner, passiveProcSkill)) return false;

        if (passiveProcSkill.Script.PassiveProcType == GDE_PassiveProcType.UnderHP)
        {
            int maxHp = owner.actorStatus.GetMaxHP();
            int curHp = owner.actorStatus.GetCurHP();
            // Example: max 1000 at rate 30 gives 300; the proc is allowed only when current HP is
            // 300 or less.
            int probHp = (int)(maxHp * passiveProcSkill.Script.ProcRate / 100.0f); // 조건을 만족하는 체력 기준
            if (curHp > probHp)
            {
                return false;
            }
        }
        else if (passiveProcSkill.Script.PassiveProcType == GDE_PassiveProcType.UnderMaxHP)
        {
            int maxHp = owner.actorStatus.GetMaxHP();
            int probHp = (int)(maxHp * passiveProcSkill.Script.ProcRate / 100.0f); // 조건을 만족하는 체력 기준
            // This proc checks one hit. Example: max 1000 at rate 20 needs a single hit of 200 or
            // more, and zero damage never qualifies.
            if (damage <= 0 || damage < probHp)
            {
                return false;
            }
        }
        else
        {
            // Every other proc type is a chance roll; the roll must not exceed ProcRate to
            // trigger.
            int randomValue = RandomizerBattle.Rand_Percentage();
            if (randomValue > passiveProcSkill.Script.ProcRate)
            {
                return false;
            }
        }

        return true;
    }

    private static bool CheckCommonSkillState(Actor owner, SkillInfo skillInfo)
    {
        if (null != owner && owner.IsValidActor() && null != skillInfo && null != skillInfo.Script)
        {
            // 스킬 스크립트가 있어야 한다.
            if (skillInfo.Script == null) return false;

            // 최대 스탯이 채워진 상태여서 스킬 대기시간이 누적이 완료 되어야 한다.
            if (false == skillInfo.IsFillStack) return false;

            // 스킬을 장착하고 있어야 한다.
            if (false == skillInfo.IsActivated) return false;

            //타겟팅 타입이 적인데 타겟이 없으면 리턴.
            if (GDE_TargetType.Enemy == skillInfo.Script.TargetType &&
                null == owner.actionTarget
                ) return false;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 스킬을 쓸 수 있는 캐릭터 상태: 살아 있고 전투 중이며 스킬 금지 상태이상이 없어야 한다.
    /// 이벤트(패시브 발동) 스킬은 다른 스킬을 쓰는 도중에도 조건을 검사한다.
    /// </summary>
    private static bool CheckCommonActorState(Actor owner, bool _is_event_skill)
    {
        if (null == owner || false == owner.IsValidActor()) return false;

        if (false == owner.IsPlaying) return false;

        if (owner.actorAffect.HasDontSkillCondition()) return false;

        if (false == _is_event_skill)
        {
            switch (owner.curState)
            {
                case ActorStateType.Die:
                case ActorStateType.Revive:
                case ActorStateType.PreMesmrization:
                case ActorStateType.Mesmerization:
                case ActorStateType.Victory:
                case ActorStateType.MovingNextBattleField:
                case ActorStateType.Event:
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 특수 스킬: 특수 액션 목록이 있는 영웅이 스킬을 쓰고 있지 않을 때.
    /// </summary>
    public static bool CheckSpecialSkillState(Actor owner)
    {
        if (null == owner) return false;

        if (false == owner.isPlayerType) return false;

        if (null == owner.actorSkill.special_action_list || owner.actorSkill.special_action_list.Count <= 0) return false;

        if (false == CheckCommonActorState(owner, false)) return false;

        if (owner.curState == ActorStateType.ActiveSkill || owner.curState == ActorStateType.SpecialSkill || owner.curState == ActorStateType.Skill)
            return false;

        return true;
    }
}
