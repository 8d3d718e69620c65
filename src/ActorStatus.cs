using UnityEngine;
using System.Collections.Generic;

public sealed partial class ActorStatus : ActorHandle 
{
    /// <summary>
    /// 캐릭터 스탯. 
    /// </summary>
    public ActorBasicStat basicStat;

    /// <summary>
    /// 캐릭터 능력치
    /// - 강화, 리를젠, 스킬로 올라간 능력치 값
    /// </summary>
    private ActorAbility actorAbility;

    /// <summary>
    /// 캐릭터 현재 상태에서 죽은 횟수
    /// </summary>
    private int death_count = 0;

    // Characteristic Stat
    private float fDumpDistance = 0f;

    /// <summary>
    /// 에너지 회복 갱신 시간
    /// </summary>

    private float _energy_regen_coolTime = 1f;

    public ActorStatus(Actor owner)
        : base( owner, ActorHandleType.Status )
    {
    }

    /// <summary>
    /// 죽은 횟수 증가
    /// </summary>
    public void IncreaseDeath()
    {
        death_count++;
    }
    /// <summary>
    /// 죽은 횟수
    /// </summary>
    public int DeathCount
    {
        get { return death_count; }
    }

    /// <summary>
    /// 이벤트 스킬 발동 시 HP회복량 비율.
    /// </summary>
    float reviveHpRegenPercent
    {
        set;
        get;
    }

    /// <summary>
    /// 착륙시 낙하 거리
    /// </summary>
    public float DumpDistance
    {
        get { return fDumpDistance; }
    }

    /// <summary>
    /// 캐릭터 스탯을 만들고 능력치 핸들을 참조한다.
    /// </summary>
    public override void Awake()
    {
        basicStat = new ActorBasicStat();
        actorAbility = owner.actorAbility;
    }

    /// <summary>
    /// 존재하지 않은 캐릭터 데이터
    /// </summary>
    public override void Destory()
    {
        basicStat = null;
        actorAbility = null;
    }

    /// <summary>
    /// 캐릭터 데이터 초기화
    /// </summary>
    public override bool Init()
    {
        ChangePlayerStat(owner.actorType);

        owner.eventHandle.eventChangedActorType += this.OnChangedActorType;
        owner.eventHandle.eventChangedAbility += this.OnChangedAbility;

        _energy_regen_coolTime = 1f;

        return true;
    }

    /// <summary>
    /// 캐릭터 데이터 해제
    /// </summary>
    public override void Release()
    {
        owner.eventHandle.eventChangedActorType -= this.OnChangedActorType;
        owner.eventHandle.eventChangedAbility -= this.OnChangedAbility;
    }

    /// <summary>
    /// 캐릭터 데이터 갱신
    /// </summary>
    /// <param name="_delta_time">지연 시간</param>
    public override void Update(float _delta_time)
    {
        // While the owner may not charge energy the regen timer is frozen, not reset, so the tick
        // resumes where it stopped.
        if (owner.IsDontEnergyChargingTime())
        {
            return;
        }

        _energy_regen_coolTime -= _delta_time;
        if (_energy_regen_coolTime <= 0f)
        {
            // The timer is reset to a full second rather than carried over, so a long frame grants
            // at most one tick and the overshoot is dropped.
            _energy_regen_coolTime = 1f;
            // 에너지 회복
            IncreaseEnergy(GameCalculation.GetEnergyRegen_Tick(owner));
        }
    }

    #region __Stat Abilities__

    public Dictionary<GDE_AbilityType, float> abil
    {
        get { return actorAbility.abil; }
    }

    /// <summary>
    /// 버프로 올라간 해당능력치 값을 구한다.
    /// </summary>
    public float GetAbil(GDE_AbilityType eType)
    {
        return actorAbility.GetAbil(eType);
    }

    /// <summary>
    /// 버프로 올라간 모든능력치(불, 땅, 물) 값을 구한다.
    /// </summary>
    public float GetAllBaseAbil()
    {
        return actorAbility.GetAllBaseAbil();
    }

    public bool UpdateMaxHP()
    {
        // Max HP depends on abilities and on the enemy count, so this must be rerun whenever
        // either changes, not only at spawn.
        int max_hp = GameCalculation.GetMaxHP(basicStat, owner.actorAbility.abil, owner.actorAbility.GetAllBaseAbil(), owner.GetEnemyCount());
        if (basicStat.maxHP != max_hp)
        {
            basicStat.maxHP = max_hp;

            // Shrinking max HP clamps current HP down; growing it never raises current HP.
            if (basicStat.curHP > basicStat.maxHP)
            {
                basicStat.curHP = basicStat.maxHP;
            }

            owner.eventHandle.OnChangedHP(basicStat.curHP, basicStat.maxHP);

            return true;
        }
            
        return false;
    }

    public void InitDefaultStatus(int _default_hp)
    {
        UpdateMaxHP();

        // Zero or negative means "start at full health". Example: max 500 and default 0 give 500;
        // default 800 clamps to 500.
        if (_default_hp <= 0)
        {
            _default_hp = basicStat.maxHP;
        }

        // The lower bound is 1 so an actor never starts with zero HP and skips the death handling
        // in SetCurHP.
        int change_hp = ExtendMath.Clamp(_default_hp, 1, basicStat.maxHP);
        if (basicStat.curHP != change_hp)
        {
            basicStat.curHP = change_hp;
            owner.eventHandle.OnChangedHP(basicStat.curHP, basicStat.maxHP);
        }
        owner.actorSkill.CheckSkillState();
    }

    public void UpdateDefaultStatus()
    {
        UpdateMaxHP();

        owner.actorSkill.CheckSkillState();
    }

    public void UpdatePlayerStat_All()
    {
        //비어있음.
    }
    #endregion


    #region __Change Status Value__
    /// <summary>
    /// 체력 저하
    /// </summary>
    /// <param name="hitType">체력 증감량 타입</param>
    /// <param name="damage">체력 변화량</param>
    public void AddDamage(HitType hitType, int damage, InfluenceType influenceType=InfluenceType.None)
    {
        if(false == owner.IsPlaying)
        {
            return;
        }

        // Heal adds and every other hit type subtracts. Only the negative side is floored here;
        // SetCurHP clamps the top to max HP.
        int want_change = (hitType == HitType.Heal) ? basicStat.curHP + damage : basicStat.curHP - damage;
        
        if (want_change < 0)
        {
            want_change = 0;
        }

        PrintInfluence(hitType, damage, influenceType);
        
        SetCurHP(want_change);
    }

    /// <summary>
    /// 체력 증감, 회피, 면역 등을 캐릭터 위에 표시
    /// </summary>
    public void PrintInfluence(HitType hitType, int value = 0, InfluenceType influenceType = InfluenceType.None)
    {
        if (null != owner.acotrInfluenceContainer)
        {
            owner.acotrInfluenceContainer.AddInfluence(owner, new HitInfluence(owner.actorType, hitType, influenceType, value));
        }
    }

    public float GetDefense()
    {
        var v = GameCalculation.GetDefense(this.basicStat, this.abil, this.GetAllBaseAbil(), owner.GetEnemyCount());
        return v;
    }

    /// <summary>
    /// 체력 얻기
    /// </summary>
    public int GetCurHP()
    {
        return basicStat.curHP;
    }

    /// <summary>
    /// 최대체력 얻기
    /// </summary>
    public int GetMaxHP()
    {
        return basicStat.maxHP;
    }

    /// <summary>
    /// 현재체력 얻기
    /// </summary>
    public float GetCurHPRatio()
    {
        if (basicStat.maxHP > 0)
        {
            return (float)basicStat.curHP / (float)basicStat.maxHP;
        }
        return 0f;
    }

    /// <summary>
    /// 체력 증가
    /// </summary>
    public void IncreaseCurrentHP(int incHP)
    {
        SetCurHP( basicStat.curHP + incHP);
    }

    /// <summary>
    /// 체력 exactValue값으로 세팅.
    /// - 만약 HP가 0이면 죽으면서, Die 상태로 변경
    /// </summary>
    public void SetCurHP(int value)
    {
        //죽어있는데 체력이 증감될 수 없음.
        if (owner.curState == ActorStateType.Die || owner.curState == ActorStateType.Revive)
        {
            return;
        }

        int maxHP = basicStat.maxHP;
        int final = ExtendMath.Clamp(value, 0, maxHP);
        // Death handling runs only when HP actually changes to 0, so repeated lethal hits at 0 HP
        // do not fire it twice.
        if (basicStat.curHP != final)
        {
            basicStat.curHP = final;

            // 체력이 0보다 작으면, 죽음 처리
            if (basicStat.curHP <= 0)
            {
                // Death-proc skills fire only on the first death; DeathCount is read before
                // anything here increments it.
                if(0 == DeathCount)
                {
                    owner.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.Death);
                }

                SkillInfo revive_skill_info = this.owner.actorSkill.RevivePassiveProc;
                // The revive proc is one-time: it needs DeathCount 0 and an activated skill,
                // otherwise the actor dies normally.
                if(0 == DeathCount && (null != revive_skill_info) && revive_skill_info.IsActivated)
                {
                    revive_skill_info.UseSkill();

                    owner.actorSkill.PrintFireSkillInfluence(revive_skill_info.Script);
                    
                    // SkillParam1 is a percentage. Example: 30 gives 0.3, and Revive later
                    // restores 30% of max HP.
                    this.reviveHpRegenPercent = revive_skill_info.Script.SkillParam1 * 0.01f;
                    owner.ChangeState(ActorFSM_Revive.Instance);
                }
                else
                {
                    owner.ChangeState(ActorFSM_Die.Instance);
                }
            }

            owner.eventHandle.OnChangedHP(basicStat.curHP, maxHP);
        }

        // Check - 꼬마드래곤 체력 0 버그
        if (owner.IsZombie())
        {
            string err_msg = string.Format("[zombie] to kill 2. actorType='{0}' actorName='{1}' curHp='{2}' finalHP='{3}' actorState='{4}'"
                , owner.actorType
                , owner.name
                , basicStat.curHP
                , final
                , owner.curState
                );
            ExceptionHandler.Instance.SendLog(err_msg);
            Debug.LogError(err_msg);

            owner.ChangeState(ActorFSM_Die.Instance);
        }
    }

    /// <summary>
    /// 현재체력 0으로 강제변경
    /// </summary>
    public void SetZeroHP()
    {
        // Unlike SetCurHP this skips state checks, death procs and state changes; it only zeroes
        // HP and raises the event.
        if (basicStat.curHP > 0)
        {
            basicStat.curHP = 0;

            owner.eventHandle.OnChangedHP(basicStat.curHP, basicStat.maxHP);
        }
    }

    /// <summary>
    /// 부활 이벤트 스킬에 의해 체력 지정된 비율로 회복하여 부활한다.
    /// </summary>
    public void Revive()
    {
        int maxHP = basicStat.maxHP;
        // 부여해줄 퍼센트값 만큼 체력을 곱해준다.
        int regenHP = Mathf.RoundToInt((float)maxHP * reviveHpRegenPercent);

        // 데이터 해석에 따라서 이벤트 부활스킬 발동에 의해 체력이 0 으로 움직일 수 있는 것으로 보임.
        int final_hp = ExtendMath.Clamp(regenHP, 0, maxHP);

        //데이터( 기획)가 원하는 스킬 구현을 제대로 완성하기 위해서 , 1 값에서 부활하는 버그를 수정한다.
        if (final_hp < 1)
        {
            string err_msg = string.Format("[Revive] maxHP({0}) * regenPercent({1}) = regenHP({2}) finalHP({3})", maxHP, reviveHpRegenPercent, regenHP, final_hp);
            ExceptionHandler.Instance.SendLog(err_msg);

            final_hp = 1;
        }

        basicStat.curHP = final_hp;

        owner.eventHandle.OnChangedHP(basicStat.curHP, maxHP);
    }

    /// <summary>
    /// 에너지 회복
    /// </summary>
    /// <param name="value">에너지 회복량</param>
    public void IncreaseEnergy(float value)
    {
        // Energy is pooled per side, not per actor; every non-player type feeds the enemy pool.
        if (owner.actorType == ActorType.Player)
        {
            owner.battleStage.Player_Energy += value;
        }
        else
        {
            owner.battleStage.Enemy_Energy +=  value;
        }
    }
    #endregion

    #region __Handle_Callback__
    private void OnChangedActorType(ActorType actor_type)
    {
        ChangePlayerStat(actor_type);
    }

    /// <summary>
    /// 능력치가 변화한 경우
    /// </summary>
    private void OnChangedAbility(Actor owner , GDE_AbilityType abilType , float before , float final)
    {
        switch (abilType)
        {
            // The all-base ratios feed GameCalculation.GetMaxHP through GetAllBaseAbil, so they
            // need a max HP update like the direct max HP types.
            case GDE_AbilityType.RatioAllBaseAbilityFire:
            case GDE_AbilityType.RatioAllBaseAbilityWater:
            case GDE_AbilityType.RatioAllBaseAbilityEarth:

            case GDE_AbilityType.AddMaxHP:
            case GDE_AbilityType.RatioMaxHP:
            case GDE_AbilityType.AddMaxHPByDefense:
                {
                    UpdateMaxHP();
                }
                break;
        }
    }

    private void ChangePlayerStat(ActorType actor_type)
    {
        UpdatePlayerStat_All();
    }
    #endregion

    public float GetAttackRange()
    {
        return basicStat.attackRange;
    }

    public float GetAttackSpeed()
    {
        float haste = GetAbil(GDE_AbilityType.RatioHaste);
        // Haste is a percentage added to base. Example: speed 1.2 and 50 haste give 1.8; -100
        // haste gives 0.
        float final_attack_speed = basicStat.attackSpeed * (1 + haste / 100f);

        return final_attack_speed;
    }

    public float GetMoveSpeed()
    {
        // Moving between battlefields uses one fixed speed, so ability bonuses never affect the
        // transition.
        if(owner.curState == ActorStateType.MovingNextBattleField)
        {
            return GameDB.FixedNextBattleFieldMoveSpeed;
        }

        return GameCalculation.GetMoveSpeed(basicStat, abil);
    }

    public float GetAttackPower()
    {
        var result_attack = GameCalculation.GetAttackPower(basicStat, abil, GetAllBaseAbil(), owner.GetEnemyCount());
        return result_attack;
    }

    public float GetMagicPower()
    {
        var result_attack = GameCalculation.GetMagicPower(basicStat, abil, GetAllBaseAbil());
        return result_attack;
    }

    public float GetResist()
    {
        var result_resist = GameCalculation.GetResist(basicStat, abil, GetAllBaseAbil(), owner.GetEnemyCount());
        return result_resist;
    }
}
