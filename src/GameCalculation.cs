/*
 * Computes the game's combat numbers: hit rolls, per-hit damage for normal attacks, skills and
 * damage over time, shield absorption, life steal, heals, energy regen, combat power and derived
 * actor stats. FindNormalAttackDamage and FindSkillAttackDamage take an AttackResultInfo, build a
 * base damage from the attacker's ActorLastStat snapshot, optionally scale it for a critical, and
 * pass it through GetFinalDamage (skill add-ons, element, position, defense, special power, hit
 * split, PvP) and then GetAbsorbDamage. They write the outcome back into the same
 * AttackResultInfo. The stat helpers read percentage values from ability dictionaries, and the
 * Dictionary indexer throws KeyNotFoundException for a missing key. The two static scratch fields
 * are shared by every caller of the first GetCombatPower overload.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 순수 데미지 계산만 담당하는 클래스.
/// 추가 로직은 여기에 놓지 마시오.
/// </summary>
public partial class GameCalculation
{
	#region 능력치 계산용 멤버

	/// <summary>
	/// Scratch stat object reused by the first GetCombatPower overload. Helper_Actor.SetDefaultStat
	/// overwrites it by ref at the start of each call, so its contents from earlier calls do not
	/// matter.
	/// </summary>
	private static ActorBasicStat _basicStat = new ActorBasicStat();
	/// <summary>
	/// Scratch accumulator for the first GetCombatPower overload. Apply fills it, the overall stats
	/// are read from it, and Clear empties it before returning, so each call starts from an empty
	/// total.
	/// </summary>
	private static TotalAbility _totalAbility = new TotalAbility();

	#endregion
	
	
	#region 데미지 계산

	/// <summary>
	/// 평타로 피격당했을때.
	/// </summary>
	public static void FindNormalAttackDamage(AttackResultInfo result, Actor victim)
	{
		// On a null result, a null victim or an invalid victim, nothing in result is written; a
		// null curAttackInfo also returns before any field changes.
		if (null != result && null != victim && victim.IsValidActor())
		{
			AttackInfoBase info = result.curAttackInfo;
			if (info == null) return;
			
			// Only Critical and Normal produce damage here; any other hit type leaves result
			// untouched. The two branches differ only in the GetCriticalDamage step applied before
			// the final calculation.
			if (result.hitType == HitType.Critical)
			{
				// 기본 데미지
				float damage = GetNormalAttackDamage(info.attackerInfo);
				// 크리티컬 데미지
				damage = GetCriticalDamage(info.attackerInfo, damage, victim);
				// 최종 데미지
				int preAbsorb = GetFinalDamage(GDE_DamageType.Physic, damage, info.totalHitCount, result, victim);
				// The damage is divided by info.totalHitCount inside GetFinalDamage, so each hit
				// of a multi-hit attack carries only its share. The shield then absorbs from that
				// share, and the ref arguments receive the shield's new state.
				result.finalDamage = GetAbsorbDamage(preAbsorb, GDE_DamageType.Physic, victim.actorAffect,
					ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				
				// 모조리 흡수시 HitType을 바꿔준다.
				if (result.finalDamage <= 0)
				{
					// The shield took everything. Returning here skips SetCombatPoint and life
					// steal, so stoleLife and the bonus display fields keep whatever values they
					// held before.
					result.hitType = HitType.Absorb;
					return;
				}
				
				// SetCombatPoint must follow the assignment of finalDamage, because it splits the
				// finished damage into element and position portions for display.
				SetCombatPoint(result, victim);
				
				// 흡혈
				float ratioSteal = victim.actorAffect.ratioHemostasisSteal;
				// Life steal is based on the damage left after the shield. The victim's
				// ratioHemostasisSteal is added to the attacker's steal rate. This path reads the
				// single-target flag from result itself.
				result.stoleLife = GetLifeSteal(info.attackerInfo, result.finalDamage, ratioSteal, result.isSingleTargetDamage);
			}
			else if (result.hitType == HitType.Normal)
			{
				// 기본 데미지
				float damage = GetNormalAttackDamage(info.attackerInfo);
				// 최종 데미지
				int preAbsorb = GetFinalDamage(GDE_DamageType.Physic, damage, info.totalHitCount, result, victim);
				result.finalDamage = GetAbsorbDamage(preAbsorb, GDE_DamageType.Physic, victim.actorAffect,
					ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				
				// 모조리 흡수시 HitType을 바꿔준다.
				if (result.finalDamage <= 0)
				{
					result.hitType = HitType.Absorb;
					return;
				}

				SetCombatPoint(result, victim);
				
				// 흡혈
				float ratioSteal = victim.actorAffect.ratioHemostasisSteal;
				// Same life-steal step as the critical branch, using the post-shield finalDamage.
				result.stoleLife = GetLifeSteal(info.attackerInfo, result.finalDamage, ratioSteal, result.isSingleTargetDamage);
			}
		}
	}

	/// <summary>
	/// 스킬공격으로 피격당했을때.
	/// </summary>
	public static void FindSkillAttackDamage(AttackResultInfo result, Actor victim, GDE_DamageType damage_type, float skill_power)
	{
		// Same guard as the normal-attack path. A null info returns before result.skillScript is
		// read, and skillScript is dereferenced below without its own null check.
		if (null != result && null != victim && victim.IsValidActor ())
		{
			AttackInfoBase info = result.curAttackInfo;
			if (info == null) return;
			
			if (result.hitType == HitType.Critical)
			{
				// Only Physic and Magic compute damage. For any other damage type, finalDamage is
				// not assigned here, so the absorb check below tests the value it held on entry.
				if (damage_type == GDE_DamageType.Physic)
				{
					// 물리 스킬 파워 가감
					float add_skill_power = GetAddPhysicSkillPower(result);
					// 기본 데미지
					float damage = GetSkillAttackPhysicalDamage(info.attackerInfo, skill_power + add_skill_power);
					// 크리티컬 데미지
					damage = GetCriticalDamage(info.attackerInfo, damage, victim);
					// 최종 데미지
					int preAbsorb = GetFinalDamage(damage_type, damage, result.skillScript.MultiFireCount, result, victim);
					// The table's skill_power and the attacker's PhysicSkillPower fraction are
					// summed into one multiplier. For example, 1.5 plus an ability of 20 (0.2)
					// multiplies attack power by 1.7. The damage is divided by
					// skillScript.MultiFireCount instead of totalHitCount.
					result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
						ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				}
				else if (damage_type == GDE_DamageType.Magic)
				{
					// 마법 스킬 파워 가감
					float add_skill_power = GetAddMagicSkillPower(result);
					// 기본 데미지
					float damage = GetSkillAttackMagicalDamage(info.attackerInfo, skill_power + add_skill_power);
					// 크리티컬 데미지
					damage = GetCriticalDamage(info.attackerInfo, damage, victim);

					// 최종 데미지
					int preAbsorb = GetFinalDamage(damage_type, damage, result.skillScript.MultiFireCount, result, victim);
					// The magic path mirrors the physical one, using magic power, MagicSkillPower
					// and the magical reduction chosen inside GetFinalDamage by damage_type.
					result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
						ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				}
				
				// 모조리 흡수시 HitType을 바꿔준다.
				if (result.finalDamage <= 0)
				{
					result.hitType = HitType.Absorb;
					return;
				}
				
				SetCombatPoint(result, victim);

				// 흡혈
				float ratioSteal = victim.actorAffect.ratioHemostasisSteal;
				// This life-steal call reads the single-target flag from curAttackInfo, not from
				// result.
				result.stoleLife = GetLifeSteal(info.attackerInfo, result.finalDamage,
					ratioSteal, result.curAttackInfo.isSingleTargetDamage);
			}
			else if (result.hitType == HitType.Normal)
			{
				if (damage_type == GDE_DamageType.Physic)
				{
					// 물리 스킬 파워 가감
					float add_skill_power = GetAddPhysicSkillPower(result);
					// 기본 데미지
					float damage = GetSkillAttackPhysicalDamage(info.attackerInfo, skill_power + add_skill_power);
					// 최종 데미지
					int preAbsorb = GetFinalDamage(damage_type, damage, result.skillScript.MultiFireCount, result, victim);
					// Same physical pipeline as the critical branch, without GetCriticalDamage.
					result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
						ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				}
				else if (damage_type == GDE_DamageType.Magic)
				{
					// 마법 스킬 파워 가감
					float add_skill_power = GetAddMagicSkillPower(result);
					// 기본 데미지
					float damage = GetSkillAttackMagicalDamage(info.attackerInfo, skill_power + add_skill_power);
					// 최종 데미지
					int preAbsorb = GetFinalDamage(damage_type, damage, result.skillScript.MultiFireCount, result, victim);
					// Same magical pipeline as the critical branch, without GetCriticalDamage.
					result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
						ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
				}
				
				// 모조리 흡수시 HitType을 바꿔준다.
				if (result.finalDamage <= 0)
				{
					result.hitType = HitType.Absorb;
					return;
				}
				
				SetCombatPoint(result, victim);

				// 흡혈
				float ratioSteal = victim.actorAffect.ratioHemostasisSteal;
				// Life steal for a normal skill hit uses the post-shield damage, as in the
				// critical branch.
				result.stoleLife = GetLifeSteal(info.attackerInfo, result.finalDamage,
					ratioSteal, result.curAttackInfo.isSingleTargetDamage);
			}
			else if (result.hitType == HitType.Heal)
			{
				// The heal branch never rolls for absorb and never touches the shield. It computes
				// magic power first and replaces it with attack power only when damage_type is
				// Physic.
				ActorLastStat atkInfo = info.attackerInfo;
				float attackPower = GetMagicPower(
					atkInfo.BasicStat, atkInfo.abil, atkInfo.GetAllBaseAbil()
				);
				if (damage_type == GDE_DamageType.Physic)
				{
					attackPower = GetAttackPower(
						atkInfo.BasicStat, atkInfo.abil, atkInfo.GetAllBaseAbil(), atkInfo.enemyCount
					);
				}
				
				// The heal-rate bonus comes from the victim, who is the one being healed, not from
				// the attacker.
				float healRate = GetHealRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
				
				float skill_power_from_script = skill_power;
				
				SetCombatPoint(result, victim);

				float specialSkillPower = 1f;
				if (result.isFromSpecialSkill)
					specialSkillPower = result.specialSkillPower;

				// GetFinalHeal gives power × skill power × (100 + healRate)/100 × special power,
				// divided by MultiFireCount. For example, 200 × 1.5 × 1.2 = 360, split over 2
				// fires gives 180 per fire. The result is never below 1.
				result.finalDamage = GetFinalHeal(attackPower,
					result.skillScript.MultiFireCount,
					skill_power_from_script, healRate, specialSkillPower);
			}
		}
	}

	/// <summary>
	/// 출혈 데미지 계산.
	/// </summary>
	public static void FindDamage_Dot_CopiousBleed(AttackResultInfo result, Actor victim, GDE_DamageType damage_type, float affectConditionParam)
	{
		if (null != result && null != victim && victim.IsValidActor ())
		{
			// Bleed takes a percentage of the clamped current HP and rounds up. With 1000 HP and a
			// parameter of 5, that is ceil(50) = 50. It skips GetFinalDamage, so defense, element,
			// position and PvP do not apply; only the shield does.
			int curHp = Helper_Actor.LimitCurHp(victim);
			int preAbsorb = Mathf.CeilToInt(curHp * (affectConditionParam * 0.01f));
			result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
				ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
		}
	}
	
	/// <summary>
	/// 맹독 데미지 계산.
	/// </summary>
	public static void FindDamage_Dot_DeadlyPoison(AttackResultInfo result, Actor victim, GDE_DamageType damage_type, float affectConditionParam)
	{
		if (null != result && null != victim && victim.IsValidActor ())
		{
			// Poison uses clamped max HP instead of current HP. With 2000 max HP and a parameter
			// of 2.5, that is ceil(50) = 50. Like bleed, only shield absorption applies afterward.
			int maxHp = Helper_Actor.LimitMaxHp(victim);
			int preAbsorb = Mathf.CeilToInt(maxHp * (affectConditionParam * 0.01f));
			result.finalDamage = GetAbsorbDamage(preAbsorb, damage_type, victim.actorAffect,
				ref result.isChangedShieldEnergy, ref result.victim_finalAbsorb);
		}
	}

	// 액터경직연출 Off 가능 여부 계산.
	public static bool IsIgnoreStructMotion(AttackType attackType, Actor victim)
	{
 		// Returns true, meaning the stagger is skipped, when the random roll is at or above the
 		// class's interrupt value for the attack type. A larger interrupt value makes skipping
 		// less likely. Invalid victims, a missing classScript and unlisted attack types all return
 		// true.
 		if (null != victim && victim.IsValidActor() && victim.classScript != null)
		{
			switch (attackType) 
			{
			case AttackType.Normal:
				return RandomizerBattle.Rand_Percentage() >= victim.classScript.NormalAttackInterrupt;
			case AttackType.AutoSkill:
				return RandomizerBattle.Rand_Percentage() >= victim.classScript.AutoSkillInterrupt;
			case AttackType.ActiveSkill:
				return RandomizerBattle.Rand_Percentage() >= victim.classScript.ActiveSkillInterrupt;
			}
		}
		return true;
	}
	#endregion
	
	#region 데미지 계산 보조용 (스킬 등)

	// 스킬파워 증감 타입에 따른 데미지 증감.
	private static float GetAddDamage(float damage, AttackResultInfo result, Actor victim)
	{
		// Starts from the input damage, so a missing attacker, a missing skill, a null victim or
		// an unlisted AddDamageType returns the damage unchanged.
		float resultDamage = damage;

		if (result != null && result.attackerInfo != null && result.attackerInfo.IsValidActor() &&
		    result.skillScript != null && null != victim)
		{
			GDS_ClientDefine.GDS_Skill skillScript = result.skillScript;
			// 스킬 테이블의 스킬 파워 증감 파라메터는 백분율 값으로 주어짐.
			float addParam_toRate = skillScript.SkillParam2 * 0.01f;

			// SkillParam2 is a percentage turned into a fraction. The HP, defense and resist cases
			// add stat × rate flat: damage 500, param 10 and target max HP 3000 give 500 + 300 =
			// 800. The two condition-count cases instead scale the damage itself.
			switch (skillScript.AddDamageType)
			{
			case GDE_AddDamageType.TargetMaxHP:
			{
				int victimMaxHp = Helper_Actor.LimitMaxHp(victim);
				resultDamage = damage + (victimMaxHp * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.MyMaxHP:
			{
				// MyMaxHP reads the attacker's live owner status through GetMaxHP, while the other
				// attacker cases use the ActorLastStat snapshot.
				int atkerMaxHp = result.attackerInfo.owner.actorStatus.GetMaxHP();
				resultDamage = damage + (atkerMaxHp * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.MyDefense:
			{
				ActorLastStat atkInfo = result.attackerInfo;
				// The attacker's own defense, computed with the attacker's enemyCount, feeds the
				// addition, so defense-based abilities raise skill damage here.
				float atkerDefense = GetDefense(atkInfo.BasicStat, atkInfo.abil,
					atkInfo.GetAllBaseAbil(), atkInfo.enemyCount
				);
				resultDamage = damage + (atkerDefense * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.MyResist:
			{
				ActorLastStat atkInfo = result.attackerInfo;
				float atkerResist = GetResist(atkInfo.BasicStat, atkInfo.abil,
					atkInfo.GetAllBaseAbil(), atkInfo.enemyCount
				);
				resultDamage = damage + (atkerResist * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.TargetCurHP:
			{
				int victimCurHp = Helper_Actor.LimitCurHp(victim);
				resultDamage = damage + (victimCurHp * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.TargetLostHP:
			{
				// Lost HP comes from Helper_Actor.LimitLostHp, so the bonus grows as the victim is
				// worn down.
				int victimLostHp = Helper_Actor.LimitLostHp(victim);
				resultDamage = damage + (victimLostHp * addParam_toRate);
				break;
			}

			case GDE_AddDamageType.TargetBadCondition:
			{
				// Multiplicative: with 3 bad conditions and param 10 the factor is 0.3, so 500
				// becomes 500 + 150 = 650. With no conditions the damage is unchanged.
				int conditionCount = victim.actorAffect.GetBadConditionCount();
				float addFactor = conditionCount * addParam_toRate;
				resultDamage = damage + damage * addFactor;
				break;
			}

			case GDE_AddDamageType.TargetDot:
			{
				// Same multiplicative rule, counting damage-over-time conditions instead of bad
				// conditions.
				int conditionCount = victim.actorAffect.GetDotConditionCount();
				float addFactor = conditionCount * addParam_toRate;
				resultDamage = damage + damage * addFactor;
				break;
			}
			}
		}

		return resultDamage;
	}
	
	// 속성 상성에 따른 데미지 증감.
	private static float GetElementBonusDamage(AttackInfoBase info, Actor victim, bool isIgnoreElement = false, bool isSkipPenalty = false)
	{
		// 1 is neutral. A matchup that is neither advantage nor penalty, or a penalty with
		// isSkipPenalty set, returns 1.
		float resultDamage = 1f;
		
		// With isIgnoreElement set, the flat GameDB.ElementalDamageBonus is returned whatever the
		// matchup, and the attacker's RatioBuffElement is not added.
		if (isIgnoreElement)
		{
			// 속성 무시
			resultDamage = GameDB.ElementalDamageBonus;
		}
		else if (IsElementBonusDamage(info.attackerInfo.actorElementType, victim.actorScript.ElementType))
		{
			// 상성이 맞다.
			float buff_rate = info.attackerInfo.GetAbil(GDE_AbilityType.RatioBuffElement);
			// On an advantage, the attacker's RatioBuffElement percentage is added on top of the
			// bonus, so an ability of 10 raises the factor by 0.1.
			resultDamage = GameDB.ElementalDamageBonus + (buff_rate * 0.01f);
		}
		else if (IsElementPenaltyDamage(info.attackerInfo.actorElementType, victim.actorScript.ElementType) && !isSkipPenalty)
		{
			// 상성이 틀리다.
			float buff_rate = victim.actorStatus.GetAbil(GDE_AbilityType.RatioBuffElement);
			// On a penalty, the victim's RatioBuffElement percentage deepens it, lowering the
			// factor by 0.01 per point. The advantage check runs first, so a pair that matches
			// both tables takes the bonus.
			resultDamage = GameDB.ElementalDamagePenalty - (buff_rate * 0.01f);
		}
		return resultDamage;
	}
	
	
	// 포지션 보너스 댐 구하기
	private static float GetPositionBonusDamage(ActorLastStat attackInfo)
	{
		if(attackInfo != null)
		{
			float _att_buff = attackInfo.GetAbil(GDE_AbilityType.RatioPositionBonusDamage);
			// RatioPositionBonusDamage is a percentage turned into a multiplier: 25 gives 1.25. A
			// null snapshot gives the neutral 1.
			return 1.0f + (_att_buff / 100f);
		}
		return 1.0f;
	}
	
	
	// 포지션 보너스 감소 구하기
	private static float GetPositionBonusReduction(ActorStatus victimStatus)
	{
		if(victimStatus != null)
		{
			float _avic_buff = victimStatus.GetAbil(GDE_AbilityType.RatioPositionBonusReduction);
			// RatioPositionBonusReduction subtracts from 1: 20 gives 0.8. A null status gives 1.
			return 1.0f - (_avic_buff / 100f);
		}
		return 1.0f;
	}
	
		
	// 상성이 맞는가.
	private static bool IsElementBonusDamage(GDE_ActorElement attackerElem, GDE_ActorElement victimElem)
	{
		// Advantage pairs: Fire over Earth, Earth over Water, Water over Fire, plus Light and Dark
		// over each other. The same element never matches.
		if (attackerElem == GDE_ActorElement.Fire && victimElem == GDE_ActorElement.Earth) return true;
		if (attackerElem == GDE_ActorElement.Water && victimElem == GDE_ActorElement.Fire) return true;
		if (attackerElem == GDE_ActorElement.Earth && victimElem == GDE_ActorElement.Water) return true;
		if (attackerElem == GDE_ActorElement.Light && victimElem == GDE_ActorElement.Dark) return true;
		if (attackerElem == GDE_ActorElement.Dark && victimElem == GDE_ActorElement.Light) return true;
		return false;
	}
	
	// 상성이 틀린가.
	private static bool IsElementPenaltyDamage(GDE_ActorElement attackerElem, GDE_ActorElement victimElem)
	{
		// Penalties cover only the reverse of the Fire, Water and Earth cycle, so Light and Dark
		// never receive a penalty.
		if (attackerElem == GDE_ActorElement.Fire && victimElem == GDE_ActorElement.Water) return true;
		if (attackerElem == GDE_ActorElement.Water && victimElem == GDE_ActorElement.Earth) return true;
		if (attackerElem == GDE_ActorElement.Earth && victimElem == GDE_ActorElement.Fire) return true;
		return false;
	}
	
	// 최종 데미지 구하기. 연출을 포함해서 구한다.
	private static int GetFinalDamage(GDE_DamageType damage_type, float damage, int damageDivideCount, AttackResultInfo result, Actor victim)
	{
		// Returns 0 when result, victim or curAttackInfo is null. Otherwise it chains the helpers
		// below in a fixed order and ends with the contents (PvP) adjustment.
		if (null != result && null != victim)
		{
			AttackInfoBase info = result.curAttackInfo;
			if (null != info)
			{
				// 스킬파워 증감 타입에 따른 증감 과정을 거친 데미지
				float damage_increased = GetAddDamage(damage, result, victim);
				// 어펙트 관련용
				if (result.curAttackInfo.attackInfoType == AttackInfoType.Affect)
				{
					// Affect-type attacks discard the GetAddDamage result and are never split, so
					// the full base damage lands in one hit.
					damage_increased = damage;
					damageDivideCount = 1;
				}
			
				// 속성에 따른 보너스 증감
				float elementBonusDamage = GetElementBonusDamage(info, victim, result.isIgnoreElement, result.isSkipElementPenalty);
			
				// 포지션에 따른 보너스 증가
				float positionBonusDamage = GetPositionBonusDamage(info.attackerInfo);
				// 포지션에 따른 보너스 감소
				float positionBonusReduction = GetPositionBonusReduction(victim.actorStatus);
								
				// 물리면 피지컬, 마법이면 매직 리덕션
				float damageReduction = 0f;
				// Magic damage uses the victim's resist; every other damage type, including
				// Physic, uses the victim's defense.
				if(damage_type == GDE_DamageType.Magic)
				{
					damageReduction = GetMagicalReduction(result, victim.actorStatus);
				}
				else
				{
					damageReduction = GetPhysicalReduction(result, victim.actorStatus);
				}
				
				// specialSkillPower적용
				float specialSkillPower = 1f;
				
				// The special-skill multiplier applies only when isFromSpecialSkill is set;
				// otherwise it stays at 1.
				if(result.isFromSpecialSkill)
				{
					specialSkillPower = result.specialSkillPower;
				}
				
				// The per-hit split happens inside GetFinalDamage_impl, before
				// GetFinalDamage_Contents, so the PvP adjustment applies to the value of a single
				// hit.
				int finalDamage = GetFinalDamage_impl(damage: damage_increased,
					damageDivideCount: damageDivideCount,
					elementBonusDamage: elementBonusDamage,
					positionBonusDamage: positionBonusDamage,
					positionBonusReduction: positionBonusReduction,
					damageReduction: damageReduction,
					specialSkillPower: specialSkillPower);
				
				finalDamage = GetFinalDamage_Contents(finalDamage, result, victim);
				
				return finalDamage;
			}
		}
		
		return 0;
	}
	
	// 컨텐츠별 데미지 보정. PvP 에서는 공격자의 PvP 데미지 증가(%)와 피격자의 PvP 데미지 감소(%)를 적용한다.
	private static int GetFinalDamage_Contents(int finalDamage, AttackResultInfo result, Actor victim)
	{
		// Zero or negative damage passes through unchanged, so fully negated hits stay at 0 even
		// in PvP.
		if (finalDamage <= 0 || null == result.attackerInfo || null == victim)
			return finalDamage;

		// Only PvP contents change the damage; everywhere else the value returns as it came.
		if (GDE_ReqContents.PvP != Helper_Actor.GetCurrentContents())
			return finalDamage;

		// Both PvP values are percentages read from the attacker's snapshot and the victim's live
		// status. A positive damage result never drops below 1 after this step.
		float inc = GetPvPRatioDamage(result.attackerInfo.BasicStat, result.attackerInfo.abil);
		float dec = GetPvPRatioDamageReduction(victim.actorStatus.basicStat, victim.actorStatus.abil);
		float final = finalDamage * (1f + inc * 0.01f) * (1f - dec * 0.01f);
		// 1000 에 증가 10, 감소 20 이면 1000 * 1.1 * 0.8 = 880.
		return final <= 1f ? 1 : Mathf.RoundToInt(final);
	}
	
	// 실제 계산은 여기서 합니다.
	private static int GetFinalDamage_impl(float damage, int damageDivideCount, float elementBonusDamage,
	                                       float positionBonusDamage, float positionBonusReduction, float damageReduction, float specialSkillPower)
	{
		// damageReduction is the fraction removed. For example, 1000 with reduction 0.4, element
		// 1.2, position 1.1, position reduction 0.9 and special 1 gives 600 × 1.2 × 1.1 × 0.9 =
		// 712.8.
		float final = (damage * (1f-damageReduction))
			* elementBonusDamage
				* positionBonusDamage
				* positionBonusReduction // 포지션보너스 감소
				* specialSkillPower;
		
		// A non-positive product returns 0 before any division, so a fully negated hit stays at 0
		// instead of being lifted to 1.
		if (final <= 0f) return 0;
		// Continuing the example with 2 hits: 712.8 / 2 = 356.4. A count of 0 or 1 leaves the
		// value whole.
		if (damageDivideCount > 1) final /= damageDivideCount;
		// Any positive value up to 1 becomes 1, so a hit that survives the multipliers deals
		// damage. Otherwise Mathf.RoundToInt rounds to nearest, with .5 going to the even integer,
		// so 356.4 gives 356.
		int finalDamage = final <= 1 ? 1 : Mathf.RoundToInt(final);
		return finalDamage;
	}

	// 액터의 방어막에 흡수되고 남은 데미지
	private static int GetAbsorbDamage(int totalDamage, GDE_DamageType damage_type,
		ActorAffect victim_affect, ref bool _ref_isChangedShieldEnergy, ref int _ref_iFinalShieldEnergy)
	{
		// The flag is cleared first. The ref shield value is written only when some shield energy
		// takes part, so callers should read it only when the flag is true.
		_ref_isChangedShieldEnergy = false;

		// 대상이 없는 경우
		if (victim_affect == null)
			return totalDamage;

		// 대상에 방어막이 없는 경우
		Affect a = victim_affect.shieldAffect;
		// Without a shield affect, the full damage passes and the flag stays false.
		if (a == null) return totalDamage;

		// An all-type shield uses the affect's own energy. Otherwise the victim's pooled physical
		// or magical energy is chosen by damage type, and any other damage type gets 0 and passes
		// straight through.
		int shieldEnergy = 0;
		// 모든 타입을 흡수하는 방어막
		if (Helper_Affect.IsAllShield(a.affect_script))
			shieldEnergy = a._shield_energy;
		// 피격된 데미지 타입에 따라 방어막 흡수량이 달라진다.
		// 물리 타입
		else if (damage_type == GDE_DamageType.Physic)
			shieldEnergy = victim_affect.PhysicalShiledEnergy;
		// 마법 타입
		else if (damage_type == GDE_DamageType.Magic)
			shieldEnergy = victim_affect.MagicalShiledEnergy;

		// Starts at the full damage, which is what returns when the chosen energy is zero or
		// negative.
		int absorbed_damage = totalDamage;
		
		if (shieldEnergy > 0)
		{
			// 돌파 계산.
			if (totalDamage > shieldEnergy)
			{
				// Break-through case: 300 damage against 120 energy lets 180 through and leaves
				// the shield at 0.
				absorbed_damage = totalDamage - shieldEnergy;
				
				if (absorbed_damage > 0)
				{
					_ref_iFinalShieldEnergy = 0;
				}
			}
				
			// 흡수 계산.
			else
			{
				// Absorb case: 100 damage against 120 energy lets nothing through and leaves 20.
				// Damage exactly equal to the energy also lands here, leaving 0 through and 0
				// energy.
				absorbed_damage = 0;
				
				_ref_iFinalShieldEnergy = shieldEnergy - totalDamage;
			}

			// Set in both cases so the caller knows to write the new shield energy back.
			_ref_isChangedShieldEnergy = true;
		}


		return absorbed_damage;
	}

	// 최종 회복량.
	private static int GetFinalHeal(float attackOrMagicPower, int damageDivideCount, float skillPower, float ratioHeal, float specialSkillPower)
	{
		// Power × skill power × heal bonus × special power. For example, with a heal rate of 20,
		// the bonus is 1.2.
		float final = attackOrMagicPower * skillPower * ((100f + ratioHeal) / 100f) * specialSkillPower;

		// Heals spread over several fires are split evenly, the same way damage is.
		if (damageDivideCount > 1) final /= damageDivideCount;
		int finalDamage = Mathf.RoundToInt(final);
		// The heal is never below 1, even when power or skill power is 0.
		if (finalDamage < 1) finalDamage = 1;
		if(finalDamage < 0) finalDamage = 0;
		return finalDamage;
	}
	
	// 최종 보호막 수치
	public static int GetFinalShield(float magicPower, float skillPower, float ratioHeal)
	{
		// Same formula as the heal, without division or special power. For example, 300 × 0.5 ×
		// 1.2 = 180, with a floor of 1.
		int final = Mathf.RoundToInt(magicPower * skillPower * ((100f + ratioHeal) / 100f));
		if (final < 1) final = 1;
		return final;
	}
	
	#endregion
	
	#region 공격력 방어력 계산
	
	/// <summary>
	/// 파라메터들로부터 적중 타입 선정.
	/// </summary>
	public static HitType GetHitType(ActorLastStat attackerInfo, ActorStatus victimStatus, bool mustHit = false, bool mustCritical = false)
	{
		// Returns Miss when either side is null; no random roll is taken in that case.
		if (attackerInfo != null && victimStatus != null)
		{
			// Both rolls are drawn up front, so the random sequence advances twice on every valid
			// call, even when mustHit or mustCritical decide the result.
			int randForDodge = RandomizerBattle.Rand_Percentage();
			int randForCritical = RandomizerBattle.Rand_Percentage();
			int limitDodge = GameDB.DodgeMax; //회피 상한 설정

			// The dodge chance is the victim's dodge rate minus the attacker's hit rate, truncated
			// toward zero; negatives become 0. For example, 35.7 − 20 gives 15.
			float dodgeRate = GetDodgeRate(victimStatus.basicStat, victimStatus.abil, victimStatus.GetAllBaseAbil());
			float hitRate = GetHitRate(attackerInfo.BasicStat, attackerInfo.abil);
			float pureDodge = dodgeRate - hitRate;
			int valDodge = (pureDodge > 0.0f) ? (int)(pureDodge) : 0;

			// mustHit zeroes the dodge chance; otherwise it is capped at GameDB.DodgeMax.
			if(mustHit == true)
			{
				valDodge = 0;
			}
			else
			{
				if(limitDodge < valDodge)
				{
					valDodge = limitDodge;
				}
			}

			// Crit chance is capped at 100, then reduced by the victim's RatioResistCritical with
			// no lower bound. Because this indexes abil directly, the victim dictionary must
			// contain that key.
			int valCritical = (int)GetCriticalRate(attackerInfo.BasicStat, attackerInfo.abil, attackerInfo.GetAllBaseAbil());
			if(valCritical > 100) valCritical = 100;
			valCritical -= (int)victimStatus.abil[GDE_AbilityType.RatioResistCritical];

			// mustCritical forces the crit chance to 100, but the dodge test below still runs
			// first.
			if(mustCritical == true)
			{
				valCritical = 100;
			}
			
			// Dodge wins over critical. Both comparisons use <=, so a roll equal to the threshold
			// counts as a dodge or a critical.
			if (randForDodge <= valDodge) return HitType.Dodge;
			else if (randForCritical <= valCritical) return HitType.Critical;
			else return HitType.Normal;
		}
		return HitType.Miss;
	}
	
	/// <summary>
	/// 파라메터들로부터 스킬 적중 타입 선정.
	/// </summary>
	public static HitType GetSkillHitType(ActorLastStat attackerInfo, ActorStatus victimStatus,
		GDE_SkillResultType eSkillResultType, bool isActiveSkill, bool mustHit, bool mustCritical)
	{
		// Heal skills skip the hit roll entirely and always return Heal.
		HitType resultHitType = HitType.Dodge;
		if (eSkillResultType == GDE_SkillResultType.Heal)
		{
			resultHitType = HitType.Heal;
		}
		else
		{
			resultHitType = GetHitType(attackerInfo, victimStatus, mustHit, mustCritical);
			// Active skills turn any non-damaging outcome, such as Dodge or Miss, into Normal, so
			// they always connect.
			if (isActiveSkill && resultHitType != HitType.Normal && resultHitType != HitType.Critical)
			{
				// 액티브 스킬인 경우에는 회피여도 반드시 일반으로 적중한다.
				resultHitType = HitType.Normal;
			}

			// 크리티컬이 되는게 확실하다면, 일반공격은 크리티컬이 되어야 한다.
			if (mustCritical == true && resultHitType == HitType.Normal)
			{
				// This catches an active skill whose dodge was converted to Normal above, or a
				// forced crit that lost to a dodge in GetHitType.
				resultHitType = HitType.Critical;
			}
		}
		return resultHitType;
	}

	#endregion
	
	#region 공격력 방어력 계산보조용
	
	/// <summary>
	/// 평타 데미지.
	/// </summary>
	private static float GetNormalAttackDamage(ActorLastStat attackerInfo)
	{
		if (attackerInfo != null)
		{
			// Attack power scaled by the physical damage rate: 400 AP with a rate of 25 gives 400
			// × 1.25 = 500. A null snapshot gives 0.
			float damage = GetAttackPower(
				attackerInfo.BasicStat, attackerInfo.abil, attackerInfo.GetAllBaseAbil(), attackerInfo.enemyCount
			);
			float ratio = GetPhysicalDamageRate(attackerInfo.BasicStat, attackerInfo.abil);
			float result = (100f + ratio) / 100f;
			return damage * result;
		}
		return 0f;
	}
	
	/// <summary>
	/// 크리티컬 데미지.
	/// </summary>
	private static float GetCriticalDamage(ActorLastStat attackerInfo, float basicDamage, Actor victim)
	{
		if (attackerInfo != null)
		{
			// ratio is a percentage multiplier (base criticalDamage plus RatioCritDamage). Only
			// the extra above the base is reduced by the victim's crit-damage reduction: base 500,
			// ratio 150 and reduction 20 give 500 + 250 × 0.8 = 700.
			float ratio = GetCriticalDamageRate(attackerInfo.BasicStat, attackerInfo.abil);

			// 크리티컬 데미지 감소율은 백분율 값으로 주어지므로 소숫점으로 바꾼다.
			float cri = victim.actorAbility.abil[GDE_AbilityType.RatioCritDamReduction] * 0.01f;

			float critDamageRate = ((basicDamage * (ratio / 100f)) - basicDamage);
			
			// The victim's reduction is read from actorAbility.abil, not actorStatus, and is not
			// clamped, so a value above 100 makes the crit deal less than the base damage.
			return basicDamage + critDamageRate * (1f - cri);
		}
		return basicDamage;
	}
	
	// 스킬 파워 가감. (물리)
	private static float GetAddPhysicSkillPower(AttackResultInfo result)
	{
		float add_skill_power = 0f;
		if (result != null && result.attackerInfo != null)
		{
			// The ability is a percentage turned into a fraction that is added to the table's
			// skill power, not multiplied with it.
			add_skill_power = result.attackerInfo.abil[GDE_AbilityType.PhysicSkillPower] * 0.01f;
		}

		return add_skill_power;
	}
	// 스킬파워 가감. (마법)
	private static float GetAddMagicSkillPower(AttackResultInfo result)
	{
		float add_skill_power = 0f;
		if (result != null && result.attackerInfo != null)
		{
			// Magic counterpart of the physical add-on: 20 becomes 0.2.
			add_skill_power = result.attackerInfo.abil[GDE_AbilityType.MagicSkillPower] * 0.01f;
		}
		
		return add_skill_power;
	}

	/// <summary>
	/// 스킬 물리공격 데미지.
	/// </summary>
	private static float GetSkillAttackPhysicalDamage(ActorLastStat attackerInfo, float skill_damage)
	{
		if (attackerInfo != null)
		{
			// Attack power × skill multiplier × physical damage rate: 400 × 1.7 × 1.25 = 850. A
			// null snapshot gives 0.
			float damage = GetAttackPower(
				attackerInfo.BasicStat, attackerInfo.abil, attackerInfo.GetAllBaseAbil(), attackerInfo.enemyCount
			);
			float skillDamage = damage * skill_damage;
			float ratio = GetPhysicalDamageRate(attackerInfo.BasicStat, attackerInfo.abil);
			float result = (100f + ratio) / 100f;
			return skillDamage * result;
		}
		return 0f;
	}

	/// <summary>
	/// 스킬 마력공격 데미지.
	/// </summary>
	private static float GetSkillAttackMagicalDamage(ActorLastStat attackerInfo, float skill_damage)
	{
		if (attackerInfo != null)
		{
			// Same shape as the physical version, but built on magic power and the magical damage
			// rate.
			float damage = GetMagicPower(attackerInfo.BasicStat, attackerInfo.abil, attackerInfo.GetAllBaseAbil());
			float skillDamage = damage * skill_damage;
			float ratio = GetMagicalDamageRate(attackerInfo.BasicStat, attackerInfo.abil);
			float result = (100f + ratio) / 100f;
			return (skillDamage * result);
		}
		return 0f;
	}

	// 물리 방어력 구하기.
	private static float GetPhysicalReduction(AttackResultInfo result, ActorStatus victimStatus)
	{
		// Returns the fraction of damage removed, 0 when inputs are missing. The victim's defense
		// uses the attacker's enemyCount, so abilities that scale with enemy count depend on the
		// attacker's situation.
		if (result != null && result.attackerInfo != null && victimStatus != null)
		{
			// 파라메터 증감의 적용 관계
			// AttackPower *= PhysicalDamageRate * DamageRate * SkillPower
			// FinalDamage = AttackPower * PhysicalReduction * specialSkillPower, reduction = 1 - Defense / (Defense + CONST)
			// 데미지 감소율은 소숫점으로 전달된다.

			float victimDefense = GetDefense(victimStatus.basicStat, victimStatus.abil, victimStatus.GetAllBaseAbil(), result.attackerInfo.enemyCount);
			
			// 돌파수치만큼 방어력 깍음
			float penetartionValue = result.attackerInfo.GetAbil(GDE_AbilityType.RatioArmorPenetration);
			
			// Penetration is a percentage cut: 200 defense with 30 penetration becomes 140.
			// isIgnoreDefense then zeroes the value regardless of penetration.
			victimDefense =victimDefense * (1f - (penetartionValue * 0.01f));
			
			// if 방어력 무시면 방어력 0으로 만들기
			if (result.isIgnoreDefense)
			{
				victimDefense = 0f;
			}
			
			// 데미지 감소율
			float ratioDamageReduction = victimStatus.GetAbil(GDE_AbilityType.RatioDamageReduction) * 0.01f;
			// 물리 감면율
			float ratioPhysicalReduction = victimStatus.GetAbil(GDE_AbilityType.RatioPhysicalReduction) * 0.01f;
			
			// Only defense is zeroed by ignore-defense. The victim's general and physical
			// reduction rates still apply in the overload.
			return GetPhysicalReduction(result.attackerInfo.BasicStat.level, victimDefense, ratioDamageReduction, ratioPhysicalReduction);
		}
		return 0f;
	}

	private static float GetPhysicalReduction(int attacker_level, float victim_defense, float victim_ratioDamageReduction, float victim_ratioPhysicalReduction)
	{
		// Reduction = 1 − (1 − D/(D + DFBase + DFRaise × level)) × (1 − damage reduction) × (1 −
		// physical reduction). With D = 140 and the constants summing to 260 at this level,
		// defense removes 0.35; adding a 10% damage reduction gives 1 − 0.65 × 0.9 = 0.415.
		float result = 1f-(1f-(victim_defense / (victim_defense + GameDB.DFBase + GameDB.DFRaise * attacker_level)))
			*(1f-victim_ratioDamageReduction) // 데미지 감소
				*(1f-victim_ratioPhysicalReduction); // 물리 감소
		return result;
	}
	
	// 마법 방어력 구하기.
	private static float GetMagicalReduction(AttackResultInfo result, ActorStatus victimStatus)
	{
		if (result != null && result.attackerInfo != null && victimStatus != null)
		{
			// 파라메터 증감의 적용 관계
			// AttackPower *= MagicalDamageRate * DamageRate * SkillPower
			// FinalDamage = AttackPower * MagicalReduction * specialSkillPower, reduction = 1 - Defense / (Defense + CONST)
			
			float victimResist = GetResist(victimStatus.basicStat, victimStatus.abil, victimStatus.GetAllBaseAbil(), result.attackerInfo.enemyCount);
			
			// 돌파수치만큼 마법방어력 깍음
			float penetartionValue = result.attackerInfo.GetAbil(GDE_AbilityType.RatioArmorPenetration);

			// Resist takes the same armor-penetration percentage as defense; there is no separate
			// magic penetration.
			victimResist =victimResist * (1f - (penetartionValue * 0.01f));
			
			// if 마법 방어력 무시면 마방 0으로 만들기
			if (result.isIgnoreDefense)
			{
				victimResist = 0f;
			}
			
			// 데미지 감소율
			float ratioDamageReduction = victimStatus.GetAbil(GDE_AbilityType.RatioDamageReduction) * 0.01f;
			// 마법 감면율
			float ratioMagicalReduction = victimStatus.GetAbil(GDE_AbilityType.RatioMagicalReduction) * 0.01f;
			
			return GetMagicalReduction(result.attackerInfo.BasicStat.level, victimResist, ratioDamageReduction, ratioMagicalReduction);
		}
		return 0f;
	}
	
	private static float GetMagicalReduction(int attacker_level, float victim_resist, float victim_ratioDamageReduction, float victim_ratioMagicalReduction)
	{
		// Same diminishing-return formula as the physical one, using resist and the RSBase and
		// RSRaise constants.
		float result = 1f-(1f-(victim_resist / (victim_resist + GameDB.RSBase + GameDB.RSRaise * attacker_level)))
			*(1f-victim_ratioDamageReduction) // 데미지 감소
				*(1f-victim_ratioMagicalReduction); // 마법 감소

		return result;
	}
	
	// 흡혈양 구하기.
	private static int GetLifeSteal(ActorLastStat attackerInfo, int finalDamage, float ratioHemostasisSteal, bool isSingleTargetDamage)
	{
		if (attackerInfo != null)
		{
			// 파라메터 증감의 적용 관계
			// LifeSteal = Damage * (LifeStealRate + TimeAddSteal) * StealRate * HealRate
			
			float lifSteal = GetLifeStealRate(attackerInfo.BasicStat, attackerInfo.abil);
			float ratioHeal = GetHealRate(attackerInfo.BasicStat, attackerInfo.abil);
			
			// 흡혈 비율을 단일타겟과 다중타겟에 따라 다르게 적용
			float ratioSkillHemostasisSteal = isSingleTargetDamage ? GameDB.LifeStealSingle : GameDB.LifeStealMulti;
		
			// The steal percentage is the attacker's rate plus the victim's hemostasis value. For
			// example, 1000 damage at 10 + 5 gives 150 before the single- or multi-target factor
			// from GameDB is applied.
			float resultHeal1 = finalDamage * (lifSteal + ratioHemostasisSteal) / 100f * ratioSkillHemostasisSteal; // 흡혈량
			// The attacker's heal rate then boosts the stolen amount: with 20 it is multiplied by
			// 1.2, before rounding to nearest.
			float resultHeal2 = resultHeal1 * ((100f + ratioHeal) / 100f);
			return Mathf.RoundToInt(resultHeal2);
		}
		return 0;
	}
	
	// 흡혈양 구하기.
	public static int GetLifeSteal_ForSkillResult(int _final_damage, float _percent, float ratioHeal)
	{
		float result = (float)_final_damage;
		// Damage × percent × heal bonus, clamped at 0 before rounding.
		result = (result * (_percent / 100f)) * ((100f + ratioHeal) / 100f);
		if (result < 0f) result = 0f;
		return Mathf.RoundToInt(result);
	}
	
	
	// 체력 %회복량 구하기.
	public static int GetHealDamageByMaxHP(int maxHP, float percentage, float ratioHeal, bool isFromSpecialSkill , float specialSkillPower)
	{
		float result = (float)maxHP;
		// A percentage of max HP, boosted by heal rate: 5000 × 10% × 1.2 = 600. A special skill
		// then multiplies that, so 1.5 gives 900.
		result = (result * (percentage / 100f)) * ((100f + ratioHeal) / 100f);
		if(isFromSpecialSkill)
		{
			result *= specialSkillPower;
		}			
		if (result < 0f) result = 0f;
		return Mathf.RoundToInt(result);
	}
	
	// 방어력 %회복량 구하기.
	public static int GetHealDamageByDefense(float defense, float percentage, float ratioHeal , bool isFromSpecialSkill , float specialSkillPower)
	{
		float result = (float)defense;
		// The same formula built on a defense value instead of max HP.
		result = (result * (percentage / 100f)) * ((100f + ratioHeal) / 100f);
		if(isFromSpecialSkill)
		{
			result *= specialSkillPower;
		}		
		if (result < 0f) result = 0f;
		return Mathf.RoundToInt(result);
	}
	
	// 데미지 %회복량 구하기.
	public static int GetHealDamageByDamage(float damage, float percentage, float ratioHeal)
	{
		float result = damage;
		// The same formula built on a damage value, with no special-skill factor.
		result = (result * (percentage / 100f)) * ((100f + ratioHeal) / 100f);

		if (result < 0f) result = 0f;
		return Mathf.RoundToInt(result);
	}

	// 반사량 구하기.
	public static int GetReflectionDamage(int finalDamage, Actor victim)
	{
		int result = 0;
		
		if (null != victim)
		{
			// The victim's DamageReflection ability and the first matching affect's parameter are
			// summed as a percentage. This dereferences victim.actorAffect without a null check.
			float ratioReflection = victim.actorStatus.GetAbil(GDE_AbilityType.DamageReflection);
			float affectParam = 0f;
			Affect affect = victim.actorAffect.FindAffect_ByConditionType(GDE_ConditionType.DamageReflection);
			if (affect != null) affectParam = affect.affect_script.AffectConditionParam;
			float maxParam = ratioReflection + affectParam;
			
			if(maxParam > 0)
			{
				// The int cast truncates instead of rounding: 333 damage at 15% gives 49.95, which
				// becomes 49. A non-positive total leaves 0.
				result = (int)(finalDamage * maxParam/100);
			}
			
		}
		
		return result;
	}

	#endregion
	
	#region 에너지 계산

	// 평타 공격 적중시
	public static float GetEnergyRegen_NormalAttack(Actor attacker)
	{
		if (null != attacker && attacker.classScript != null)
		{
			// Uses the attacker's live status and class. A missing class gives 0, and negative
			// results are clamped to 0.
			float ratioEnergyRegen = GetEnergyRegenRate(attacker.actorStatus.basicStat, attacker.actorStatus.abil);
			float result = GetEnergyRegen_NormalAttack(attacker.classScript.NormalAttackRegen, ratioEnergyRegen);
			if (result < 0f) result = 0f;
			return result;
		}
		return 0f;
	}

	// 에너지 보충. 평타.
	public static float GetEnergyRegen_NormalAttack(float normalAttackRegen, float ratioEnergyRegen)
	{
		// Base regen scaled by the energy-regen percentage: 10 at 20 gives 12.
		return normalAttackRegen * ((100f + ratioEnergyRegen) / 100f);
	}

	// 공격을 맞았을 때
	public static float GetEnergyRegen_Struck(Actor victim, int struckDamage)
	{
		if (null != victim && victim.classScript != null)
		{
			float ratioEnergyRegen = GetEnergyRegenRate(victim.actorStatus.basicStat, victim.actorStatus.abil);
			// Uses basicStat.maxHP directly, not the ability-adjusted GetMaxHP.
			int maxHP = victim.actorStatus.basicStat.maxHP;
			
			float result = GetEnergyRegen_Struck(victim.classScript.HPLossRegen, struckDamage, maxHP, ratioEnergyRegen);
			
			if (result < 0f) result = 0f;
			
			return result;
		}
		return 0f;
	}

	// 에너지 보충. 공격을 맞음.
	public static float GetEnergyRegen_Struck(float hpLossRegen, int struckDamage, int maxHP, float ratioEnergyRegen)
	{
		// Unlike the other regen formulas, this result is not divided by 100. Regen 10, damage
		// 500, maxHP 5000 and ratio 0 give 10 × 500 / 5000 × 100 = 100.
		return hpLossRegen * struckDamage / maxHP * (100f + ratioEnergyRegen);
	}

	// 에너지 보충. 틱마다.
	public static float GetEnergyRegen_Tick(Actor actor)
	{
		if (null != actor && actor.classScript != null)
		{
			float ratioEnergyRegen = GetEnergyRegenRate(actor.actorStatus.basicStat, actor.actorStatus.abil);
			float result = GetEnergyRegen_Tick(actor.classScript.TimeRegen, ratioEnergyRegen);
			if (result < 0f) result = 0f;
			return result;
		}
		return 0f;
	}

	public static float GetEnergyRegen_Tick(float timeRegen, float ratioEnergyRegen)
	{
		// Same scaling as normal-attack regen: base × (100 + ratio)/100.
		return timeRegen * (100f + ratioEnergyRegen) / 100f;
	}

	// 에너지볼 드랍 여부. 드랍은 콜러에서 수행한다.
	public static bool IsDropEnergyBall()
	{
		int range_50 = RandomizerBattle.Rand_Percentage();
		// Returns true when the percentage roll is at or below 50; the caller spawns the ball.
		if (range_50 <= 50) //항상 50%
		{
			return true;
		}
		return false;
	}

	// 에너지 보충. 누군가 죽였을 때마다.
	public static float GetEnergyRegen_Kill(Actor attacker)
	{
		if (null != attacker && attacker.classScript != null)
		{
			float ratioEnergyRegen = GetEnergyRegenRate(attacker.actorStatus.basicStat, attacker.actorStatus.abil);
			// The variant taking an Actor reads its live status and class script.
			float result = GetEnergyRegen_Kill(attacker.classScript.KillRegen, ratioEnergyRegen);
			if (result < 0f) result = 0f;
			return result;
		}
		return 0f;
	}

	public static float GetEnergyRegen_Kill(ActorLastStat attackerInfo)
	{
		if (attackerInfo != null && attackerInfo.actorClass != null)
		{
			float ratioEnergyRegen = GetEnergyRegenRate(attackerInfo.BasicStat, attackerInfo.abil);
			// The snapshot variant reads actorClass from the ActorLastStat and returns 0 when it
			// is missing.
			float result = GetEnergyRegen_Kill(attackerInfo.actorClass.KillRegen, ratioEnergyRegen);
			if (result < 0f) result = 0f;
			return result;
		}
		return 0f;
	}

	// 에너지볼의 드랍율은 50퍼이다.
	public static float GetEnergyRegen_Kill_With_EnergyBall_DropRatio(ActorLastStat attackerInfo)
	{
		float damage = GameCalculation.GetEnergyRegen_Kill(attackerInfo);
		if (damage > 0)
		{
			// Returns half of the kill regen, and 0 when the regen is not positive.
			float dropRatio = 0.5f;
			float result = damage * dropRatio;
			return result;
		}
		return 0f;
	}

	// 에너지 보충. 킬 보상.
	public static float GetEnergyRegen_Kill (float killRegen, float ratioEnergyRegen)
	{
		// Same percentage scaling as the other regen helpers.
		return killRegen * ((100f + ratioEnergyRegen) / 100f);
	}
	
	public static int GetHPRegen_NextState(Actor actor)
	{
		if (null != actor)
		{
			int maxHp = actor.actorStatus.basicStat.maxHP;
			
			// 다음 단계 회복량에 회복 능력치 반영
			float min = GameDB.MinHealthRestore * maxHp * 0.01f;
			// The restore range is a percentage of basicStat.maxHP: 4000 HP with a range of 10 to
			// 20 gives 400 to 800. A heal rate of 25 then turns that into 500 to 1000, rounded.
			float max = GameDB.MaxHealthRestore * maxHp * 0.01f;
			float result = (float)RandomizerBattle.FRand (min, max);
			float ratioHeal = GetHealRate(actor.actorStatus.basicStat, actor.actorStatus.abil);
			return Mathf.RoundToInt(result * (100f + ratioHeal) * 0.01f);
		}
		return 0;
	}
	
	// 에너지 보상. 다음 스테이지 시작시.
	public static float GetEnergyRegen_NextStage(Actor actor)
	{
		if (null != actor)
		{
			// A random amount within the GameDB range, scaled by the energy-regen percentage and
			// clamped at 0.
			float result = (float)RandomizerBattle.FRand(GameDB.MinEnergyRestore, GameDB.MaxEnergyRestore);
			float ratioEnergyRegen = GetEnergyRegenRate(actor.actorStatus.basicStat, actor.actorStatus.abil);
			result = result * (100f + ratioEnergyRegen) / 100f;
			return (result < 0f) ? 0f : result;
		}
		return 0f;
	}

	#endregion

	#region 어펙트

	public static bool IsApplyAffect(int affect_prob)
	{
		int rand = RandomizerBattle.Rand_Percentage();
		// The affect applies when the roll is at or below affect_prob, so a larger probability
		// applies more often.
		if (rand <= affect_prob) return true;
		return false;
	}

	#endregion


	#region 연출용 숫자를 만드는부분

	/// <summary>
	/// 데미지가 들어간당.
	/// </summary>
	private static void SetCombatPoint(AttackResultInfo result, Actor victim)
	{
		// Recomputes the same element and position factors GetFinalDamage used, then splits the
		// finished finalDamage into display portions; it does not change finalDamage.
		if (result != null && null != victim && result.attackerInfo != null)
		{
			GDE_ActorElement attackerElement = result.attackerInfo.actorElementType;
			GDE_ActorElement victimElement = victim.actorScript.ElementType;

			float damageRate = GetElementBonusDamage(result.curAttackInfo, victim, result.isIgnoreElement, result.isSkipElementPenalty);
			
			result.elementBonusDamage = FindElementBonusDamage(result.finalDamage, damageRate);
			result.elementBonusReduction = FindElementBonusReduction(result.finalDamage, damageRate);
			
			// 포지션에 따른 보너스 증가
			float positionBonusDamage = GetPositionBonusDamage(result.attackerInfo);
			// 포지션에 따른 보너스 감소
			float positionBonusReduction = GetPositionBonusReduction(victim.actorStatus);
			result.positionBonusDamage = FindPositionBonusDamage(result.finalDamage, positionBonusDamage);
			result.positionBonusReduction = FindPositionBonusReduction(result.finalDamage, positionBonusReduction);
		}
	}
	
	// 속성 상성에 따른 보너스 데미지.
	public static int FindElementBonusDamage(int finalDamage, float elelementBonus)
	{
		if (elelementBonus > 1f)
		{
			// Recovers the part caused by the bonus by undoing the factor: 1200 at 1.2 gives 1000
			// × 0.2 = 200. A factor of 1 or below gives 0.
			return Mathf.RoundToInt((finalDamage / elelementBonus) * (elelementBonus - 1f));
		}
		return 0;
	}
	
	// 속성 상성에 따른 보너스 감소 데미지.
	public static int FindElementBonusReduction(int finalDamage, float elelementBonus)
	{
		if (elelementBonus < 1f)
		{
			// The part lost to a penalty, measured against the undivided value: 800 at 0.8 gives
			// 1000 × 0.2 = 200.
			return Mathf.RoundToInt((finalDamage / elelementBonus) * (1f - elelementBonus));
		}
		return 0;
	}
	
	//포지션에 따른 보너스 량
	public static int FindPositionBonusDamage(int finalDamage, float positionBonusDamage)
	{
		if (positionBonusDamage >= 1.0f)
		{
			// A factor of exactly 1 passes the >= test but yields 0, so neutral positions show no
			// bonus.
			return Mathf.RoundToInt((finalDamage / positionBonusDamage) * ((float)positionBonusDamage - 1.0f));
		}
		return 0;
	}
	
	
	
	//포지션에 따른 보너스 감소
	public static int FindPositionBonusReduction(int finalDamage, float positionBonusReduction)
	{
		if (positionBonusReduction <= 1.0f)
		{
			// A factor of exactly 1 likewise yields 0. The portion is measured against the value
			// before the reduction.
			return Mathf.RoundToInt((finalDamage / positionBonusReduction) * (1 - ((float)positionBonusReduction)));
		}
		return 0;
	}

	// 액터 조합시 액터의 경험치를 구한다.
	// growup_actor_elem: 성장할 액터의 속성.
	// material_actor_elem: 재료가 되는 액터의 속성
	// materialExp: 재료가 되는 액터의 경험치
	// materialLevel: 재료가 되는 액터의 레벨
	// return: 조합 후, 성장하는 액터가 얻게 될 경험치
	//  조합경험치 = 재료액터의 보유경험치 * (1 + (재료액터의 레벨－1) / CombineExpPerLevel) * ((속성이 다른 경우: 1) or (속성이 같은 경우: 1.5))
	public static int GetActorCombineExp(GDE_ActorElement growup_actor_elem, GDE_ActorElement material_actor_elem, int materialExp, int materialLevel)
	{
		// Experience grows with the material's level: 1000 exp at level 11, with
		// CombineExpPerLevel at 10, gives 1000 × 2 = 2000.
		float result = materialExp *  (1 + (materialLevel - 1) / GameDB.CombineExpPerLevel);
		
		// 성장액터의 속성과 재료액터의 속성이 같은 경우 경험치 50% 추가 획득
		if (growup_actor_elem > GDE_ActorElement.None && growup_actor_elem < GDE_ActorElement.End)
		{
			if (growup_actor_elem == material_actor_elem)
			{
				result *= 1.5f;
			}
		}
		return Mathf.RoundToInt(result);
	}
	#endregion

	#region 액터 전투력과 능력치 계산

	/// <summary>
	/// The call order matters here: SetDefaultStat fills _basicStat, Apply accumulates the totals,
	/// the overall stats are read from the result, and Clear runs before returning. The
	/// energy-regen slot of Apply receives 0.0f.
	/// </summary>
	public static float GetCombatPower(GDS_ClientDefine.GDS_Actor _actor_script, int _level, 
	                                    int _trans_level, int _trans_count,
	                                    AwakeInfo[] _awake_array, 
	                                    RuneAbilityInfo[] _equip_rune_abil_array, 
	                                    AccessoryAbilityInfo[] _equip_accessory_abil_array, 
	                                    float _infield_ratio_attack_power = 0.0f, float _infield_ratio_magic_power = 0.0f, float _infield_ratio_max_hp = 0.0f, 
	                                    float _infield_ratio_energy_regen = 0.0f, float _infield_ratio_defense = 0.0f, float _infield_ratio_resist = 0.0f)
	{
		// 기본 정보 설정
		Helper_Actor.SetDefaultStat(ref _basicStat, _level, _trans_level, _actor_script);
						
		// 총합 계산. (각성/룬/장신구는 물론이고, 진형에서의 AD/ 방어력,
		// 배율 파라메터에 영향을 많이 받게 되었기 때문에, 추가해 주어야 한다.)
		_totalAbility.Apply(_actor_script, _level, _awake_array, _equip_rune_abil_array, _equip_accessory_abil_array
		                   , _trans_count, _infield_ratio_attack_power, _infield_ratio_magic_power, _infield_ratio_max_hp
		                   , 0.0f
		                   , _infield_ratio_defense
		                   , _infield_ratio_resist);
		// 전투력 계산.
		float power = GetCombatPower(_basicStat, _totalAbility.total_ability, _totalAbility.GetAllBaseAbil(), 0);

		// Clear.
		_totalAbility.Clear();
		
		return power;
	}
	
	/// <summary>
	/// Combat power is a weighted sum of derived stats using the GameDB.CombatConst weights, plus a
	/// fixed adjustment. A null stat or dictionary gives 0.
	/// </summary>
	public static float GetCombatPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> _abil, float ratioAllBase, int enemyCount)
	{
		float result = 0f;
		
		if (null != basicStat && null != _abil)
		{
			// AD
			float attackPower = GetAttackPower(basicStat, _abil, ratioAllBase, enemyCount);
			float bonusAttackPower = attackPower * GameDB.CombatConst.AttackPower;
			result += bonusAttackPower;
			
			// MP
			float magicPower = GetMagicPower(basicStat, _abil, ratioAllBase);
			float bonusMagicPower = magicPower * GameDB.CombatConst.MagicPower;
			result += bonusMagicPower;
			
			// Critical
			float critRate = GetCriticalRate(basicStat, _abil, ratioAllBase);
			// Only the crit chance above the base-agility portion counts, so agility gained
			// through ratios still adds power. The 100 cap in GetCriticalRate applies before this
			// subtraction.
			float bonusCritRate = (critRate - basicStat.agility * GameDB.AgiCrit) * GameDB.CombatConst.RatioCritical;
			result += bonusCritRate;
			
			// Critical Damage
			float critDamRate = GetCriticalDamageRate(basicStat, _abil);
			// Only bonus crit damage above the base criticalDamage is weighted.
			float bonusCritDamRate = (critDamRate - basicStat.criticalDamage) * GameDB.CombatConst.RatioCritiDamage;
			result += bonusCritDamRate;
			
			// Haste
			float hasteRate = GetHasteRate(basicStat, _abil);
			float bonusHasteRate = hasteRate * GameDB.CombatConst.RatioHaste;
			result += bonusHasteRate;
			
			// 명중
			float hitRate = GetHitRate(basicStat, _abil);
			float bonusHitRate = hitRate * GameDB.CombatConst.RatioHit;
			result += bonusHitRate;
			
			// 방어력
			float defense = GetDefense(basicStat, _abil, ratioAllBase, enemyCount);
			float bonusDefense = defense * GameDB.CombatConst.Defense;
			result += bonusDefense;
			
			// 마법저항
			float resist = GetResist(basicStat, _abil, ratioAllBase, enemyCount);
			float bonusResist = resist * GameDB.CombatConst.Resist;
			result += bonusResist;
			
			// 체력
			float maxHP = GetMaxHP(basicStat, _abil, ratioAllBase, enemyCount);
			float bonusMaxHP = maxHP * GameDB.CombatConst.MaxHP;
			result += bonusMaxHP;
			
			// 회피
			float dodgeRate = GetDodgeRate(basicStat, _abil, ratioAllBase);
			// Dodge counts only what exceeds the base dodge rate plus the base-agility portion.
			// The DodgeMax cap is applied before the subtraction.
			float bonusDodgeRate = (dodgeRate - basicStat.dodgeRate - basicStat.agility * GameDB.AgiDodge) * GameDB.CombatConst.RatioDodge;
			result += bonusDodgeRate;
			
			// 체력회복
			float healRate = GetHealRate(basicStat, _abil);
			float bonusHealRate = healRate * GameDB.CombatConst.RatioHeal;
			result += bonusHealRate;

			// 기력회복
			float energyRegen = GetEnergyRegenRate(basicStat, _abil);
			// Energy regen is weighted as (100 + ratio), so even a zero ratio contributes 100 ×
			// weight.
			float bonusEnergyRegen = (100f + energyRegen) * GameDB.CombatConst.RatioEnergyRegen;
			result += bonusEnergyRegen;
			
			// 생명력흡수
			float lifeSteal = GetLifeStealRate(basicStat, _abil);
			float bonusLifeSteal = lifeSteal * GameDB.CombatConst.RatioLifeSteal;
			result += bonusLifeSteal;
			
			// 전투력 보정
			
			result += GameDB.CombatConst.AdjustBattlePower;
		}
		
		return result;
	}
	#endregion
	#region 스카웃된 액터 액터 스크립트에서 받아 계산하는 로직
	// Strength
	public static float GetBaseStrength(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		// Base + per-level increase + transform bonus: base 50, increase 3 at level 10, and 2
		// transform levels at 5 each give 50 + 30 + 10 = 90.
		return _actor_script.BaseStrenth + _actor_script.IncStrenth * iLevel + GetTransStat(_actor_script.TransIncStrenth, _trans_level);
	}
	
	// Agility
	public static float GetBaseAgility(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		// The same base + per-level + transform formula as strength, using the agility columns.
		return _actor_script.BaseAgility + _actor_script.IncAgility * iLevel + GetTransStat(_actor_script.TransIncAgility, _trans_level);
	}
	
	// Inelligence
	public static float GetBaseInteligence(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		return _actor_script.BaseInteligence + _actor_script.IncInteligence * iLevel + GetTransStat(_actor_script.TransIncInteligence, _trans_level);
	}
	
	// Stamina
	public static float GetBaseStamina(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		return _actor_script.BaseStamina + _actor_script.IncStamina * iLevel + GetTransStat(_actor_script.TransIncStamina, _trans_level);
	}
	
	// Defense
	public static float GetBaseDefense(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		return _actor_script.BaseDefense + _actor_script.IncDefense * iLevel + GetTransStat(_actor_script.TransIncDefense, _trans_level);
	}
	
	// Resist
	public static float GetBaseResist(int iLevel, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_level)
	{
		// The same formula again; all six base-stat helpers differ only in the script columns they
		// read.
		return _actor_script.BaseResist + _actor_script.IncResist * iLevel + GetTransStat(_actor_script.TransIncResist, _trans_level);
	}
	#endregion
	#region 변신등급에 따른 기본 스탯 보정치 계산

	// 변신 등급에 따라 기본 스테이터스에 반영하는 보정치
	private static float GetTransStat(float _trans_stat, int _trans_level)
	{
		float result = 0f;
		
		if(_trans_level > 4)
		{
			// Above transform level 4, each extra level adds the per-level value scaled by
			// GameDB.Trans3AbilityCorrection. For example, 5 per level at level 6 gives 20 + 5 ×
			// correction × 2.
			result = _trans_stat * 4 + _trans_stat * GameDB.Trans3AbilityCorrection * (_trans_level - 4);
		}
		else
		{
			// Up to level 4 the bonus grows linearly: 5 per level at level 3 gives 15. Level 0
			// gives 0.
			result = _trans_stat * _trans_level;
		}

		return result;
	}

	#endregion


	#region 능력치 계산. private 인 것은 모두 base를 파라메터로 한다.
	#region 능력치 기초
	public static float GetRuneAbility(float finalAbilValue, float _incAbility, int enchant_level, float _max_enchant_abil)
	{
		// The maximum-enchant scale applies only at enchant level 15 exactly. For example, (10 + 2
		// × 15) × 1.5 = 60; any other level uses 1.
		float maxEnchantScale = enchant_level == 15 ? _max_enchant_abil : 1f;
		return (finalAbilValue + _incAbility * enchant_level) * maxEnchantScale;
	}

	public static float GetAccAbility(float finalAbilValue, float _incAbility, int enchant_level)
	{
		// Accessories grow linearly with enchant level and have no maximum-level scale.
		return (finalAbilValue + _incAbility * enchant_level);
	}

	public static float FinalStrength(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float add = abil[GDE_AbilityType.AddStrength];
			float ratio = abil[GDE_AbilityType.RatioStrength];
			// Base × all-base ratio × own ratio + flat add: 100 with 10 and 20 and add 5 gives 100
			// × 1.1 × 1.2 + 5 = 137. Missing inputs give 1, not 0.
			return basicStat.strength * (1f + (ratioAllBase/100f)) * (1f + (ratio / 100f)) + add;
		}
		return 1f;
	}
	
	public static float FinalAgility(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float add = abil[GDE_AbilityType.AddAgility];
			float ratio = abil[GDE_AbilityType.RatioAgility];
			// Same shape as strength. This feeds crit, dodge and the agility-based attack add-on.
			return basicStat.agility * (1f + (ratioAllBase/100f)) * (1f + (ratio / 100f)) + add;
		}
		return 1f;
	}
	
	public static float FinalInteligence(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float add = abil[GDE_AbilityType.AddInteligence];
			float ratio = abil[GDE_AbilityType.RatioInteligence];
			return basicStat.inteligence * (1f + (ratioAllBase/100f)) * (1f + (ratio / 100f)) + add;
		}
		return 1f;
	}
	
	public static float FinalStamina(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float add = abil[GDE_AbilityType.AddStamina];
			float ratio = abil[GDE_AbilityType.RatioStamina];
			return basicStat.stamina * (1f + (ratioAllBase/100f)) * (1f + (ratio / 100f)) + add;
		}
		return 1f;
	}
	#endregion

	#region 액터 기본 능력치 계산
	// MaxHP를 의존도에 따라 구하기.
	private static float GetBaseRatioMaxHP(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float sta = FinalStamina(basicStat, abil, ratioAllBase);

			float ratio = abil[GDE_AbilityType.RatioMaxHP];

			// Final stamina × StaMaxHP × (1 + RatioMaxHP/100). This is also the base for the
			// HP-based add-ons in attack, defense and resist.
			return sta * GameDB.StaMaxHP * (1f + (ratio / 100f)); // 체력 의존도
		}
		return 0f;
	}
	
	// AP를 의존도에 따라 구하기.
	private static float GetBaseRatioAttackPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float str = FinalStrength(basicStat, abil, ratioAllBase);
			
			float ratio = abil[GDE_AbilityType.RatioAttackPower];
			
			return str * GameDB.StrAP * (1f + (ratio / 100f)); // 힘 의존도
		}
		return 0f;
	}

	// MP를 의존도에 따라 구하기.
	private static float GetBaseRatioMagicPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float inte = FinalInteligence(basicStat, abil, ratioAllBase);
			
			float ratio = abil[GDE_AbilityType.RatioMagicPower];
			
			return inte * GameDB.IntMP * (1f + (ratio / 100f)); // 지능 의존도
		}
		return 0f;
	}
	
	// Defense를 의존도에 따라 구하기.
	private static float GetBaseRatioDefense(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase, int enemyCount)
	{
		if (null != basicStat && null != abil)
		{
			// A negative enemy count is treated as 0.
			int _enemyCount = (enemyCount < 0)? 0 : enemyCount;
			
			float str = FinalStrength(basicStat, abil, ratioAllBase);
			
			float enemyRatio = Mathf.Round(abil [GDE_AbilityType.RatioDefenseByEnemyCount]);
			
			// The per-enemy ratio is rounded to a whole percent first. For example, RatioDefense
			// 10 with 3 enemies at 4 each gives 22%.
			float ratio =  abil [GDE_AbilityType.RatioDefense] + _enemyCount * enemyRatio; // 몇 %?
			
			// Raw defense plus the strength contribution, then scaled by that percentage.
			return (basicStat.defense + str * GameDB.StrDefense) * (1f + (ratio / 100f));// 물리방어/ 전체비율
		}
		return 0f;
	}
	
	// Resist를 의존도에 따라 구하기.
	private static float GetBaseRatioResist(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{		
			float inte = FinalInteligence(basicStat, abil, ratioAllBase);
			
			float ratio = abil[GDE_AbilityType.RatioResist];
			
			// Raw resist plus the intelligence contribution, scaled only by RatioResist; enemy
			// count does not affect it.
			return (basicStat.resist + inte * GameDB.IntResist) * (1f + (ratio / 100f));// 마법방어/ 전체비율
		}
		return 0f;
	}
	#endregion

	public static int GetMaxHP(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase, int enemyCount)
	{
		if (null != basicStat && null != abil)
		{
			// 체력 의존도 * %
			float stamina_ratio = GetBaseRatioMaxHP(basicStat, abil, ratioAllBase);
			// 방어 의존도
			float defense_ratio = GetBaseRatioDefense(basicStat, abil, ratioAllBase, enemyCount);
				
			float addAmount = abil[GDE_AbilityType.AddMaxHP]; // + 추가
			// The defense-based add-on is a percentage of base defense, rounded before summing;
			// the total is then rounded to an int.
			float addAmountByDefense = Mathf.Round(defense_ratio * abil[GDE_AbilityType.AddMaxHPByDefense] / 100f);
			
			return Mathf.RoundToInt(stamina_ratio + addAmount + addAmountByDefense);
		}
		return 0;
	}

	public static float GetAttackPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase, int enemyCount)
	{
		if (null != basicStat && null != abil)
		{
			// 힘 의존도 * %
			float power_ratio = GetBaseRatioAttackPower(basicStat, abil, ratioAllBase);
			// 방어 의존도
			float defense_ratio = GetBaseRatioDefense(basicStat, abil, ratioAllBase, enemyCount);
			// 체력 의존도
			float stamina_ratio = GetBaseRatioMaxHP(basicStat, abil, ratioAllBase);
			// 체력이 모자른 수치
			float lossHP_ratio = (1f - ((float)basicStat.curHP / (float)basicStat.maxHP)) * 100f;

			float addAmount = abil[GDE_AbilityType.AddAttackPower];
			float addAmountByDefense = Mathf.Round(defense_ratio * abil[GDE_AbilityType.AddAttackPowerByDefense] / 100f);
			float addAmountByMaxHP = Mathf.Round(stamina_ratio * abil[GDE_AbilityType.AddAttackpowerByMaxHP] / 100f);
			float addAmountByAgility = Mathf.Round(FinalAgility(basicStat, abil, ratioAllBase) * abil[GDE_AbilityType.AddAttackPowerByAgility] / 100f);
			float ratioBuff = abil[GDE_AbilityType.RatioBuffAttackPower];

			// Lost-HP percent × AddAttackpowerByLostHP becomes a further percentage: 40 × 0.5
			// gives 20, a ×1.2 factor.
			float ratioLostHP = lossHP_ratio * abil[GDE_AbilityType.AddAttackpowerByLostHP];

			// Flat parts are summed first, then the buff percentage and the lost-HP percentage
			// multiply the whole.
			return (power_ratio + addAmount + addAmountByDefense + addAmountByMaxHP + addAmountByAgility) * (1f + (ratioBuff / 100f)) * (1f + ratioLostHP / 100f);
		}
		return 0f;
	}

	public static float GetMagicPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			// 지력 의존도 * %
			float power_ratio = GetBaseRatioMagicPower(basicStat, abil, ratioAllBase);
			// 마력 의존도
			float resist_ratio = GetBaseRatioResist(basicStat, abil, ratioAllBase);
				
			float addAmount = abil[GDE_AbilityType.AddMagicPower];
			float addAmountByresist = Mathf.Round(resist_ratio * abil[GDE_AbilityType.AddMagicPowerByResist] / 100f);
			float ratioBuff = abil[GDE_AbilityType.RatioBuffMagicPower];
			
			// Intelligence-based power plus flat and resist-based add-ons, scaled by the magic
			// buff.
			return (power_ratio + addAmount + addAmountByresist) * (1f + (ratioBuff / 100f));
		}
		return 0f;
	}

	public static float GetCriticalRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float fFinalAgility = FinalAgility(basicStat, abil, ratioAllBase);
			float ratio = abil[GDE_AbilityType.RatioCritical];
			// Agility × AgiCrit plus the crit ratio, capped at 100 with no lower bound.
			float resultRate = fFinalAgility * GameDB.AgiCrit + ratio;
			if (resultRate > 100f) resultRate = 100f;
			return resultRate;
		}
		return 0f;
	}

	public static float GetDefense(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase, int enemyCount)
	{
		if (null != basicStat && null != abil)
		{
			// 방어 의존도 * %
			float defense_ratio = GetBaseRatioDefense(basicStat, abil, ratioAllBase, enemyCount);
			// 마력 의존도
			float resist_ratio = GetBaseRatioResist(basicStat, abil, ratioAllBase);
			// 체력 의존도
			float stamina_ratio = GetBaseRatioMaxHP(basicStat, abil, ratioAllBase);
				
			float addAmount = abil[GDE_AbilityType.AddDefense];
			float addAmountByResist = Mathf.Round(resist_ratio * abil[GDE_AbilityType.AddDefenseByResist] / 100f);
			float addAmountByMaxHP = Mathf.Round(stamina_ratio * abil[GDE_AbilityType.AddDefenseByMaxHP] / 100f);
			float ratioBuff = abil[GDE_AbilityType.RatioBuffDefense];
			
			// Defense combines base defense with rounded add-ons from resist and HP, then applies
			// the defense buff.
			return (defense_ratio + addAmount + addAmountByResist + addAmountByMaxHP) * (1f + (ratioBuff / 100f)); ;
		}
		return 0f;
	}

	public static float GetResist(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase, int enemyCount)
	{
		if (null != basicStat && null != abil)
		{
			// 마력 의존도 * %
			float resist_ratio = GetBaseRatioResist(basicStat, abil, ratioAllBase);
			// 방어 의존도
			float defense_ratio = GetBaseRatioDefense(basicStat, abil, ratioAllBase, enemyCount);
			// 체력 의존도
			float stamina_ratio = GetBaseRatioMaxHP(basicStat, abil, ratioAllBase);
				
			float addAmount = abil[GDE_AbilityType.AddResist];
			float addAmountByDefense = Mathf.Round(defense_ratio * abil[GDE_AbilityType.AddResistByDefense] / 100f);
			float addAmountByMaxHP = Mathf.Round(stamina_ratio * abil[GDE_AbilityType.AddResistByMaxHP] / 100f);
			float ratioBuff = abil[GDE_AbilityType.RatioBuffResist];
			
			// The mirror of GetDefense: base resist with rounded add-ons from defense and HP, then
			// the resist buff.
			return (resist_ratio + addAmount + addAmountByDefense + addAmountByMaxHP) * (1f + (ratioBuff / 100f));
		}
		return 0f;
	}

	public static float GetCriticalDamageRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float add = abil[GDE_AbilityType.RatioCritDamage];
			// A percentage multiplier used by GetCriticalDamage, where 100 would mean no extra
			// damage.
			return basicStat.criticalDamage + add;
		}
		return 1f;
	}

	public static float GetHasteRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioHaste];
			return ratio;
		}
		return 1f;
	}

	public static float GetDodgeRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil, float ratioAllBase)
	{
		if (null != basicStat && null != abil)
		{
			float finalAgility = FinalAgility(basicStat, abil, ratioAllBase);
			float ratio = abil[GDE_AbilityType.RatioDodge];
			// The base dodge rate plus the dodge ratio and the agility contribution, capped at
			// GameDB.DodgeMax.
			float resultRate = basicStat.dodgeRate + (ratio + finalAgility * GameDB.AgiDodge);
			if (resultRate > GameDB.DodgeMax) resultRate = GameDB.DodgeMax;
			return resultRate;
		}
		return 1f;
	}

	public static float GetHitRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioHit];
			return basicStat.hitRate + ratio;
		}
		return 1f;
	}

	public static float GetMoveSpeedRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioMoveSpeed];
			return ratio;
		}
		return 1f;
	}

	public static float GetMoveSpeed(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioMoveSpeed];
			// Base move speed scaled by the ratio percentage; GetMoveSpeedRate above returns only
			// that raw ratio.
			return (basicStat.moveSpeed * (1f + (ratio / 100f)));
		}
		return 1f;
	}

	public static float GetLifeStealRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioLifeSteal];
			return ratio;
		}
		return 1f;
	}

	/// <summary>
	/// Adds the general and physical damage ratios. Callers convert the sum with (100 + rate)/100.
	/// </summary>
	public static float GetPhysicalDamageRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio1 = abil[GDE_AbilityType.RatioDamage];
			float ratio2 = abil[GDE_AbilityType.RatioPhysicalDamage];
			return ratio1 + ratio2;
		}
		return 1f;
	}

	public static float GetMagicalDamageRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio1 = abil[GDE_AbilityType.RatioDamage];
			float ratio2 = abil[GDE_AbilityType.RatioMagicalDamage];
			return ratio1 + ratio2;
		}
		return 1f;
	}

	/// <summary>
	/// Like the other single-key getters here, it returns 1 when either input is null. Callers
	/// treat that as a 1% value, not a neutral 0.
	/// </summary>
	public static float GetHealRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioHeal];
			return ratio;
		}
		return 1f;
	}

	public static float GetEnergyRegenRate(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioEnergyRegen];
			return ratio;
		}
		return 1f;
	}

	public static float GetRatioBuffElement(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioBuffElement];
			return ratio;
		}
		return 1f;
	}
	public static float GetRatioArmorPenetration(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioArmorPenetration];
			return ratio;
		}
		return 1f;
	}
	
	/// <summary>
	/// Returns the percentage used by GetFinalDamage_Contents to raise damage in PvP.
	/// </summary>
	public static float GetPvPRatioDamage(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.PvPRatioDamage];
			return ratio;
		}
		return 1f;
	}
	/// <summary>
	/// Returns the percentage used by GetFinalDamage_Contents to lower damage in PvP.
	/// </summary>
	public static float GetPvPRatioDamageReduction(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.PvPRatioDamageReduction];
			return ratio;
		}
		return 1f;
	}

	public static float GetRatioResistCritical(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioResistCritical];
			return ratio;
		}
		return 1f;
	}


	public static float GetRatioCritDamReduction(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioCritDamReduction];
			return ratio;
		}
		return 1f;
	}


	public static float GetPhysicSkillPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.PhysicSkillPower];
			return ratio;
		}
		return 1f;
	}

	public static float GetMagicSkillPower(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.MagicSkillPower];
			return ratio;
		}
		return 1f;
	}
	
	public static float GetRatioResistCCReduction(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioResistCCReduction];
			return ratio;
		}
		return 1f;
	}
	/// <summary>
	/// Like every getter in this region, it indexes abil directly, so the dictionary must contain
	/// the key or the lookup throws.
	/// </summary>
	public static float GetRatioResistDispell(ActorBasicStat basicStat, Dictionary<GDE_AbilityType, float> abil)
	{
		if (null != basicStat && null != abil)
		{
			float ratio = abil[GDE_AbilityType.RatioResistDispell];
			return ratio;
		}
		return 1f;
	}
	#endregion
}
