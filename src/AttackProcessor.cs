/*
 * Resolves attacks in battle. Public entry points fire normal attacks, skills, passive-proc skills
 * and damage-over-time ticks, and every hit ends in a judgement of one victim. Instant and
 * teleport skills judge their victims directly. Projectiles either fly through a ProjectileObject
 * or, when none loads, resolve at once. Projectile and passive-proc skills also spread to splash
 * targets found around each victim. A judgement builds an AttackResultInfo, rolls the hit type,
 * lets shields and block passives turn it into Immune or Block, computes damage and hands the
 * result to ApplyAttackResult, which changes HP and energy, plays struck motion and fires passive
 * procs; skill hits then add affects and the SkillResultType effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class AttackProcessor {
    /// <summary>
    /// Splash finder shared by every projectile skill hit through the projectile overload of
    /// ExecuteSkillAttack; its result is copied before it is looped over.
    /// </summary>
    static readonly SplashTargetFinder _SplashFinder = new SplashTargetFinder();
    /// <summary>
    /// A second finder used only by FireSkill_PassiveProc, so passive-proc splash searches never
    /// use the same instance as projectile splash searches.
    /// </summary>
    static readonly SplashTargetFinder _SplashFinder_for_passiveProc = new SplashTargetFinder();

	/// <summary>
	/// Puts a victim that can still flinch into a struck state. A paused victim always goes to
	/// PauseStruck. Otherwise only the first hit of an attack moves an Idle or Struck victim to
	/// Struck, and a Mesmerization state is left alone. ApplyAttackResult calls this only for
	/// living victims and non-dot hits.
	/// </summary>
	static void ProcessStruckMotion( Actor attacker, Actor victim, AttackType attackType, bool isFirstHit, bool isFromPassiveProc)
    {
        //데미지를 입는중인데 endurance 가 최대치라 경직이 안되는 경우
        if (Helper_Actor.IsNoStruck(victim.actorScript))
            return;
        
        //Struck은 데미지를 입고 경직되는 동작임.----------------------------------
        //Pause(스턴) 상태에서 공격 속성에 따라 Pause에 영향이 있는 속성이면 Pause 경직이 풀림.----
        if (victim.isPause)
        {
            victim.ChangeState(ActorFSM_PauseStruck.Instance);
        }
        else
        {
            //첫 타격인 경우 데미지를 입었으므로 Struck 경직이 걸림---------------
            //Struck은 강타, 스턴 기술등이 있는 경우 다단히트 일 때 경직되는 CC 종류임
            if (isFirstHit && !victim.curState.Equals(ActorStateType.Mesmerization))
            {
                // Any other current state is left unchanged, so the victim keeps doing what it was
                // doing.
                if (victim.curState == ActorStateType.Idle || victim.curState == ActorStateType.Struck)
                {
                    victim.ChangeState(ActorFSM_Struck.Instance);

                    // The normal-attack knockback is gated by a game constant; with any other
                    // value the victim flinches in place without being pushed.
                    if (GameConst.NORMAL_ATTACK_KNOCKBACK == 2)
                        NormalAttackKnockBack(attacker, victim, attackType, isFromPassiveProc);
                }
            }
        }
    }

    /// <summary>
    /// Pushes the victim a distance of 0.5 along the attacker's facing, but only for normal attacks
    /// from a valid attacker on a victim that is not in a don't-move state. The &amp;&amp; chain
    /// stops at the first false term, so the StruckMovementBlock passive is tried only when every
    /// earlier check passes, and if it fires the push is cancelled.
    /// </summary>
    static void NormalAttackKnockBack(Actor attacker, Actor victim, AttackType eAttackType, bool isFromPassiveProc)
    {
        // 일반 공격이며
        if (eAttackType ==AttackType.Normal
            && null != attacker && true == attacker.IsValidActor()
            //넉백이 가능하며
            && false == victim.IsDontMoveState()
            && false == victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock, null, isFromPassiveProc)
           ) 
        {
            //공격자가 바라보는 정면을 기준으로 Impact를 준다.
            Vector3 vDir = attacker.forwardDir;
            victim.actorMove.SetMove_Impact(vDir, 0.5f, 0.0f, 0.5f);
        }
    }

    // 데미지를 받으면 회복하는 어빌 사용 
    static void HealByStruck( GDE_DamageType damageType, Actor victim, int damage, bool isFromSpecialSkill,  float specialSkillPower) 
    {
        // The heal rate is summed from two sources: the condition for this damage type (Physic or
        // Magic) and the generic HealByStruck condition. Each counts only while its affect is
        // alive. Example: a physical hit with a physic param of 10 and a generic param of 5 gives
        // 15. Other damage types use only the generic condition.
        if (null == victim || false == victim.IsValidActor() )
            return;

        Affect affect = null;
        float healRate =0.0f;
        switch(damageType)
        {
            case GDE_DamageType.Physic:
                {
                    if(victim.actorAffect.HasConditionByConditionType(GDE_ConditionType.HealByStruckPhysic)) {
                        affect = victim.actorAffect.GetAffectByConditionType(GDE_ConditionType.HealByStruckPhysic);
                        if( null != affect && true == affect.IsAlive()) {
                            healRate += affect.affect_script.AffectConditionParam;
                        }
                    }
                }
                break;
            case GDE_DamageType.Magic:
                {
                    if(victim.actorAffect.HasConditionByConditionType(GDE_ConditionType.HealByStruckMagic)) {
                        affect = victim.actorAffect.GetAffectByConditionType(GDE_ConditionType.HealByStruckMagic);
                        if( null != affect && true == affect.IsAlive()) {
                            healRate += affect.affect_script.AffectConditionParam;
                        }
                    }
                }
                break;
        }

        if( victim.actorAffect.HasConditionByConditionType( GDE_ConditionType.HealByStruck)) {
            affect = victim.actorAffect.GetAffectByConditionType(GDE_ConditionType.HealByStruck);
            if( null != affect && true == affect.IsAlive()) {
                healRate += affect.affect_script.AffectConditionParam;
            }
        }

        // A sum of exactly zero means no heal. Otherwise the heal is derived from the damage
        // taken, the summed rate and the victim's own heal-rate stat, and it is added as a Heal
        // entry.
        if( healRate != 0.0f ) {
            // 회복 스킬은 치유를 받는 대상자의 회복라저 어빌에 영향을 받는다.
			float healWhiteningRate = GameCalculation.GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);

			int healDamage = GameCalculation.GetHealDamageByDamage(damage, healRate, healWhiteningRate);
			victim.actorStatus.AddDamage(HitType.Heal, healDamage, InfluenceType.None);

            return;
        }
		
        return;
    }

    //일반공격이 공격대상에게 맞았는가
    static bool IsNormalAttackSuccess( AttackResultInfo result, Actor victim)
    {
        // Rolls the hit type for a normal attack, then checks defenses in a fixed order. The first
        // defense that applies turns the hit into Immune or Block and returns false. A rolled hit
        // type other than Normal or Critical also returns false, without any defense check. A null
        // result or a non-normal attack type returns false.
        if( null != result
            && result.IsValidNormalAttackType()
            )
        {
            //hit type 얻어오기
			result.hitType = GameCalculation.GetHitType(result.attackerInfo, victim.actorStatus, false, false);
            //대상이 극악속성 쉴드 상태 일 경우
            if (HitType.Critical == result.hitType || HitType.Normal == result.hitType)
            {
                // The absolute shield is checked before the hit-count shield, so a hit it stops
                // does not spend a hit-count charge.
                if (victim.actorAffect.HasAbsoluteAllShield())
                {
                    // IMMUNE 이 되는 경우
                    result.hitType = HitType.Immune;
                    return false;
                }
                else if (victim.actorAffect.HasAllHitCountShield())
                {
                    // Each hit stopped by the hit-count shield spends one charge of its energy.
                    victim.actorAffect.shieldAffect._shield_energy--;

                    // IMMUNE 이 되는 경우
                    result.hitType = HitType.Immune;
                    return false;
                }

                if (victim.actorAffect.HasAbsolutePhysicalShield())
                {
                    // IMMUNE 이 되는 경우
                    result.hitType = HitType.Immune;
                    return false;

                }
                else
                {
                    // Block passives are tried one at a time, and once one fires the later ones
                    // are not tried. StruckNormalHitBlock gives Immune; StruckDamageBlock and
                    // NormalHitDamageBlock give Block.
                    if (true == victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckNormalHitBlock, null, result.isFromPassiveProc))
                    {
                        // IMMUNE 이 되는 경우
                        result.hitType = HitType.Immune;
                        return false;
                    }
                    else if (victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckDamageBlock, null, result.isFromPassiveProc))
                    {
                        result.hitType = HitType.Block;
                        return false;
                    }
                    else if (victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.NormalHitDamageBlock, null, result.isFromPassiveProc))
                    {
                        result.hitType = HitType.Block;
                        return false;
                    }
                }
                // Reached only by Normal or Critical hits that passed every shield and passive.
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Applies an instant skill to every valid victim in the list. Each victim gets the hit effect,
    /// sized by its radius and scale. Only the first valid victim plays the sound, so a hit on many
    /// targets sounds once. Each victim is then judged through ExecuteSkillAttack.
    /// </summary>
    static void FireSkill_Instant(AttackInfoSkill _attackInfo) //Instant
    {
        if (null != _attackInfo)
        {
            if (_attackInfo.IsValidInfo())
            {
                bool firstCheck = true;
                //attacker skill result 처리 함.
                int iSize = _attackInfo.victimList.Count;
                for (int iTarget = 0; iTarget < iSize; iTarget++)
                {
                    Actor _eachTarget = _attackInfo.victimList[iTarget];
                    if (_eachTarget.IsValidActor())
                    {
                        //effect event
                        _eachTarget.actorEffect.OnFireEffect(FireEffectInfo.GetInfo(_attackInfo.animEvent, _eachTarget.actorScript.ActorRadius, _eachTarget.actorScript.ModelScale));
                        if (firstCheck)
                        {
                            // The sound is taken from the attacker's bundle, not the victim's.
                            _eachTarget.actorSound.OnFireSound(FireSoundInfo.GetInfo(_attackInfo.animEvent, _attackInfo.attacker.actorScript.Bundle));                            
                            firstCheck = false;
                        }

                        // The deadVictim flag for this judgement comes from the SkillCast state.
                        // It feeds Kill-type caster affects in Execute_AffectToCaster.
                        bool deadVictim = (_eachTarget.curState == ActorStateType.SkillCast);
                        ExecuteSkillAttack(_attackInfo, _eachTarget, _attackInfo.skillScript, deadVictim);                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles one teleport-hit animation event by its type. Begin starts the teleport on the
    /// attacker's TeleportHitTarget. Move-sync types move the attacker to the first listed victim.
    /// DontMoveOnlyAttack judges the tracked target in place. ToOriginalPosition ends the sequence.
    /// Only the DontMoveOnlyAttack step plays effects and deals damage.
    /// </summary>
    static void FireSkill_TeleportHit(AttackInfoSkill _attackInfo) //Instant
    {
        if (null != _attackInfo)
        {
            if (_attackInfo.IsValidInfo())
            {
                // The tracked target is read before the branches; the move-sync branch replaces it
                // with the first listed victim.
                Actor _victim = _attackInfo.attacker.teleportHitTarget.Target; 
                //attacker skill result 처리 함.
                AnimEvent animEvent = _attackInfo.animEvent;
                if (TELEPORT_HIT_TYPE.BeginTeleportHit == animEvent.eTeleportHitType) {
                    _attackInfo.attacker.teleportHitTarget.Begin(animEvent.info.bDontMoveToOriginalPosition);
                }
                else if (TeleportHitTarget.IsMoveSync(animEvent.eTeleportHitType)) {
                    // SYNC6 대비 tmp 코드 추가
                    if (false == _attackInfo.victimList[0].IsValidActor())
                        return;

                    // 신규 구조 적용으로 실제 적절한 소유자를 파악하여 이동처리
                    _victim = _attackInfo.victimList[0];
                    // The offset from the animation event is applied relative to the victim for
                    // the chosen move type.
                    _attackInfo.attacker.teleportHitTarget.MoveToTarget(_victim, animEvent.eTeleportHitType, animEvent.info.vTeleportHitOffsetPos);
                }
                else if (TELEPORT_HIT_TYPE.DontMoveOnlyAttack == animEvent.eTeleportHitType) {

                    // The tracked target can be gone by the time this event fires, so it is
                    // checked again before the hit.
                    if (null != _victim && _victim.IsValidActor()) {
                        _victim.actorEffect.OnFireEffect(FireEffectInfo.GetInfo(animEvent, _victim.actorScript.ActorRadius, _victim.actorScript.ModelScale));
                        _victim.actorSound.OnFireSound(FireSoundInfo.GetInfo(animEvent, _attackInfo.attacker.actorScript.Bundle));

                        ExecuteSkillAttack(_attackInfo, _victim, _attackInfo.skillScript);
                    }

                }
                else if (TELEPORT_HIT_TYPE.ToOriginalPosition == animEvent.eTeleportHitType) {
                    _attackInfo.attacker.teleportHitTarget.End();
                }
            }
        }
    }

    /// <summary>
    /// Adds the skill's affect to the victim, but only for skills that don't target the caster.
    /// AffectProcType decides when. None applies only on the first hit of a multi-hit attack. Kill
    /// never applies to the victim here. HitCritical needs a critical result. Any other type
    /// applies on every successful hit. A null result, a reviving or invalid victim, or invalid
    /// attack info gets nothing.
    /// </summary>
    static void Execute_AffectToVictim(AttackResultInfo result, Actor victim, GDS_ClientDefine.GDS_Skill _skillScript)
    {
        if (result == null)
            return;

        AttackInfoBase _attackInfo = result.curAttackInfo;
        if( null != _skillScript 
            && null != _attackInfo 
            && true == _attackInfo.IsValidInfo() 
            && null != victim 
            && true == victim.IsValidActor()
            && victim.curState != ActorStateType.Revive
            )
        {
            // 본인 대상 일 경우 Except
            if (false == _skillScript.AffectSelfTarget)
            {
                // 초기 타격 기능이 아니라면 타격 수치 데미지 accum 외 효과 제외
                if (GDE_AffectProcType.None == _skillScript.AffectProcType)
                {
                    if (false == _attackInfo.isFirstHit)
                        return;
                }
                // kill 이라면 어펙트 처리 생략
                else if (GDE_AffectProcType.Kill == _skillScript.AffectProcType)
                {
                    return;
                }
                // 필드 인 상태에서 치명타가 아님 -> 애펙트 처리 생략
                else if (GDE_AffectProcType.HitCritical == _skillScript.AffectProcType && result.hitType != HitType.Critical)
                {
                    return;
                }

                // The counter-cast flag from the result is passed on with the attack info.
                victim.actorAffect.AddAffect(_attackInfo, result.isCounterCasting, _skillScript);
            }
        }
    }

    /// <summary>
    /// Adds a self-target skill's affect to the attacker's owner whether or not the victim was hit.
    /// None applies only on the first hit. Kill applies only when deadVictim is true, which
    /// ExecuteSkillAttack_Impl sets once the victim has died from this hit. Other proc types apply
    /// every time.
    /// </summary>
    static void Execute_AffectToCaster(AttackInfoBase _attackInfo, bool deadVictim, GDS_ClientDefine.GDS_Skill _skillScript)
    {
        // 데미지를 입지 못해도 반드시 집행(버프 or 디버프)
        if (null != _skillScript 
            && true == _skillScript.AffectSelfTarget 
            && null != _attackInfo 
            && true == _attackInfo.IsValidInfo() 
            && _attackInfo.attackerInfo.IsValidActor()
            )
        {
            // 초기 타격 기능이 아니라면 타격 수치 데미지 accum 외 효과 제외
            if (GDE_AffectProcType.None == _skillScript.AffectProcType)
            {
                if (false == _attackInfo.isFirstHit)
                    return;
            }
            // kill 이라면 
            else if (GDE_AffectProcType.Kill == _skillScript.AffectProcType)
            {
                if (false == deadVictim)
                    return;
            }

            _attackInfo.attackerInfo.owner.actorAffect.AddAffect(_attackInfo, false, _skillScript);
        }
    }

    // 공격 방식 및 타격에 따른 Block 처리
    static bool IsSkillSuccess(AttackResultInfo result, Actor victim, GDE_DamageType eDamageType, bool isFromPassiveProc, bool isFromDot)
    {
        // Checks a skill hit against the victim's defenses. Heal hits return true at once and skip
        // every shield. Normal or Critical hits meet the defenses in order: the absolute
        // all-damage shield, the hit-count shield (which spends one charge), the absolute shield
        // for eDamageType, then a StruckDamageBlock passive. The first one that applies sets
        // Immune or Block and returns false. Any other rolled hit type returns false and is left
        // unchanged.
        if (result != null
            && result.IsValidSkillAttackType()
            && null != victim && victim.IsValidActor()
            ) 
        {
            if( HitType.Heal == result.hitType ) {
                return true;
            }
            else if( HitType.Critical == result.hitType || HitType.Normal == result.hitType)
            {
                //대상이 극악속성 쉴드 상태 일 경우
                if(victim.actorAffect.HasAbsoluteAllShield())
                {
                    // IMMUNE 이 되는 경우
                    result.hitType = HitType.Immune;
                    return false;
                }
                else if (victim.actorAffect.HasAllHitCountShield())
                {
                    victim.actorAffect.shieldAffect._shield_energy--;

                    // IMMUNE 이 되는 경우
                    result.hitType = HitType.Immune;
                    return false;
                }
                else 
                {
                    // Damage types other than Physic and Magic skip the typed shield and go
                    // straight to the block passive.
                    if(GDE_DamageType.Physic == eDamageType)
                    {
                        // 물리 극악 속성 쉴드
                        if (victim.actorAffect.HasAbsolutePhysicalShield())
                        {
                            // IMMUNE 이 되는 경우
                            result.hitType = HitType.Immune;
                            return false;
                        }
                    }
                    else if (GDE_DamageType.Magic == eDamageType)
                    {
                        // 마법 극악 속성 쉴드
                        if (victim.actorAffect.HasAbsoluteMagicalShield())
                        {
                            // IMMUNE 이 되는 경우
                            result.hitType = HitType.Immune;
                            return false;
                        }
                    }

                    // isFromDot is passed on to the passive together with the passive-proc flag.
                    if (victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckDamageBlock, null, isFromPassiveProc, isFromDot))
                    {
                        // BLOCK 이 되는 경우
                        result.hitType = HitType.Block;
                        return false;
                    }
                }
                return true;
            }
            else
            {
                //실패한 경우는 false
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the SkillResultType side effect of a skill after a successful judgement. An
    /// AffectProcType of None limits it to the first hit, as it does for affects. Result types not
    /// listed in the switch, such as Heal, do nothing here. The attacker and victim must both be
    /// valid.
    /// </summary>
    static void Execute_SkillResult(AttackResultInfo _result)
    {
        if (null != _result)
        {
            if (_result.IsValidAttacker() && _result.IsValidVictim())
            {
                if (null != _result.skillScript)
                {
                    // 초기 타격 기능이 아니라면 타격 수치 데미지 accum 외 효과 제외
                    if (GDE_AffectProcType.None == _result.skillScript.AffectProcType)
                    {
                        if (false == _result.isFirstHit)
                            return;
                    }

                    switch (_result.skillScript.SkillResultType)
                    {
                        case GDE_SkillResultType.Pull:
                            Execute_SkillResult_Pull(_result);
                            break;
                        case GDE_SkillResultType.KnockBack:
                            Execute_SkillResult_KnockBack(_result);
                            break;
                        case GDE_SkillResultType.Attract:
                            Execute_SkillResult_Attract(_result);
                            break;
                        case GDE_SkillResultType.Dispell:
                            Execute_SkillResult_Dispell(_result);
                            break;
                        case GDE_SkillResultType.DispellNHeal:
                            Execute_SkillResult_DispellNHeal(_result);
                            break;
                        case GDE_SkillResultType.LifeSteal:
                            Execute_SkillResult_LifeSteal(_result);
                            break;
                        case GDE_SkillResultType.LifeStealHealOther:
                            Execute_SkillResult_LifeStealHealOther(_result);
                            break;
                        case GDE_SkillResultType.HealByMaxHP:
                            Execute_SkillResult_HealByMaxHP(_result);
                            break;
                        case GDE_SkillResultType.HealByMyMaxHP:
                            Execute_SkillResult_HealByMyMaxHP(_result);
                            break;
                        case GDE_SkillResultType.LifeStealByMaxHP:
                            Execute_SkillResult_LifeStealByMaxHP(_result);
                            break;
                        case GDE_SkillResultType.EnergyRegen:
                            Execute_SkillResult_EnergeRegen(_result);
                            break;
                        case GDE_SkillResultType.AddSkillCooltime:
                            Execute_SkillResult_AddSkillCooltime(_result);
                            break;
                        case GDE_SkillResultType.GoodConditionSteal:
                            EXecute_SkillResult_GoodConditionSteal(_result);
                            break;
                        case GDE_SkillResultType.EnergyStealByDamage:
                            Excute_SkillResult_EnergyStealByDamage(_result);
                            break;
                        case GDE_SkillResultType.GoodConditionBomb:
                            Excute_SkillResult_GoodConditionBomb(_result);
                            break;
                        case GDE_SkillResultType.AddActiveSkillCooltime:
                            Execute_SkillResult_AddActiveSkillColltime(_result);
                            break;
                    }
                }
            }
        }
    }

	/// <summary>
	/// Pulls the victim along the reverse of the attacker's facing. Resisted or immune CC,
	/// force-move immunity (shown as ImmuneForceMove), a reviving victim or a StruckMovementBlock
	/// passive cancel the pull.
	/// </summary>
	private static void Execute_SkillResult_Pull(AttackResultInfo _result) 
	{
        if (_result.ResistType == ResistType.ResistBadCondition ||
            _result.ResistType == ResistType.ResistCC ||
            _result.ResistType == ResistType.ImmuneCC
            )
            return;

		// 강제로 끌어 당기는 경우 강제 이동 무시 그러나 KnockBack 제외
		if(Helper_Skill.IsCC_ForceMove(_result.skillScript) && Helper_Actor.HasImmuneForceMove(_result.victim.actorScript)) {
			_result.victim.actorStatus.PrintInfluence(HitType.ImmuneForceMove, 0, InfluenceType.None);
			return;
		}

        if (_result.victim.curState == ActorStateType.Revive)
            return;

		if (_result.victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock, null, _result.isFromPassiveProc))
		{
			return;
		}

		Actor _attacker = _result.attackerInfo.owner;
		Vector3 _vDir = -_attacker.forwardDir;

		float fDist = 0.0f;

		fDist = _result.skillScript.SkillParam1;

		// The move is the distance from the actor FindFirstTarget returns for the attacker's
		// actorType and SkillParam1 to the victim, minus SkillParam1. Example: that actor 6 units
		// from the victim with SkillParam1 = 2 gives a move of 4. If no actor is found, there is
		// no pull.
		Actor _firstTarget = _attacker.battleStage.FindFirstTarget(_attacker.actorType, fDist);
		if( null != _firstTarget)
		{
			float fMoveDistance = _firstTarget.GetDistance(_result.victim) - fDist;

			_result.victim.actorMove.SetMove_Impact(_vDir, fMoveDistance, 0.0f, 0.5f);
		}

		return;
	}

	/// <summary>
	/// Pushes the victim along the attacker's facing by SkillParam1, after the same resist,
	/// force-move immunity and StruckMovementBlock checks as Pull; unlike Pull it has no
	/// reviving-victim check.
	/// </summary>
	private static void Execute_SkillResult_KnockBack(AttackResultInfo _result)
	{
        if (_result.ResistType == ResistType.ResistBadCondition ||
            _result.ResistType == ResistType.ResistCC ||
            _result.ResistType == ResistType.ImmuneCC
            )
            return;

		// 강제로 넉백 시키는 경우 강제 이동도 무시할 수 있는지 판단 그러나 Pull은 제외
		if(Helper_Skill.IsCC_ForceMove(_result.skillScript) && Helper_Actor.HasImmuneForceMove(_result.victim.actorScript)) {
			_result.victim.actorStatus.PrintInfluence(HitType.ImmuneForceMove, 0, InfluenceType.None);
			return;
		}

		if (_result.victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock, null, _result.isFromPassiveProc))
			return;

		Actor _attacker = _result.attackerInfo.owner;

		Vector3 _vDir = _attacker.forwardDir;

		_result.victim.actorMove.SetMove_Impact(_vDir, _result.skillScript.SkillParam1, 0.0f, 0.5f);
		return;
	}

	/// <summary>
	/// Moves the victim toward the center of its own team, searched within SkillParam1. It runs the
	/// same resist, force-move immunity and StruckMovementBlock checks as Pull.
	/// </summary>
	private static void Execute_SkillResult_Attract(AttackResultInfo _result)
    {
        if (_result.ResistType == ResistType.ResistBadCondition ||
            _result.ResistType == ResistType.ResistCC ||
            _result.ResistType == ResistType.ImmuneCC
            )
            return;

		// 강제로 끌어 당기는 경우 강제 이동 무시 그러나 KnockBack 제외
		if(Helper_Skill.IsCC_ForceMove(_result.skillScript) && Helper_Actor.HasImmuneForceMove(_result.victim.actorScript)) {
			_result.victim.actorStatus.PrintInfluence(HitType.ImmuneForceMove, 0, InfluenceType.None);
			return;
		}

		if (_result.victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock, null, _result.isFromPassiveProc))
		{
			return;
		}

		Actor _victim = _result.victim;

		float fDist = _result.skillScript.SkillParam1;

		BattleStage bs = _victim.battleStage;
        // A zero vector is read as no center found, and then the victim does not move.
        Vector3 vTeamCenterPosition = bs.FindTeamCenterPos(_victim.actorType, fDist);
		
		//없을 수도 있다.
		if(!vTeamCenterPosition.Equals(Vector3.zero))
		{
			Vector3 vDir = Vector3.zero;
			float fMoveDistance = 0.0f;

			// The direction comes from GetMoveImpactValue; the impact distance passed is
			// SkillParam1.
			Helper_Actor.GetMoveImpactValue(_victim, vTeamCenterPosition, out vDir, out fMoveDistance);

			_victim.actorMove.SetMove_Impact(vDir, fDist, 0.0f, 0.5f);
			return;
		}
	}

	/// <summary>
	/// Unless the victim resists the dispel, an enemy-target skill erases buffs and any other
	/// target type erases debuffs. The count passed is SkillParam1 rounded by Mathf.RoundToInt,
	/// which rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
	/// </summary>
	private static void Execute_SkillResult_Dispell(AttackResultInfo _result) 
	{
        if (IsResistDispell(_result.victim))
            return;

        bool isBuffCancel = (_result.skillScript.TargetType == GDE_TargetType.Enemy) ? true : false;
        int overlapMaxRoundIncludeCount = Mathf.RoundToInt(_result.skillScript.SkillParam1);
		if (isBuffCancel) 
        	_result.victim.actorAffect.EraseBuff(overlapMaxRoundIncludeCount);
		else
			_result.victim.actorAffect.EraseDebuff(overlapMaxRoundIncludeCount);

		return;
	}

    /// <summary>
    /// Gives the attacker's owner SkillParam1 energy, if it is still valid.
    /// </summary>
    private static void Execute_SkillResult_EnergeRegen(AttackResultInfo _result)
    {
        Actor _attacker = _result.attackerInfo.owner;
        if (_attacker.IsValidActor())
        {
            _attacker.actorStatus.IncreaseEnergy(_result.skillScript.SkillParam1);
        }
    }

    /// <summary>
    /// Adds SkillParam1, rounded to an int, to the victim's current skill cooltime; 3.5 rounds to 4
    /// and 2.5 to 2.
    /// </summary>
    private static void Execute_SkillResult_AddSkillCooltime(AttackResultInfo _result)
    {
        Actor _victim = _result.victim;
        if (_victim.IsValidActor())
        {
            int cooltime = Mathf.RoundToInt(_result.skillScript.SkillParam1);
            _victim.actorSkill.IncreaseCurCooltime(cooltime);
        }
    }

    /// <summary>
    /// Works like AddSkillCooltime but raises the victim's active-skill cooltime instead.
    /// </summary>
    private static void Execute_SkillResult_AddActiveSkillColltime(AttackResultInfo _result)
    {
        Actor _victim = _result.victim;

        if(_victim.IsValidActor()) {
            int fCooltime = Mathf.RoundToInt(_result.skillScript.SkillParam1);

            _victim.actorSkill.IncreaseActiveSkillCurColltime(fCooltime);
        }
    }

    /// <summary>
    /// Moves buffs from the victim to the attacker unless the victim resists. The erase count is
    /// ceil(SkillParam1), so 1.2 becomes 2. If anything was erased, each entry of the victim's
    /// DispellAffectList has its attack info moved to the attacker with StealNReset and is added as
    /// an affect on the attacker.
    /// </summary>
    private static void EXecute_SkillResult_GoodConditionSteal(AttackResultInfo _result)
    {
        if (IsResistDispell(_result.victim))
            return;

        GDS_ClientDefine.GDS_Skill _skill = _result.skillScript;
        Actor _attacker = _result.attackerInfo.owner;
        int rountCount =  Mathf.CeilToInt(_skill.SkillParam1);
        int _count = _result.victim.actorAffect.EraseBuff(rountCount);
        List<StealAffectInfo> _dispellAffectList = _result.victim.actorAffect.DispellAffectList;
        if (_count > 0 && _dispellAffectList.Count > 0)
        {
            for (int i = _dispellAffectList.Count, j = 0; j < i; j++)
            {
                _dispellAffectList[j].AttackInfo.StealNReset(_attacker);
                _attacker.actorAffect.AddAffect(_dispellAffectList[j].AttackInfo, false, _dispellAffectList[j].Skill_script);
            }
        }
    }

    //데미지에 비례해서 에너지를 획득 하는 구조
    private static void Excute_SkillResult_EnergyStealByDamage(AttackResultInfo _result)
    {
        // SkillParam1 is a percent of the final damage: 200 damage with SkillParam1 = 15 gives the
        // attacker 30 energy.
        float fAdjustValue = _result.skillScript.SkillParam1 * 0.01f;
        float getEnergy = _result.finalDamage * fAdjustValue;

        Actor _attacker = _result.attackerInfo.owner;

        if (_attacker.IsValidActor())
        {
            _attacker.actorStatus.IncreaseEnergy(getEnergy);
        }
    }
    
    /// <summary>
    /// Rolls the victim's RatioResistDispell ability against RandomizerBattle.Rand_Percentage. A
    /// rate of 0 never resists and skips the roll. A null victim never resists.
    /// </summary>
    private static bool IsResistDispell(Actor victim)
    {
        if( null != victim) 
        {
            // 해제 저항력
            float resistDispellRate = victim.actorAbility.GetAbil(GDE_AbilityType.RatioResistDispell);
            if (0 != resistDispellRate) {
                // The victim resists when its rate is at least the rolled value, so a higher rate
                // resists more often.
                return resistDispellRate >= RandomizerBattle.Rand_Percentage();
            }
        }
        return false;
    }


    #region fire : normal attack

    /// <summary>
    /// 평타 HIT 이벤트: 공격자의 현재 타겟에게 이펙트, 사운드를 내고 평타 판정을 한다.
    /// </summary>
    public static void FireNormal_Instance(Actor attacker, int totalCountOfEvents, bool isFirstHit, AnimEvent animEvent)
    {
        // Both the attacker and its actionTarget must be valid, and AttackInfoNormal.Init must
        // succeed, before any effect plays. The hit is then judged at once as a non-projectile.
        if (null == attacker || false == attacker.IsValidActor())
            return;

        Actor victim = attacker.actionTarget;
        if (null == victim || false == victim.IsValidActor())
            return;

        AttackInfoNormal attackInfo = new AttackInfoNormal();
        if (false == attackInfo.Init(attacker, totalCountOfEvents, isFirstHit, animEvent))
            return;

        victim.actorEffect.OnFireEffect(FireEffectInfo.GetInfo(animEvent, victim.actorScript.ActorRadius, victim.actorScript.ModelScale));
        // The hit sound is taken from the attacker's bundle.
        victim.actorSound.OnFireSound(FireSoundInfo.GetInfo(animEvent, attacker.actorScript.Bundle));

        ExecuteNormalAttack(attackInfo, victim, false);
    }

    /// <summary>
    /// 평타 PROJECTILE 이벤트: 현재 타겟에게 투사체를 쏜다. 판정은 투사체가 맞을 때 한다.
    /// </summary>
    public static void FireNormal_Projectile(Actor attacker, int totalCountOfEvents, bool isFirstHit, AnimEvent animEvent)
    {
        if (null == attacker || false == attacker.IsValidActor())
            return;

        Actor victim = attacker.actionTarget;
        if (null == victim || false == victim.IsValidActor())
            return;

        AttackInfoNormal attackInfo = new AttackInfoNormal();
        if (false == attackInfo.Init(attacker, totalCountOfEvents, isFirstHit, animEvent))
            return;

        // The normal-attack info is built first and fed to SetInfo_Normal. The projectile carries
        // AttackType.Normal and no skill script, so on impact or fallback ExecuteNormalAttack
        // judges it.
        FireProjectileInfo fireInfo = FireProjectileInfo.GetInfo(animEvent);
        FireProjectileInfo.SetInfo_Normal(attackInfo, victim, ref fireInfo);

        AttackInfoProjectile projectileInfo = new AttackInfoProjectile();
        // The seventh argument is true only when the animation has exactly one hit event.
        if (false == projectileInfo.Init(attacker, victim, null, AttackType.Normal,
            totalCountOfEvents, isFirstHit, (1 == totalCountOfEvents), false,
            false, 1.0f, animEvent, null, 1.0f))
            return;

        ShootProjectile(fireInfo, projectileInfo, animEvent);
    }

    #endregion

    #region fire : skill

    /// <summary>
    /// 스킬 이벤트: 사용 방식(투사체, 순간이동 타격, 그 외 즉시)에 따라 타겟들에게 스킬을 쓴다.
    /// </summary>
    public static void FireSkill(Actor attacker, List<Actor> targets, GDS_ClientDefine.GDS_Skill skillScript,
        int totalCountOfEvents, bool isFirstHit, bool isFromSpecialSkill, float specialSkillPower, AnimEvent animEvent)
    {
        // Does nothing if the attacker is invalid, the script is null or AttackInfoSkill.Init
        // rejects the input.
        if (null == attacker || false == attacker.IsValidActor() || null == skillScript)
            return;

        AttackInfoSkill attackInfo = new AttackInfoSkill();
        if (false == attackInfo.Init(attacker, targets, skillScript, totalCountOfEvents, isFirstHit,
            false, isFromSpecialSkill, specialSkillPower, animEvent))
            return;

        // Any fire type other than Projectile or TeleportHit is treated as instant.
        switch (skillScript.SkillFireType)
        {
            case GDE_SkillFireType.Projectile:
                FireSkill_Projectile(attackInfo);
                break;
            case GDE_SkillFireType.TeleportHit:
                FireSkill_TeleportHit(attackInfo);
                break;
            default:
                FireSkill_Instant(attackInfo);
                break;
        }
    }

    /// <summary>
    /// 패시브 발동 스킬: 애니메이션 없이 찾은 대상 모두에게 바로 적용한다.
    /// </summary>
    public static void FireSkill_PassiveProc(Actor attacker, List<Actor> targets, GDS_ClientDefine.GDS_Skill skillScript)
    {
        if (null == attacker || false == attacker.IsValidActor() || null == skillScript)
            return;

        AttackInfoSkill attackInfo = new AttackInfoSkill();
        // Init gets a single event marked as the first hit, the passive-proc flag, no special
        // skill, power 1 and no animation event, so None-type affects and skill results still
        // apply.
        if (false == attackInfo.Init(attacker, targets, skillScript, 1, true, true, false, 1.0f, null))
            return;

        // The skill's fire influence is shown once, before any victim is judged.
        attacker.actorSkill.PrintFireSkillInfluence(skillScript);

        // The victims are copied, so changes to attackInfo.victimList while hits are applied do
        // not disturb this loop.
        List<Actor> victims = new List<Actor>(attackInfo.victimList);
        for (int i = 0; i < victims.Count; ++i)
        {
            Actor victim = victims[i];
            if (null == victim || false == victim.IsValidActor())
                continue;

            // Each actor in a victim's splash set is judged with no counter casting and deadVictim
            // false. Looping over a copy keeps this loop independent of whatever the finder
            // returns to a nested search.
            List<Actor> splash = new List<Actor>(_SplashFinder_for_passiveProc.FindSplashTargets_WithVictim(victim, skillScript));
            for (int j = 0; j < splash.Count; ++j)
            {
                ExecuteSkillAttack_Impl(attackInfo, splash[j], skillScript, false, false, attackInfo.skillPower);
            }
        }
    }

    /// <summary>
    /// 투사체 스킬: 징검다리형은 한 발이 대상들을 차례로 맞히고, 그 외에는 대상마다 한 발씩 쏜다.
    /// </summary>
    static void FireSkill_Projectile(AttackInfoSkill _attackInfo)
    {
        // Invalid attack info or a missing animation event stops the skill before anything is
        // fired.
        if (null == _attackInfo || false == _attackInfo.IsValidInfo())
            return;

        AnimEvent animEvent = _attackInfo.animEvent;
        if (null == animEvent)
            return;

        Actor attacker = _attackInfo.attacker;
        // A stepping projectile is fired once at the first victim and carries the whole victim
        // list. If that first victim is invalid, nothing is fired.
        if (Helper_Projectile.IsSteppingFlyType(animEvent.info.sProjectileName))
        {
            Actor first = _attackInfo.victimList[0];
            if (null == first || false == first.IsValidActor())
                return;

            FireProjectileInfo fireInfo = FireProjectileInfo.GetInfo(animEvent);
            FireProjectileInfo.SetInfo_Skill_Stepping(_attackInfo, ref fireInfo);

            AttackInfoProjectile projectileInfo = new AttackInfoProjectile();
            if (projectileInfo.Init(attacker, first, _attackInfo.victimList, _attackInfo.actorAttackType,
                _attackInfo.totalHitCount, _attackInfo.isFirstHit, _attackInfo.isSingleTargetDamage, _attackInfo.isFromPassiveProc,
                _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower, animEvent, _attackInfo.skillScript, _attackInfo.skillPower))
            {
                ShootProjectile(fireInfo, projectileInfo, animEvent);
            }
            return;
        }

        // Otherwise each valid victim gets its own projectile with no victim list attached.
        for (int i = 0, max = _attackInfo.victimList.Count; i < max; ++i)
        {
            Actor victim = _attackInfo.victimList[i];
            if (null == victim || false == victim.IsValidActor())
                continue;

            FireProjectileInfo fireInfo = FireProjectileInfo.GetInfo(animEvent);
            FireProjectileInfo.SetInfo_Skill_Default(_attackInfo, victim, ref fireInfo);

            AttackInfoProjectile projectileInfo = new AttackInfoProjectile();
            if (projectileInfo.Init(attacker, victim, null, _attackInfo.actorAttackType,
                _attackInfo.totalHitCount, _attackInfo.isFirstHit, _attackInfo.isSingleTargetDamage, _attackInfo.isFromPassiveProc,
                _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower, animEvent, _attackInfo.skillScript, _attackInfo.skillPower))
            {
                ShootProjectile(fireInfo, projectileInfo, animEvent);
            }
        }
    }

    /// <summary>
    /// 투사체를 만들어 쏜다. 투사체 정보나 모델이 없으면(에셋이 없는 환경) 그 자리에서 맞은 것으로 처리한다.
    /// </summary>
    static void ShootProjectile(FireProjectileInfo fireInfo, AttackInfoProjectile projectileInfo, AnimEvent animEvent)
    {
        // The projectile object is loaded only when its data loads, and a failure at either step
        // leaves projectile null.
        ProjectileData projectileData = null;
        ProjectileObject projectile = null;

        if (PROJECTILE_LOAD_RESULT.Success == ProjectileIntegratedDataLoader.Load(fireInfo.sProjectileName, out projectileData))
        {
            GameObject projectileObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + fireInfo.sProjectileName);
            projectile = (null != projectileObject) ? projectileObject.GetComponent<ProjectileObject>() : null;
        }

        // Fire hands the judgement to the projectile, and this method does nothing more.
        if (null != projectile)
        {
            projectile.Fire(fireInfo, projectileInfo, projectileData);
            return;
        }

        // In the fallback the hit is judged at once on the aimed victim: normal attacks go through
        // ExecuteNormalAttack and skills through the splash overload of ExecuteSkillAttack.
        Actor victim = projectileInfo.victim;
        if (null == victim || false == victim.IsValidActor())
            return;

        if (AttackType.Normal == projectileInfo.actorAttackType)
        {
            ExecuteNormalAttack(projectileInfo, victim, true);
        }
        else
        {
            ExecuteSkillAttack(projectileInfo, victim, projectileInfo.skillScript, false, true);
        }
    }

    #endregion

    #region execute

    /// <summary>
    /// 평타 판정: 명중/치명 굴림, 보호막과 막기 패시브, 데미지, 흡혈, 반사, 에너지, 경직, 패시브 발동.
    /// </summary>
    public static void ExecuteNormalAttack(AttackInfoBase _attackInfo, Actor victim, bool isProjectile)
    {
        if (null == _attackInfo || false == _attackInfo.IsValidInfo())
            return;
        if (null == victim || false == victim.IsValidActor())
            return;

        Actor attacker = _attackInfo.attacker;

        AttackResultInfo result = new AttackResultInfo();
        // A normal attack passes no skill script and no counter cast to the result.
        result.Init(_attackInfo, victim, false, null);

        // A failed check leaves the rolled hit type, or the one a defense set, for PrintFailedHit
        // to show.
        if (IsNormalAttackSuccess(result, victim))
        {
            GameCalculation.FindNormalAttackDamage(result, victim);
            // A normal attack always counts as physical damage.
            ApplyAttackResult(result, victim, GDE_DamageType.Physic, AttackType.Normal, false);

            // An absorbed hit fires no on-hit passives. A critical hit fires both NormalHit and
            // NormalHitCritical.
            if (HitType.Absorb != result.hitType && null != attacker && attacker.IsValidActor())
            {
                attacker.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.NormalHit, victim, result.isFromPassiveProc, false, result.finalDamage, true);
                if (HitType.Critical == result.hitType)
                {
                    attacker.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.NormalHitCritical, victim, result.isFromPassiveProc, false, result.finalDamage, true);
                }
            }
        }
        else
        {
            PrintFailedHit(result, victim, attacker);
        }
    }

    /// <summary>
    /// 즉시/순간이동 타격 스킬 판정.
    /// </summary>
    static void ExecuteSkillAttack(AttackInfoSkill _attackInfo, Actor victim, GDS_ClientDefine.GDS_Skill _skillScript, bool deadVictim = false)
    {
        // Used by instant and teleport-hit skills. It judges only the given victim and passes the
        // skill's counter-cast flag.
        if (null == _attackInfo)
            return;

        ExecuteSkillAttack_Impl(_attackInfo, victim, _skillScript, _attackInfo.isCounterSkill, deadVictim, _attackInfo.skillPower);
    }

    /// <summary>
    /// 투사체 스킬 판정: 맞은 대상과 그 주변(원형 범위)의 같은 편에게 스킬을 적용한다.
    /// </summary>
    public static void ExecuteSkillAttack(AttackInfoProjectile _attackInfo, Actor victim, GDS_ClientDefine.GDS_Skill _skillScript, bool deadVictim, bool isProjectile)
    {
        // Each actor the splash finder returns for the victim is judged separately. Counter
        // casting is always false for projectile hits.
        if (null == _attackInfo || null == _skillScript)
            return;
        if (null == victim || false == victim.IsValidActor())
            return;

        List<Actor> splash = new List<Actor>(_SplashFinder.FindSplashTargets_WithVictim(victim, _skillScript));
        for (int i = 0; i < splash.Count; ++i)
        {
            ExecuteSkillAttack_Impl(_attackInfo, splash[i], _skillScript, false, deadVictim, _attackInfo.skillPower);
        }
    }

    /// <summary>
    /// 스킬 한 대상 판정. 데미지(또는 회복) 스킬은 명중 굴림과 보호막 검사를 거쳐 데미지를 주고,
    /// 성공하면 상태이상과 부가 효과를 건다. 데미지가 없는 스킬은 적 대상일 때만 회피할 수 있다.
    /// 시전자 본인에게 거는 상태이상은 맞히지 못해도 건다.
    /// </summary>
    static void ExecuteSkillAttack_Impl(AttackInfoBase _attackInfo, Actor victim, GDS_ClientDefine.GDS_Skill _skillScript,
        bool isCounterCasting, bool deadVictim, float skillPower)
    {
        // Null or invalid attack info, or a null script, returns before anything happens,
        // including the caster affect.
        if (null == _attackInfo || false == _attackInfo.IsValidInfo() || null == _skillScript)
            return;

        // An invalid or reviving victim skips the judgement but still reaches
        // Execute_AffectToCaster below.
        if (null != victim && victim.IsValidActor() && victim.curState != ActorStateType.Revive)
        {
            Actor attacker = _attackInfo.attacker;

            AttackResultInfo result = new AttackResultInfo();
            result.Init(_attackInfo, victim, isCounterCasting, _skillScript);

            bool mustHit = (GDE_SkillHitType.MustHit == _skillScript.SkillHitType);
            bool mustCritical = (GDE_SkillHitType.MustCritical == _skillScript.SkillHitType);
            bool isFriendSkill = (GDE_TargetType.Friend == _skillScript.TargetType || GDE_TargetType.None == _skillScript.TargetType);
            // Friend and None target skills are forced to hit, except skills whose result type is
            // Heal, which keep their roll.
            if (isFriendSkill && GDE_SkillResultType.Heal != _skillScript.SkillResultType)
            {
                // 우군에게 거는 스킬은 회피하지 않는다.
                mustHit = true;
            }
            result.hitType = GameCalculation.GetSkillHitType(result.attackerInfo, victim.actorStatus,
                _skillScript.SkillResultType, _attackInfo.isActiveSkill, mustHit, mustCritical);

            // A Heal hit type counts as a damage skill here, so ApplyAttackResult computes and
            // applies the heal amount.
            bool isDamageSkill = _skillScript.IsDamageSkill || HitType.Heal == result.hitType;
            if (isDamageSkill)
            {
                if (IsSkillSuccess(result, victim, _skillScript.DamageType, result.isFromPassiveProc, false))
                {
                    GameCalculation.FindSkillAttackDamage(result, victim, _skillScript.DamageType, skillPower);
                    ApplyAttackResult(result, victim, _skillScript.DamageType, _attackInfo.actorAttackType, false);

                    Execute_AffectToVictim(result, victim, _skillScript);
                    Execute_SkillResult(result);

                    // Heals fire no hit passives. A critical hit fires both SkillHit and
                    // HitCritical.
                    if (HitType.Heal != result.hitType && null != attacker && attacker.IsValidActor())
                    {
                        attacker.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.SkillHit, victim, result.isFromPassiveProc, false, result.finalDamage, true);
                        if (HitType.Critical == result.hitType)
                        {
                            attacker.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.HitCritical, victim, result.isFromPassiveProc, false, result.finalDamage, true);
                        }
                    }
                }
                else
                {
                    PrintFailedHit(result, victim, attacker);
                }
            }
            else
            {
                // Non-damage skills skip shields and block passives. Only a Normal or Critical
                // roll applies their affect and result.
                if (HitType.Normal == result.hitType || HitType.Critical == result.hitType)
                {
                    Execute_AffectToVictim(result, victim, _skillScript);
                    Execute_SkillResult(result);
                }
                else
                {
                    PrintFailedHit(result, victim, attacker);
                }
            }

            // deadVictim becomes true once the victim has died, so a Kill-type caster affect fires
            // on the killing hit.
            deadVictim = deadVictim || victim.isDie;
        }

        Execute_AffectToCaster(_attackInfo, deadVictim, _skillScript);
    }

    /// <summary>
    /// 지속 데미지(도트) 또는 지속 회복(HOT) 한 번. 출혈/맹독은 체력 비례, 나머지는 어펙트의 스킬 파워로 계산한다.
    /// </summary>
    public static void ExecuteDOTAttack(AttackInfoAffect _attackInfo, Actor victim, bool isHOT, bool isFromPassiveProc)
    {
        if (null == _attackInfo || false == _attackInfo.IsValidInfo())
            return;
        if (null == victim || false == victim.IsValidActor())
            return;

        GDS_ClientDefine.GDS_SkillAffect affectScript = _attackInfo.affectScript;

        AttackResultInfo result = new AttackResultInfo();
        result.Init(_attackInfo, victim, false, _attackInfo.skillScript);

        // HOT ticks always land: no hit roll, shield or block passive applies, and the heal is at
        // least 1.
        if (isHOT)
        {
            ActorLastStat atkInfo = _attackInfo.attackerInfo;
            // The base power follows the affect's damage type: attack power for Physic, magic
            // power for any other type.
            float power = (GDE_DamageType.Physic == affectScript.DamageType)
                ? GameCalculation.GetAttackPower(atkInfo.BasicStat, atkInfo.abil, atkInfo.GetAllBaseAbil(), atkInfo.enemyCount)
                : GameCalculation.GetMagicPower(atkInfo.BasicStat, atkInfo.abil, atkInfo.GetAllBaseAbil());
            float healRate = GameCalculation.GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
            int heal;
            switch (affectScript.AffectConditionType)
            {
                case GDE_ConditionType.HealByMaxHP:
                    heal = GameCalculation.GetHealDamageByMaxHP(victim.actorStatus.GetMaxHP(), affectScript.AffectConditionParam, healRate, _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower);
                    break;
                case GDE_ConditionType.HealByMyMaxHP:
                    heal = GameCalculation.GetHealDamageByMaxHP(_attackInfo.attackerMaxHP, affectScript.AffectConditionParam, healRate, _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower);
                    break;
                case GDE_ConditionType.HealByDefense:
                    heal = GameCalculation.GetHealDamageByDefense(
                        GameCalculation.GetDefense(atkInfo.BasicStat, atkInfo.abil, atkInfo.GetAllBaseAbil(), atkInfo.enemyCount),
                        affectScript.AffectConditionParam, healRate, _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower);
                    break;
                default:
                    // Example: power 100, SkillPower 0.5 and a heal rate of 20 give round(100 ×
                    // 0.5 × 1.2) = 60.
                    heal = Mathf.RoundToInt(power * affectScript.SkillPower * ((100f + healRate) / 100f));
                    break;
            }
            victim.actorStatus.AddDamage(HitType.Heal, (heal < 1) ? 1 : heal, InfluenceType.None);
            return;
        }

        // Dot ticks never miss or crit. They start as Normal, and only shields or a block passive
        // can stop them.
        result.hitType = HitType.Normal;
        if (false == IsSkillSuccess(result, victim, affectScript.DamageType, true, true))
        {
            // A stopped tick shows Immune or Block with zero damage and skips ApplyAttackResult,
            // so no passives fire.
            victim.actorStatus.PrintInfluence(result.hitType, 0, InfluenceType.None);
            return;
        }

        // Copious bleed and deadly poison use their own formulas with AffectConditionParam. Other
        // dots scale with the affect's SkillPower.
        switch (affectScript.AffectConditionType)
        {
            case GDE_ConditionType.Dot_CopiousBleed:
                GameCalculation.FindDamage_Dot_CopiousBleed(result, victim, affectScript.DamageType, affectScript.AffectConditionParam);
                break;
            case GDE_ConditionType.Dot_DeadlyPoison:
                GameCalculation.FindDamage_Dot_DeadlyPoison(result, victim, affectScript.DamageType, affectScript.AffectConditionParam);
                break;
            default:
                GameCalculation.FindSkillAttackDamage(result, victim, affectScript.DamageType, affectScript.SkillPower);
                break;
        }
        // A Normal tick whose damage came to zero or less is shown as Absorb, and
        // ApplyAttackResult prints it and stops.
        if (result.finalDamage <= 0 && HitType.Normal == result.hitType)
        {
            result.hitType = HitType.Absorb;
        }

        ApplyAttackResult(result, victim, affectScript.DamageType, _attackInfo.actorAttackType, true);
    }

    /// <summary>
    /// 판정이 난 결과를 대상에게 반영한다: 보호막, 전투 점수, 체력, 피격 에너지, 피격 회복, 흡혈, 반사,
    /// 죽으면 처치 에너지(아군의 처치는 에너지볼)와 처치 패시브, 살아 있으면 경직과 피격 패시브.
    /// </summary>
    static void ApplyAttackResult(AttackResultInfo result, Actor victim, GDE_DamageType damageType, AttackType attackType, bool isFromDot)
    {
        ActorLastStat attackerInfo = result.attackerInfo;
        Actor attacker = (null != attackerInfo) ? attackerInfo.owner : null;
        // Every effect on the attacker below is gated on this flag; the victim side still runs
        // when the attacker is gone.
        bool isValidAttacker = (null != attacker && attacker.IsValidActor());

        if (result.isChangedShieldEnergy)
        {
            // Shield energy is written back from the result first, so even a fully absorbed hit
            // changes it.
            victim.actorAffect.ShieldEnergy = result.victim_finalAbsorb;
        }

        // The score is counted before the Absorb and Heal returns, so those results are scored
        // too.
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != handle)
            handle.battleScore.IncreaseScore(result, victim);

        if (HitType.Absorb == result.hitType)
        {
            victim.actorStatus.PrintInfluence(HitType.Absorb, 0, InfluenceType.None);
            return;
        }

        if (HitType.Heal == result.hitType)
        {
            victim.actorStatus.AddDamage(HitType.Heal, result.finalDamage, InfluenceType.None);
            return;
        }

        // The influence type comes from the elements of the attacker and the victim; without
        // attacker info it is None.
        InfluenceType influenceType = (null != attackerInfo)
            ? Helper_Actor.GetInfluenceType(attackerInfo.actorElementType, victim.actorScript.ElementType)
            : InfluenceType.None;

        victim.actorStatus.AddDamage(result.hitType, result.finalDamage, influenceType);
        if (null != attackerInfo)
        {
            // The struck material tint follows the attacker's element.
            victim.actorModel.ApplyMaterial_Struck(attackerInfo.actorElementType);
        }

        // The energy gained from being struck and the heal-on-struck both scale with the final
        // damage.
        victim.actorStatus.IncreaseEnergy(GameCalculation.GetEnergyRegen_Struck(victim, result.finalDamage));
        HealByStruck(damageType, victim, result.finalDamage, result.isFromSpecialSkill, result.specialSkillPower);

        // Stolen life is healed to the attacker only if it is positive.
        if (isValidAttacker && 0 < result.stoleLife)
        {
            attacker.actorStatus.AddDamage(HitType.Heal, result.stoleLife, InfluenceType.None);
        }

        // Reflection applies only to direct hits: dot ticks and passive-proc hits are never
        // reflected.
        if (isValidAttacker && false == isFromDot && false == result.isFromPassiveProc)
        {
            int reflection = GameCalculation.GetReflectionDamage(result.finalDamage, victim);
            if (0 < reflection)
            {
                attacker.actorStatus.AddDamage(HitType.Reflection, reflection, InfluenceType.None);
            }
        }

        // A dead victim gets no struck motion and no struck passives; only kill rewards follow.
        if (victim.isDie)
        {
            if (isValidAttacker)
            {
                // 아군의 처치는 반의 확률로 에너지볼을 떨구고, 거두면 처치 에너지가 찬다.
                // 거둘 곳이 없는 편은 드랍률만큼 줄인 처치 에너지가 바로 찬다.
                if (ActorType.Player == attacker.actorType && null != EnergyBallHandler.energyAcqurie)
                {
                    // A player kill with an energy collector gives energy only through a dropped
                    // ball; if IsDropEnergyBall declines, this kill gives no energy.
                    if (GameCalculation.IsDropEnergyBall())
                        EnergyBallHandler.Create(victim.actorTransform.position, GameCalculation.GetEnergyRegen_Kill(attackerInfo));
                }
                else
                {
                    attacker.actorStatus.IncreaseEnergy(GameCalculation.GetEnergyRegen_Kill_With_EnergyBall_DropRatio(attackerInfo));
                }
                // The Kill passive fires with 0 as its damage value.
                attacker.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.Kill, victim, result.isFromPassiveProc, isFromDot, 0, true);
            }
            return;
        }

        // Dot ticks and hits that IsIgnoreStructMotion excludes cause no flinch.
        if (false == isFromDot && false == GameCalculation.IsIgnoreStructMotion(attackType, victim))
        {
            ProcessStruckMotion(attacker, victim, attackType, result.isFirstHit, result.isFromPassiveProc);
        }

        // Struck passives fire in a fixed order: the general one, then the one for the damage
        // type, then the critical one, then UnderHP and UnderMaxHP. The attacker passed here may
        // be null.
        victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.Struck, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
        if (GDE_DamageType.Physic == damageType)
            victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckPhysic, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
        else if (GDE_DamageType.Magic == damageType)
            victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StrucKMagic, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
        if (HitType.Critical == result.hitType)
            victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckCritical, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
        victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.UnderHP, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
        victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.UnderMaxHP, attacker, result.isFromPassiveProc, isFromDot, result.finalDamage);
    }

    /// <summary>
    /// 빗나감/회피/막기/면역 표시와, 회피했을 때 대상의 회피 패시브.
    /// </summary>
    static void PrintFailedHit(AttackResultInfo result, Actor victim, Actor attacker)
    {
        // The result is printed with zero damage. Only a dodge also fires the victim's StruckDodge
        // passive; blocked and immune results fire none.
        victim.actorStatus.PrintInfluence(result.hitType, 0, InfluenceType.None);
        if (HitType.Dodge == result.hitType)
        {
            victim.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckDodge, attacker, result.isFromPassiveProc);
        }
    }

    #endregion

    #region skill results

    /// <summary>
    /// 해로운 효과를 SkillParam1 개까지 지우고, 최대 체력의 SkillParam2% 를 회복한다.
    /// </summary>
    private static void Execute_SkillResult_DispellNHeal(AttackResultInfo _result)
    {
        // Unlike Dispell, there is no IsResistDispell roll, and debuffs are always the ones
        // erased.
        Actor victim = _result.victim;
        victim.actorAffect.EraseDebuff(Mathf.RoundToInt(_result.skillScript.SkillParam1));

        // The heal is scaled by the victim's own heal-rate stat, and a result of 0 or less adds
        // nothing.
        float healRate = GameCalculation.GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
        int heal = GameCalculation.GetHealDamageByMaxHP(victim.actorStatus.GetMaxHP(), _result.skillScript.SkillParam2, healRate, _result.isFromSpecialSkill, _result.specialSkillPower);
        if (0 < heal)
            victim.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 준 데미지의 SkillParam1% 만큼 공격자가 회복한다.
    /// </summary>
    private static void Execute_SkillResult_LifeSteal(AttackResultInfo _result)
    {
        Actor attacker = _result.attackerInfo.owner;
        // Nothing is healed for zero or negative damage, or for an invalid attacker.
        if (false == attacker.IsValidActor() || _result.finalDamage <= 0)
            return;

        // The attacker's own heal-rate stat scales the stolen amount.
        float healRate = GameCalculation.GetHealRate(attacker.actorStatus.basicStat, attacker.actorStatus.abil);
        int heal = GameCalculation.GetLifeSteal_ForSkillResult(_result.finalDamage, _result.skillScript.SkillParam1, healRate);
        if (0 < heal)
            attacker.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 준 데미지의 SkillParam1% 만큼 공격자 편에서 체력 비율이 가장 낮은 아군이 회복한다.
    /// </summary>
    private static void Execute_SkillResult_LifeStealHealOther(AttackResultInfo _result)
    {
        Actor attacker = _result.attackerInfo.owner;
        if (false == attacker.IsValidActor() || _result.finalDamage <= 0)
            return;

        // Picks the valid actor on the attacker's side with the lowest current HP ratio; ties keep
        // the earlier actor. Example: ratios 0.8, 0.3 and 0.3 pick the second. The attacker is a
        // candidate too if the list holds it.
        Actor lowest = null;
        List<Actor> friends = attacker.battleStage.GetActorList(attacker.actorType);
        for (int i = 0, max = friends.Count; i < max; ++i)
        {
            Actor friend = friends[i];
            if (null == friend || false == friend.IsValidActor())
                continue;
            if (null == lowest || friend.actorStatus.GetCurHPRatio() < lowest.actorStatus.GetCurHPRatio())
                lowest = friend;
        }
        if (null == lowest)
            return;

        // The heal rate is the chosen ally's, not the attacker's.
        float healRate = GameCalculation.GetHealRate(lowest.actorStatus.basicStat, lowest.actorStatus.abil);
        int heal = GameCalculation.GetLifeSteal_ForSkillResult(_result.finalDamage, _result.skillScript.SkillParam1, healRate);
        if (0 < heal)
            lowest.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 대상이 자신의 최대 체력의 SkillParam1% 를 회복한다.
    /// </summary>
    private static void Execute_SkillResult_HealByMaxHP(AttackResultInfo _result)
    {
        Actor victim = _result.victim;
        // The victim was checked as valid by Execute_SkillResult before this runs.
        float healRate = GameCalculation.GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
        int heal = GameCalculation.GetHealDamageByMaxHP(victim.actorStatus.GetMaxHP(), _result.skillScript.SkillParam1, healRate, _result.isFromSpecialSkill, _result.specialSkillPower);
        if (0 < heal)
            victim.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 대상이 시전자 최대 체력의 SkillParam1% 를 회복한다.
    /// </summary>
    private static void Execute_SkillResult_HealByMyMaxHP(AttackResultInfo _result)
    {
        Actor victim = _result.victim;
        float healRate = GameCalculation.GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
        // The base is the attacker's max HP held by the result, while the heal rate is the
        // victim's.
        int heal = GameCalculation.GetHealDamageByMaxHP(_result.attakerMaxHP, _result.skillScript.SkillParam1, healRate, _result.isFromSpecialSkill, _result.specialSkillPower);
        if (0 < heal)
            victim.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 대상 최대 체력의 SkillParam1% 만큼 공격자가 회복한다.
    /// </summary>
    private static void Execute_SkillResult_LifeStealByMaxHP(AttackResultInfo _result)
    {
        Actor attacker = _result.attackerInfo.owner;
        if (false == attacker.IsValidActor())
            return;

        float healRate = GameCalculation.GetHealRate(attacker.actorStatus.basicStat, attacker.actorStatus.abil);
        // The base is the victim's max HP passed through Helper_Actor.LimitMaxHp, and
        // special-skill scaling is off (false, 1).
        int heal = GameCalculation.GetHealDamageByMaxHP(Helper_Actor.LimitMaxHp(_result.victim), _result.skillScript.SkillParam1, healRate, false, 1f);
        if (0 < heal)
            attacker.actorStatus.AddDamage(HitType.Heal, heal, InfluenceType.None);
    }

    /// <summary>
    /// 대상의 이로운 효과를 SkillParam1 개까지 터뜨려, 터진 효과마다 이번 데미지의 SkillParam2% 를 더 준다.
    /// </summary>
    private static void Excute_SkillResult_GoodConditionBomb(AttackResultInfo _result)
    {
        if (IsResistDispell(_result.victim))
            return;

        // Nothing happens unless the victim fails to resist, at least one buff is erased and the
        // hit did damage.
        int count = _result.victim.actorAffect.EraseBuff(Mathf.RoundToInt(_result.skillScript.SkillParam1));
        if (count <= 0 || _result.finalDamage <= 0)
            return;

        // Example: 200 damage, SkillParam2 = 25 and 3 erased buffs give round(200 × 0.25 × 3) =
        // 150.
        int bombDamage = Mathf.RoundToInt(_result.finalDamage * _result.skillScript.SkillParam2 * 0.01f * count);
        // The extra damage goes straight to AddDamage as a Normal hit, without shields, reflection
        // or passive procs.
        if (0 < bombDamage)
            _result.victim.actorStatus.AddDamage(HitType.Normal, bombDamage, InfluenceType.None);
    }

    #endregion
}
