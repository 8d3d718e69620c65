/*
 * Applies one environment skill to the current battle through a lazily created singleton. Execute
 * looks up the row and calls Init, which first releases any skill still active, then targets the
 * boss alone for a buff when the stage has a boss, else the valid player-side actors. Each target
 * gets the row's condition, abilities, knockback and an effect. Update advances elapsed time,
 * heals once per second and updates effects, releasing all when the duration passes or the field
 * changes or clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnvSkill : MonoBehaviour 
{
	private static EnvSkill _instance;
	

	private static EnvSkill Instance
	{
		get
		{
			// The first use creates a new game object carrying the component.
			if (null == _instance)
			{
				GameObject go = new GameObject("EnvSkill");
				_instance = go.AddComponent<EnvSkill>();
			}

			return _instance;
		}
	}

	public static event System.Action<GDS_ClientDefine.GDS_EnvSkill> eventFiredEnvSkill;

	bool	initialized = false;
	float	elapse;
	BattleStage		battleStage;

	GDS_ClientDefine.GDS_EnvSkill	env_skill;
	List<Ability>	abil_list = new List<Ability>();
	List<Actor>		targets;

	Dictionary<Actor, AffectBone> effect_dic = new Dictionary<Actor, AffectBone>();

	float	applyDOT_timer;
	float	dot_interval = 1f;
	bool	useLog = false;

	int	env_dot_count;

	bool	_isRaid;


	void Update()
	{
		if (initialized == false)
			return;

		// Time only counts while the stage is playing, so pauses stretch the skill's real-time
		// span.
		if (false == battleStage.IsPlaying)
			return;

		elapse += Time.deltaTime;

		// Ticks come before the duration check, so a tick due in the same frame as the end still
		// lands.
		if (UpdateDot())
		{
			ApplyDot();
		}

		if (elapse >= env_skill.Duration)
		{
			Release();
		}

		// After a Release in this frame the dictionary is already empty, so no effect is updated.
		IDictionaryEnumerator enumerator = effect_dic.GetEnumerator();
		while (enumerator.MoveNext())
		{
			AffectBone ao = (AffectBone)enumerator.Value;
			ao.Update_Impl( Time.deltaTime);
		}
	}

	List<Actor> GetTargetList()
	{
		return battleStage.GetActorList(ActorType.Player);
	}

	List<Actor> GetBossActor()
	{
		List<Actor>	actor_list = new List<Actor>();

		if (null != battleStage)
		{
			actor_list.Add( battleStage.bossActor);
		}

		return actor_list;
	}

	void Apply_SkillResult( Actor victim)
	{
		if (env_skill.SkillResultType == GDE_SkillResultType.KnockBack)
		{
			// Pushes the victim against its facing: a non-negative dot with right (facing right)
			// pushes left, otherwise right; SkillParam1 goes to SetMove_Impact unchanged.
			float sign = Vector3.Dot(Vector3.right, victim.forwardDir);
			Vector3	dir = (sign < 0f) ? Vector3.right : Vector3.left;
			victim.actorMove.SetMove_Impact(dir, env_skill.SkillParam1, 0f, 0.5f);
		}
	}

	void Apply_Condition( Actor victim)
	{
		// 상태 가산
		victim.actorAffect.PrintInfluence( env_skill.AffectConditionType );
		victim.actorAffect.IncConditionCounter( env_skill.AffectConditionType );
		victim.actorAffect.CheckMesCondition( env_skill.AffectType, env_skill.AffectConditionType );
	}

	void Undo_Condition( Actor victim)
	{
		victim.actorAffect.DecConditionCounter( env_skill.AffectConditionType);
	}

	void Apply_Ability( Actor victim)
	{
		int count = abil_list.Count;
		for (int i = 0; i < count; i++)
		{
			victim.actorAbility.ApplyAbility( AbilityFromType.EvnAffect, abil_list[i]);
		}
	}

	

	void GetAbilities()
	{
		abil_list.Clear();

		if (targets == null)
			return;

		// 1. 특성 추가
		if (AbilityFinder.IsValidAbil(env_skill.AbilityType1, env_skill.Ability1))
		{
			abil_list.Add(new Ability(env_skill.AbilityType1, env_skill.Ability1));
		}

		if (AbilityFinder.IsValidAbil(env_skill.AbilityType2, env_skill.Ability2))
		{
			abil_list.Add(new Ability(env_skill.AbilityType2, env_skill.Ability2));
		}
	}

	void Undo_ability(Actor victim)
	{
		if (abil_list.Count > 0)
		{
			int count = abil_list.Count;
			for (int i = 0; i < count; i++)
			{
				victim.actorAbility.UndoAbility(AbilityFromType.EvnAffect, abil_list[i]);
			}
		}
	}

	bool UpdateDot()
	{
		// Only DoT or HoT affect types gather tick time; other types never tick.
		if (Helper_Affect.IsDOTAffect(env_skill.AffectType) || Helper_Affect.IsHOTAffect(env_skill.AffectType))
		{
			applyDOT_timer += Time.deltaTime;

			if (applyDOT_timer >= dot_interval)
				return true;
		}

		return false;
	}

	void ApplyDot()
	{
		// Subtracting the interval instead of zeroing keeps leftover time: a 1.2 s timer becomes
		// 0.2 s.
		applyDOT_timer -= dot_interval;

		int count = targets.Count;
		int damage;

		// Only HealByMaxHP acts on a tick: AffectCondition 5 on 2000 max HP heals 100 every
		// second.
		if (env_skill.AffectConditionType == GDE_ConditionType.HealByMaxHP)
		{
			for (int i = 0; i < count; i++)
			{
				Actor actor = targets[i];
				if (actor == null)
					continue;

				if (actor.IsValidActor() == false)
					continue;

				float ratio = env_skill.AffectCondition * 0.01f;
				damage = (int)(actor.actorStatus.GetMaxHP() * ratio);

				actor.actorStatus.AddDamage( HitType.Heal, damage, InfluenceType.None);
			}
		}
	}

	private void OnChangeBattleField( int _cur_field_index, int _max_field_count)
	{
		Release();
	}

	private void OnBattleFieldClear(int _cur_field_index)
	{
		Release();
	}


	/// <summary>
	/// 환경 스킬 표의 한 줄. 없으면 null.
	/// </summary>
	public static GDS_ClientDefine.GDS_EnvSkill GetDB(int _env_skill_id)
	{
		return GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EnvSkill>(_env_skill_id);
	}

	/// <summary>
	/// 지금 전투에 환경 스킬을 건다. 이미 걸린 것이 있으면 먼저 걷는다.
	/// 레이드(보스전)에서는 보스에게, 그 외에는 영웅들에게 상태·능력치·이펙트를 건다.
	/// </summary>
	public static void Execute(int _env_skill_id)
	{
		GDS_ClientDefine.GDS_EnvSkill script = GetDB(_env_skill_id);
		BattleStage stage = BattleMgr.instance.GetCurrentStage();
		if (null == script || null == stage)
			return;

		Instance.Init(stage, script);
	}

	void Init(BattleStage _stage, GDS_ClientDefine.GDS_EnvSkill _script)
	{
		Release();

		battleStage = _stage;
		env_skill = _script;
		elapse = 0f;
		applyDOT_timer = 0f;
		env_dot_count = 0;
		_isRaid = (GDE_AffectType.Buff == _script.AffectType && null != _stage.bossActor);

		// The targets list is a copy, so filtering out null and invalid actors leaves the stage's
		// list untouched and Release undoes only actors that were actually affected.
		targets = new List<Actor>(_isRaid ? GetBossActor() : GetTargetList());
		targets.RemoveAll(a => null == a || false == a.IsValidActor());
		GetAbilities();

		for (int i = 0; i < targets.Count; ++i)
		{
			Actor victim = targets[i];
			Apply_Condition(victim);
			Apply_Ability(victim);
			Apply_SkillResult(victim);
			AttachEffect(victim);
		}

		// Release unsubscribes these, so each Init holds exactly one pair of handlers.
		battleStage.eventChangedBattleField += OnChangeBattleField;
		battleStage.eventBattleFieldClear += OnBattleFieldClear;
		initialized = true;

		if (null != eventFiredEnvSkill)
			eventFiredEnvSkill(env_skill);
	}

	void AttachEffect(Actor victim)
	{
		// One effect per actor; an empty effect name means no effect.
		if (string.IsNullOrEmpty(env_skill.EffectName) || effect_dic.ContainsKey(victim))
			return;

		GameObject effectObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT_AFFECT + "/" + env_skill.EffectName);
		AffectBone effect = (null != effectObject) ? effectObject.GetComponent<AffectBone>() : null;
		if (null == effect)
			return;

		BONE_TYPE boneType = effect.GetBoneType();
		FireEffectInfo info = FireEffectInfo.GetInfo(env_skill.EffectName, boneType, effect.IsInheritParentScale,
			effect.eEffectAttachType, effect.eEffectForeardType, Vector3.zero, Vector3.zero, effect.fAdjustmentPosition,
			victim.actorScript.ActorRadius, victim.actorScript.ModelScale);
		effect.Init(victim.actorTransform, victim.actorModel.GetBone(boneType), victim.actorModel.multipleScale, victim.isPause, ref info);
		// Keyed by victim so Release can destroy every attached effect.
		effect_dic.Add(victim, effect);
	}

	/// <summary>
	/// 건 것을 모두 걷는다: 상태·능력치를 되돌리고 이펙트를 지운다. 걸린 것이 없으면 아무것도 하지 않는다.
	/// </summary>
	void Release()
	{
		if (false == initialized)
			return;
		// Cleared first, so a field change followed by a field clear cannot undo the same skill
		// twice.
		initialized = false;

		if (null != targets)
		{
			for (int i = 0; i < targets.Count; ++i)
			{
				Actor victim = targets[i];
				if (null == victim)
					continue;
				Undo_Condition(victim);
				Undo_ability(victim);
			}
			targets = null;
		}

		foreach (AffectBone effect in effect_dic.Values)
		{
			if (null != effect)
				Destroy(effect.gameObject);
		}
		effect_dic.Clear();
		abil_list.Clear();

		if (null != battleStage)
		{
			battleStage.eventChangedBattleField -= OnChangeBattleField;
			battleStage.eventBattleFieldClear -= OnBattleFieldClear;
		}
	}
}
