/*
 * Computes an actor's stats for lobby preview screens from static shared state, so only one
 * simulation can be open at a time. Begin stores the script, level, trans level, trans count,
 * awake, rune and accessory arrays and field ratios. Changed then rebuilds the base stat and the
 * summed ability table, and setting ActorScript or Level runs Changed again. GetPrevAbility maps a
 * preview type to a GameCalculation call, using either the summed table or an all-zero table for
 * hero-only values. The ApplySimulator methods wrap Begin, fill AbilityPreviewUI rows and call
 * End.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LobbyActorSimulator
{
	/// <summary>
	/// Arrays handed in by Begin and passed to TotalAbility.Apply on every Changed.
	/// </summary>
	static AwakeInfo[] _awake_abil_array;
	static RuneAbilityInfo[] _equip_rune_abil_array;
	static AccessoryAbilityInfo[] _equip_accessory_abil_array;
	/// <summary>
	/// Filled by Helper_Actor.SetDefaultStat for the current level, trans level and script; every
	/// stat getter reads it.
	/// </summary>
	static ActorBasicStat basicStat = new ActorBasicStat();
	static TotalAbility _totalAbility = new TotalAbility();
	/// <summary>
	/// Holds one zero entry per ability type, filled by the static constructor. The hero-only
	/// getters pass it instead of the summed table, so bonuses drop out of the result.
	/// </summary>
	static Dictionary<GDE_AbilityType, float> _zeroAbility = new Dictionary<GDE_AbilityType, float>();
	/// <summary>
	/// Makes Initialize clear the ability total only on the first Changed.
	/// </summary>
	static bool _initialized = false;
	/// <summary>
	/// True between a successful Begin and End. Begin refuses to start while it is set, and the
	/// public accessors log an error in debug builds while it is false.
	/// </summary>
	static bool _began = false;
	static GDS_ClientDefine.GDS_Actor _actor_script = null;
	static int _actor_level = 1;
	static int _transLevel = 0;
	static int _transCount = 0;
	/// <summary>
	/// Field ratios forwarded to TotalAbility.Apply; Begin sets them and End returns them to zero.
	/// </summary>
	static float inFieldRatioAttackPower = 0f;
	static float inFieldRatioMagicPower = 0f;
	static float inFieldRatioMaxHP = 0f;
	static float inFieldRatioEnergyRegen = 0f;
	static float inFieldRatioDefense = 0f;
	static float inFieldRatioResist = 0f;

	/// <summary>
	/// Both set infos come from the last Apply, so they match the most recent Changed.
	/// </summary>
	public static RuneSetInfo equipRuneSetInfo { get { return _totalAbility.runeSetInfo; } }
	public static AccessorySetInfo equipAccessorySetInfo { get { return _totalAbility.accessorySetInfo; } }
	/// <summary>
	/// Runs once before first use. The loop adds a zero for each enum value from AddAttackPower up
	/// to, but not including, End.
	/// </summary>
	static LobbyActorSimulator()
	{
		_zeroAbility.Clear();
		for (GDE_AbilityType eType = GDE_AbilityType.AddAttackPower; eType < GDE_AbilityType.End; ++eType)
			_zeroAbility.Add(eType, 0f);
	}

	static void Initialize()
	{
		if (_initialized)
			return;
		_initialized = true;
		_totalAbility.Clear();
	}

	public static GDS_ClientDefine.GDS_Actor ActorScript
	{
		get { return _actor_script; }
		// Assigning a different script recomputes through Changed, and assigning the same one does
		// nothing. Unlike Begin, it does not set _began.
		set
		{
			if (!_began && Debug.isDebugBuild)
				Debug.LogError("LobbyActorSimulator::GetPrevAbility() no call Begin()");

			if (_actor_script != value)
			{
				_actor_script = value;
				Changed();
			}
		}
	}
	public static int Level
	{
		get { return _actor_level; }
		// Ignored while no script is set. A level above GameDB.ActorMaxLevel puts the excess into
		// the trans level; otherwise the trans level becomes 0. A trans count is derived only when
		// it was 0. For example, with a max of 60, level 65 gives trans level 5 and count 5/2+1 =
		// 3 in integer division.
		set
		{
			if (!_began && Debug.isDebugBuild)
				Debug.LogError("LobbyActorSimulator::GetPrevAbility() no call Begin()");

			if (_actor_script == null)
				return;

			int new_level = value;
			if (_actor_level != new_level)
			{
				_actor_level = new_level;
				if (_actor_level > GameDB.ActorMaxLevel)
				{
					_transLevel = _actor_level - GameDB.ActorMaxLevel;
				}
				else if (_actor_level <= GameDB.ActorMaxLevel)
				{
					_transLevel = 0;
				}

				if (_transCount == 0 && _transLevel > 0)
				{
					_transCount = (_transLevel / 2) + 1;
				}
				Changed();
			}
		}
	}

	// true, false를 리턴합니다. ApplySimulator_ForDetailView 등의 메소드 호출 시 false가 리턴되면 계산을 중단합니다.
	public static bool Begin(GDS_ClientDefine.GDS_Actor selected_actor_script, int level, int _trans_level, int _trans_count, AwakeInfo[] awake_abil_array = null, RuneAbilityInfo[] equip_rune_abil_array = null, AccessoryAbilityInfo[] equip_accessory_abil_array = null, float _fieldRatioAttackPower = 0.0f, float _fieldRatioMagicPower = 0.0f, float _fieldRatioMaxHP = 0.0f, float _fieldRatioEnergyRegen = 0.0f, float _fieldRatioDefense = 0.0f, float _fieldRatioResist = 0.0f)
	{
		// Fails without touching state if a simulation is open, the script is null, or it is the
		// script already held. End sets the script to null, so after End any non-null script
		// passes the last check.
		if (_began)
		{
			if (Debug.isDebugBuild)
				Debug.LogError("LobbyActorSimulator::Begin() already call Begin()");
			return false;
		}

		if (selected_actor_script == null)
			return false;

		if (_actor_script == selected_actor_script)
			return false;

		_began = true;

		_actor_script = selected_actor_script;
		_actor_level = level;
		_transLevel = _trans_level;
		_transCount = _trans_count;
		_awake_abil_array = awake_abil_array;
		_equip_rune_abil_array = equip_rune_abil_array;
		_equip_accessory_abil_array = equip_accessory_abil_array;

		inFieldRatioAttackPower = _fieldRatioAttackPower;
		inFieldRatioMagicPower = _fieldRatioMagicPower;
		inFieldRatioMaxHP = _fieldRatioMaxHP;
		inFieldRatioEnergyRegen = _fieldRatioEnergyRegen;
		inFieldRatioDefense = _fieldRatioDefense;
		inFieldRatioResist = _fieldRatioResist;

		// Computes right away, so getters can be called as soon as Begin returns true.
		Changed();
		return true;
	}
	/// <summary>
	/// Closes the session and returns the script, level, awake and rune arrays and field ratios to
	/// their defaults. The computed stats stay in place until the next Changed.
	/// </summary>
	public static void End()
	{
		if (!_began && Debug.isDebugBuild)
			Debug.LogError("LobbyActorSimulator::End() no call Begin()");

		_began = false;
		_actor_script = null;
		_actor_level = 1;
		_awake_abil_array = null;
		_equip_rune_abil_array = null;
		inFieldRatioAttackPower = 0f;
		inFieldRatioMagicPower = 0f;
		inFieldRatioMaxHP = 0f;
		inFieldRatioEnergyRegen = 0f;
		inFieldRatioDefense = 0f;
		inFieldRatioResist = 0f;
	}

	/// <summary>
	/// Does nothing without a script. Otherwise it rebuilds the base stat, then the ability total,
	/// from the current statics, so each setter must store its value before calling here.
	/// </summary>
	static void Changed()
	{
		if (_actor_script == null)
			return;

		Initialize();

		Helper_Actor.SetDefaultStat(ref basicStat, _actor_level, _transLevel, _actor_script);
		_totalAbility.Apply(_actor_script, _actor_level, _awake_abil_array, _equip_rune_abil_array, _equip_accessory_abil_array, _transCount, inFieldRatioAttackPower,
			inFieldRatioMagicPower, inFieldRatioMaxHP, inFieldRatioEnergyRegen, inFieldRatioDefense, inFieldRatioResist);
	}

	/// <summary>
	/// Reads one entry of the ability total from the last Changed.
	/// </summary>
	public static float GetAbil(GDE_AbilityType eType)
	{
		if (!_began && Debug.isDebugBuild)
			Debug.LogError("LobbyActorSimulator::GetPrevAbility() no call Begin()");

		return _totalAbility.GetAbil(eType);
	}

	/// <summary>
	/// Summed base ability, passed as the extra argument in the full-total form of most stat
	/// getters.
	/// </summary>
	static float GetAllBaseAbil()
	{
		if (!_began && Debug.isDebugBuild)
			Debug.LogError("LobbyActorSimulator::GetPrevAbility() no call Begin()");

		return _totalAbility.GetAllBaseAbil();
	}

	/// <summary>
	/// For each non-null row, reads the stat at _level and then at the next level, capped at the
	/// script's LevelMax, and passes both to SetAbility. Returns false when the list is null or
	/// Begin refuses; on success End runs before it returns true.
	/// </summary>
	public static bool ApplySimulator_WithNextLevel(List<AbilityPreviewUI> _ability_ui_list, GDS_ClientDefine.GDS_Actor _script, int _level, int _trans_level, int _trans_count, AwakeInfo[] awake_abil_array, RuneAbilityInfo[] equip_rune_abil_array = null)
	{
		if (_ability_ui_list != null)
		{
			if (Begin(_script, _level, _trans_level, _trans_count, awake_abil_array, equip_rune_abil_array))
			{
				int array_count = _ability_ui_list.Count;
				for (int i = 0; i < array_count; ++i)
				{
					if (null != _ability_ui_list[i])
					{
						// Reset on every row because the previous row left the level one higher.
						Level = _level;
						float cur_Total = GetPrevAbility(_ability_ui_list[i].prevAbilType);

						// For example, with LevelMax 50, level 10 previews level 11, while level
						// 50 previews 50 again, so both values match.
						if (_actor_level < _script.LevelMax)
						{
							Level = _actor_level + 1;
						}
						else
						{
							Level = _script.LevelMax;
						}

						float next_Total = GetPrevAbility(_ability_ui_list[i].prevAbilType, false);

						_ability_ui_list[i].SetAbility(cur_Total, next_Total);
					}
				}
				End();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Splits each row into the rounded hero-only value and the rounded remainder. For example, a
	/// total of 123.6 and a hero value of 100.4 give a hero value of 100 and a remainder of
	/// RoundToInt(23.6) = 24.
	/// </summary>
	public static bool ApplySimulator_ForDetailView(List<AbilityPreviewUI> _ability_ui_list, GDS_ClientDefine.GDS_Actor _script, int _level, int _trans_level, int _trans_count, AwakeInfo[] awake_abil_array, RuneAbilityInfo[] equip_rune_abil_array, AccessoryAbilityInfo[] equip_accessory_abil_array)
	{
		if (_ability_ui_list != null)
		{
			if (Begin(_script, _level, _trans_level, _trans_count, awake_abil_array, equip_rune_abil_array, equip_accessory_abil_array))
			{
				int array_count = _ability_ui_list.Count;
				for (int i = 0; i < array_count; ++i)
				{
					if (null != _ability_ui_list[i])
					{
						float totalAbility = GetPrevAbility(_ability_ui_list[i].prevAbilType);
						float heroAbility = Mathf.Round(GetPrevAbility(_ability_ui_list[i].prevAbilType, true));

						_ability_ui_list[i].SetAbilityWithDetail(heroAbility, Mathf.RoundToInt(totalAbility - heroAbility));
					}
				}
				End();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false for a null or invalid actor. The total comes from the actor's live status,
	/// while the hero part is still simulated from the actor's script, level and arrays.
	/// </summary>
	public static bool ApplySimulator_ForDetailView(List<AbilityPreviewUI> _ability_ui_list, Actor _actor)
	{
		if (null == _actor)
			return false;

		if (!_actor.IsValidActor())
			return false;

		if (_ability_ui_list != null)
		{
			if (Begin(_actor.actorScript, _actor.actorLevel, _actor.transLevel, _actor.transCount, _actor.awake_info_array, _actor.runeAbilityArray, _actor.accessoryAbilityArray))
			{
				int array_count = _ability_ui_list.Count;
				for (int i = 0; i < array_count; ++i)
				{
					if (null != _ability_ui_list[i])
					{
						// Only the five types handled by GetAbility get a non-zero total here;
						// other rows show a negative or zero remainder.
						float totalAbility = GetAbility(_ability_ui_list[i].prevAbilType, _actor);
						float heroAbility = Mathf.Round(GetPrevAbility(_ability_ui_list[i].prevAbilType, true));

						_ability_ui_list[i].SetAbilityWithDetail(heroAbility, Mathf.RoundToInt(totalAbility - heroAbility));
					}
				}
				End();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Any type other than attack, magic, max HP, defense or resist returns 0.
	/// </summary>
	static float GetAbility(PreviewAbilType _previewAbilType, Actor _actor)
	{
		switch (_previewAbilType)
		{
			case PreviewAbilType.AttackPower:
				return _actor.actorStatus.GetAttackPower();

			case PreviewAbilType.MagicPower:
				return _actor.actorStatus.GetMagicPower();

			case PreviewAbilType.MaxHP:
				return (float)_actor.actorStatus.GetMaxHP();

			case PreviewAbilType.Defense:
				return _actor.actorStatus.GetDefense();

			case PreviewAbilType.Resist:
				return _actor.actorStatus.GetResist();

			default:
				return 0f;
		}
	}

	/// <summary>
	/// Returns 0 when no script is set or the type has no case. With isHeroOnly set, stats are
	/// computed from the zero table and a zero base ability, so only the base stat counts.
	/// </summary>
	public static float GetPrevAbility(PreviewAbilType abilType, bool isHeroOnly = false)
	{
		if (!_began && Debug.isDebugBuild)
			Debug.LogError("LobbyActorSimulator::GetPrevAbility() no call Begin()");

		if (_actor_script != null)
		{
			switch (abilType)
			{
				case PreviewAbilType.Strength: return GetStrength(isHeroOnly);
				case PreviewAbilType.Agility: return GetAgility(isHeroOnly);
				case PreviewAbilType.Inteligence: return GetInteligence(isHeroOnly);
				case PreviewAbilType.Stamina: return GetStamina(isHeroOnly);
				case PreviewAbilType.Defense: return GetDefense(isHeroOnly);
				case PreviewAbilType.Resist: return GetResist(isHeroOnly);

				case PreviewAbilType.AttackPower: return GetAttackPower(isHeroOnly);
				case PreviewAbilType.MagicPower: return GetMagicPower(isHeroOnly);
				case PreviewAbilType.CriticalRatio: return GetCriticalRate(isHeroOnly);
				case PreviewAbilType.MaxHP: return GetMaxHP(isHeroOnly);
				case PreviewAbilType.CriticalDamageRate: return GetCriticalDamageRate(isHeroOnly);

				case PreviewAbilType.HasteRate: return GetHasteRate(isHeroOnly);
				case PreviewAbilType.DodgeRate: return GetDodgeRate(isHeroOnly);
				case PreviewAbilType.HitRate: return GetHitRate(isHeroOnly);
				case PreviewAbilType.MoveSpeedRate: return GetMoveSpeedRate(isHeroOnly);
				case PreviewAbilType.FinalMoveSpeed: return GetFinalMoveSpeed(isHeroOnly);

				case PreviewAbilType.LifeStealRate: return GetLifeStealRate(isHeroOnly);
				case PreviewAbilType.PhysicalDamageRate: return GetPhysicalDamageRate(isHeroOnly);
				case PreviewAbilType.MagicalDamageRate: return GetMagicalDamageRate(isHeroOnly);
				case PreviewAbilType.HealRate: return GetHealRate(isHeroOnly);
				case PreviewAbilType.EnergyRegenRate: return GetEnergyRegenRate(isHeroOnly);

				case PreviewAbilType.CombatPower: return GetCombatPower(isHeroOnly);

				//일렘트, 관통, pvp
				case PreviewAbilType.BuffElement: return GetBuffElement(isHeroOnly);
				case PreviewAbilType.ArmorPenetration: return GetArmorPenetration(isHeroOnly);
				case PreviewAbilType.PvPRatioDamage: return GetPvPRatioDamage(isHeroOnly);
				case PreviewAbilType.PvPRatioDamageReduction: return GetPvPRatioDamageReduction(isHeroOnly);
				case PreviewAbilType.RatioResistCritical: return GetRatioResistCritical(isHeroOnly);
				case PreviewAbilType.RatioCritDamReduction: return GetRatioCritDamReduction(isHeroOnly);
				case PreviewAbilType.PhysicSkillPower: return GetPhysicSkillPower(isHeroOnly);
				case PreviewAbilType.MagicSkillPower: return GetMagicSkillPower(isHeroOnly);
				case PreviewAbilType.RatioResistCCReduction: return GetRatioResistCCReduction(isHeroOnly);
				case PreviewAbilType.RatioResistDispell: return GetRatioResistDispell(isHeroOnly);
			}
		}
		return 0f;
	}
	/// <summary>
	/// Every stat getter below follows one pattern. The full form passes the summed table and
	/// GetAllBaseAbil, and the hero form passes the zero table and 0.
	/// </summary>
	static float GetStrength(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.FinalStrength(basicStat, _zeroAbility, 0f);

			return GameCalculation.FinalStrength(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	static float GetAgility(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.FinalAgility(basicStat, _zeroAbility, 0f);

			return GameCalculation.FinalAgility(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	static float GetInteligence(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.FinalInteligence(basicStat, _zeroAbility, 0f);

			return GameCalculation.FinalInteligence(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	static float GetStamina(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.FinalStamina(basicStat, _zeroAbility, 0f);

			return GameCalculation.FinalStamina(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	static float GetDefense(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetDefense(basicStat, _zeroAbility, 0f, 0);

			return GameCalculation.GetDefense(basicStat, _totalAbility.total_ability, GetAllBaseAbil(), 0);
		}
		return 0f;
	}
	static float GetResist(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetResist(basicStat, _zeroAbility, 0f, 0);

			return GameCalculation.GetResist(basicStat, _totalAbility.total_ability, GetAllBaseAbil(), 0);
		}
		return 0f;
	}
	static float GetAttackPower(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetAttackPower(basicStat, _zeroAbility, 0f, 0);

			return GameCalculation.GetAttackPower(basicStat, _totalAbility.total_ability, GetAllBaseAbil(), 0);
		}
		return 0f;
	}
	static float GetMagicPower(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetMagicPower(basicStat, _zeroAbility, 0f);

			return GameCalculation.GetMagicPower(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	static float GetCriticalRate(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetCriticalRate(basicStat, _zeroAbility, 0f);

			return GameCalculation.GetCriticalRate(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	/// <summary>
	/// Returns int; GetPrevAbility widens it to float.
	/// </summary>
	static int GetMaxHP(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetMaxHP(basicStat, _zeroAbility, 0f, 0);

			return GameCalculation.GetMaxHP(basicStat, _totalAbility.total_ability, GetAllBaseAbil(), 0);
		}
		return 0;
	}
	/// <summary>
	/// This call takes no base-ability argument, so its hero form differs only by using the zero
	/// table.
	/// </summary>
	static float GetCriticalDamageRate(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetCriticalDamageRate(basicStat, _zeroAbility);

			return GameCalculation.GetCriticalDamageRate(basicStat, _totalAbility.total_ability);
		}
		return 0f;
	}
	static float GetHasteRate(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetHasteRate(basicStat, _zeroAbility);

			return GameCalculation.GetHasteRate(basicStat, _totalAbility.total_ability);
		}
		return 0f;
	}
	static float GetDodgeRate(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetDodgeRate(basicStat, _zeroAbility, 0f);

			return GameCalculation.GetDodgeRate(basicStat, _totalAbility.total_ability, GetAllBaseAbil());
		}
		return 0f;
	}
	/// <summary>
	/// Getters without a hero form return 0 when isHeroOnly is set. A detail row for one of them
	/// therefore shows its full value as the remainder.
	/// </summary>
	static float GetHitRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetHitRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetMoveSpeedRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetMoveSpeedRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	/// <summary>
	/// Unlike the nearby rate getters, move speed has a hero form.
	/// </summary>
	static float GetFinalMoveSpeed(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetMoveSpeed(basicStat, _zeroAbility);

			return GameCalculation.GetMoveSpeed(basicStat, _totalAbility.total_ability);
		}
		return 0f;
	}
	static float GetLifeStealRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetLifeStealRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetPhysicalDamageRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetPhysicalDamageRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetMagicalDamageRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetMagicalDamageRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetHealRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetHealRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetEnergyRegenRate(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetEnergyRegenRate(basicStat, _totalAbility.total_ability);
		return 0f;
	}

	/// <summary>
	/// Combat power uses the same extra arguments as attack power and max HP in both forms.
	/// </summary>
	static float GetCombatPower(bool isHeroOnly)
	{
		if (_actor_script != null)
		{
			if (isHeroOnly)
				return GameCalculation.GetCombatPower(basicStat, _zeroAbility, 0f, 0);

			return GameCalculation.GetCombatPower(basicStat, _totalAbility.total_ability, GetAllBaseAbil(), 0);
		}
		return 0f;
	}

	// 일렘트, 관통, pvp
	static float GetBuffElement(bool isHeroOnly)
	{
		// Like the other rate getters, it returns 0 in hero-only form.
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioBuffElement(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetArmorPenetration(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioArmorPenetration(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetPvPRatioDamage(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetPvPRatioDamage(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetPvPRatioDamageReduction(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetPvPRatioDamageReduction(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetRatioResistCritical(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioResistCritical(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetRatioCritDamReduction(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioCritDamReduction(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetPhysicSkillPower(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetPhysicSkillPower(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetMagicSkillPower(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetMagicSkillPower(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetRatioResistCCReduction(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioResistCCReduction(basicStat, _totalAbility.total_ability);
		return 0f;
	}
	static float GetRatioResistDispell(bool isHeroOnly)
	{
		if (_actor_script != null && !isHeroOnly)
			return GameCalculation.GetRatioResistDispell(basicStat, _totalAbility.total_ability);
		return 0f;
	}
}
