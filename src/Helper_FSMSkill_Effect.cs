/*
 * Turns battle-wide skill presentation on and off: active-skill materials on enemies and players,
 * screen darkening, a post-effect blur, and pausing other actors while one casts. Each routine
 * walks the stage's Enemy and Player lists and skips actors that are null or inactive in the
 * hierarchy. Material_Start, Material_Stop, the dark change and the blur proceed only when
 * IsAbleSkillEffect allows. Struck highlighting works in two steps: Reserve flags a victim, and
 * Material_Stop_ForStruck_of_SpecialSkill later applies the material to flagged victims and
 * removes the flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Helper_FSMSkill_Effect
{
	//==========================================================
	// LOGIC
	//==========================================================
	static bool IsValidActor(Actor hero)
	{
		return ((null != hero) && hero.gameObject.activeInHierarchy);
	}

	static bool IsAbleSkillEffect(Actor owner)
	{
		return false;
	}

	static bool IsAbleStruckOfSkillEffect(Actor victim)
	{
		// Struck highlighting needs screen effects enabled globally and a victim that is active
		// and allows it.
		return (ScreenEffectMgr.useScreenEffect && IsValidActor(victim) && victim.IsUsableStruckOfActiveSkillEffect());
	}

	/// <summary>
	/// Unlike Material_Start, it has no gate and no exceptions: every valid enemy and player gets
	/// the active-skill material.
	/// </summary>
	public static void Material_StartForceNormal(Actor owner)
	{
		List<Actor> monsters = owner.battleStage.GetActorList(ActorType.Enemy);
		int count = monsters.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(monsters[i])) continue;
			monsters[i].actorModel.ApplyMaterial_ActiveSkill();
		}

		List<Actor> heroes = owner.battleStage.GetActorList(ActorType.Player);
		count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(heroes[i])) continue;
			heroes[i].actorModel.ApplyMaterial_ActiveSkill();
		}
	}

	public static void Material_Start(Actor owner)
	{
		if (false == IsAbleSkillEffect(owner))
			return;

		List<Actor> monsters = owner.battleStage.GetActorList(ActorType.Enemy);
		int count = monsters.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(monsters[i])) continue;
			monsters[i].actorModel.StopMaterial_ActiveSkill();
		}

		// Among players, the owner and anyone already in an active or special skill state get the
		// material, and all others lose it.
		List<Actor> heroes = owner.battleStage.GetActorList(ActorType.Player);
		count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(heroes[i])) continue;

			bool isForceChange = false;
			if (ActorStateType.ActiveSkill == heroes[i].curState || ActorStateType.SpecialSkill == heroes[i].curState)
			{
				isForceChange = true;
			}

			if (owner == heroes[i] || isForceChange)
			{
				heroes[i].actorModel.ApplyMaterial_ActiveSkill();
			}
			else
			{
				heroes[i].actorModel.StopMaterial_ActiveSkill();
			}
		}
	}

	public static void Material_Stop(Actor owner)
	{
		if (false == IsAbleSkillEffect(owner))
			return;

		List<Actor> monsters = owner.battleStage.GetActorList(ActorType.Enemy);
		int count = monsters.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(monsters[i])) continue;
			monsters[i].actorModel.StopMaterial_ActiveSkill();
		}

		List<Actor> heroes = owner.battleStage.GetActorList(ActorType.Player);
		count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == heroes[i].gameObject.activeInHierarchy) continue;
			// Players still casting an active or special skill keep their material, so one caster
			// finishing does not strip another caster's highlight.
			if (ActorStateType.ActiveSkill != heroes[i].curState && ActorStateType.SpecialSkill != heroes[i].curState)
			{
				heroes[i].actorModel.StopMaterial_ActiveSkill();
			}
		}
	}

	/// <summary>
	/// Drops pending struck flags from every valid actor on the victim's stage without applying any
	/// material.
	/// </summary>
	public static void Clear_Material_Stop_ForStruck(Actor victim)
	{
		if (false == IsAbleStruckOfSkillEffect(victim))
			return;

		List<Actor> monsters = victim.battleStage.GetActorList(ActorType.Enemy);
		int count = monsters.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(monsters[i])) continue;
			
			monsters[i].RemovePropertyFlag(ActorPropertyFlag.ApplyMaterial_ForStruck_of_SpecialSkill);
		}

		List<Actor> heroes = victim.battleStage.GetActorList(ActorType.Player);
		count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			if (false == IsValidActor(heroes[i])) continue;
			
			heroes[i].RemovePropertyFlag(ActorPropertyFlag.ApplyMaterial_ForStruck_of_SpecialSkill);
		}
	}

	public static void Reserve_Material_Stop_ForStruck_of_SpecialSkill(Actor victim)
	{
		if (false == IsAbleStruckOfSkillEffect(victim)) return;

		// Only records the request; the material is applied later by
		// Material_Stop_ForStruck_of_SpecialSkill.
		victim.AddPropertyFlag(ActorPropertyFlag.ApplyMaterial_ForStruck_of_SpecialSkill);
	}

	public static void Material_Stop_ForStruck_of_SpecialSkill(List<Actor> victims)
	{
		if (null != victims)
		{
			for (int i = 0, imax = victims.Count; i < imax; ++i)
			{
				Material_Stop_ForStruck_of_SpecialSkill(victims[i]);
			}
		}
	}

	public static void Material_Stop_ForStruck_of_SpecialSkill(Actor victim)
	{
		if (IsAbleStruckOfSkillEffect(victim)) 
		{
			if (victim.IsPropertyFlag(ActorPropertyFlag.ApplyMaterial_ForStruck_of_SpecialSkill))
			{
				victim.actorModel.ApplyMaterial_ActiveSkill();
			}
			// The flag is removed whether or not it was set, so each reservation applies the
			// material once. If the gate fails at this point, a reserved flag stays on the actor.
			victim.RemovePropertyFlag(ActorPropertyFlag.ApplyMaterial_ForStruck_of_SpecialSkill);
		}
	}

	public static void DarkChange_Start(Actor owner)
	{
		if (false == IsAbleSkillEffect(owner))
			return;

		ScreenEffectObserver.Instance.IncDarkChange(owner, 0.2f, 0.5f);
	}

	public static void DarkChange_Stop(Actor owner)
	{
		if (false == IsAbleSkillEffect(owner))
			return;

		// Uses the same owner that DarkChange_Start passed to IncDarkChange.
		ScreenEffectObserver.Instance.DecDarkChange(owner);
	}

	//--------------------------------------------------------
	public static void Pause_Start(Actor owner)
	{
		// Players are handled before enemies, each through PauseActor with pause true; Pause_Stop
		// repeats the walk with false.
		List<Actor> heroes = owner.battleStage.GetActorList(ActorType.Player);
		int count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			PauseActor(owner, heroes[i], true);
		}

		List<Actor> enemies = owner.battleStage.GetActorList(ActorType.Enemy);
		count = enemies.Count;
		for (int i = 0; i < count; ++i)
		{
			PauseActor(owner, enemies[i], true);
		}
	}
	
	public static void Pause_Stop(Actor owner)
	{
		List<Actor> heroes = owner.battleStage.GetActorList(ActorType.Player);
		int count = heroes.Count;
		for (int i = 0; i < count; ++i)
		{
			PauseActor(owner, heroes[i], false);
		}
		
		List<Actor> enemies = owner.battleStage.GetActorList(ActorType.Enemy);
		count = enemies.Count;
		for (int i = 0; i < count; ++i)
		{
			PauseActor(owner, enemies[i], false);
		}
	}

	static void PauseActor(Actor occurActor, Actor target, bool pause)
	{
		if (false == IsValidActor(target))
			return;

		// 1. 서포터 스킬 excute, ult에서 자신을 제외한 유닛의 상태가 maintain 이면 도중에 pause set이 풀리지 않는 현상이 발견됐다.
		// 2. 자신이 스킬을 사용할 때에는 enter 부분이 있으므로 별도로 분기할 필요가 없지만 maintain은 없으므로
		// 3. 서포터 스킬(어태커에게 사용한)이 액티브가 아닐 때, 사용 중이던 다른 어태커의 상태 정보가 액티브이므로 검사해 주어야 한다.
		// 4. 어태커에게 스킬을 사용하고 서포터 스킬과 어태커의 상태가 모두 액티브 상태로 맞았다면 에러가 발생했을 것이다.
		bool isActiveSkillMaintain = false;
		// A target in an active skill is cleared, never paused, whatever the occurring actor's
		// state; this flag covers the case where the occurring actor is not itself in a special
		// skill.
		if( occurActor.curState != ActorStateType.SpecialSkill &&
			target.curState == ActorStateType.ActiveSkill )
		{
			isActiveSkillMaintain = true;
		}

		if (occurActor == target || isActiveSkillMaintain)
		{
			target.ClearPauseList();
		}
		else
		{
			// A target in any skill state also keeps running with an emptied pause list. For
			// example, an idle enemy gets PauseInc with the caster, while an enemy in the middle
			// of an active skill is cleared and skipped.
			if (ActorStateType.ActiveSkill == target.curState || ActorStateType.SpecialSkill == target.curState)
			{
				target.ClearPauseList(); 
				return;
			}

			// A target whose state changed between Start and Stop can end up cleared instead of
			// decremented.
			if (pause)
			{
				target.PauseInc(occurActor);
			}
			else
			{
				target.PauseDec(occurActor);
			}
		}
	}

	/// <summary>
	/// 특수 스킬의 흐림(포스트 이펙트)을 거둔다.
	/// </summary>
	public static void Blur_Stop(Actor owner)
	{
		if (false == IsAbleSkillEffect(owner))
			return;

		ScreenEffectProcess.ClearPostEffectController();
	}
}
