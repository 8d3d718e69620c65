/// <summary>
/// Holds one hero's battle setup as a value type: identity and growth values, slot and field
/// position, per-stat field ratios, the equipped rune, accessory and awakening lists, and the
/// pre-battle health and skill cooldown. The InitData overloads and InitData_InField fill it from
/// different sources: local hero data, a battle event sheet row, server hero details or plain
/// numbers. Most of them also reset the field ratios and set the pre-battle state, either first
/// through ApplyDefaultState or last through SetDefaultState. Because it is a struct, a copy read
/// from a list must be written back for changes to stick, while the list fields are references
/// shared by every copy. An actorID of zero or below marks an empty slot, and health decides alive
/// or dead only for valid actors.
/// </summary>
public struct BattleActorData
{
	public ulong actorSerial;
	public int actorID;
	public int actorLevel;
	public int awakeLevel;
	public int leaderSkill;
	public int transSkill;
	public int transCount;
	public System.Collections.Generic.List<int> awakeSkillList;
	public System.Collections.Generic.List<int> awakeSkillGradeList;
	public int slotIndex;
	public int fixedFieldPosIndex;
	/// <summary>
	/// The slot given when the struct is initialized; slotIndex can later be renumbered by the
	/// group, but only the initializers set this one.
	/// </summary>
	public int startSlotIndex
	{
		get; private set;
	}
	/// <summary>
	/// 전장에서 속성별 스텟을 증감 시키는 수치
	/// </summary>
	public float inFieldRatioAttackPower;
	public float inFieldRatioMagicPower;
	public float inFieldRatioMaxHP;
	public float inFieldRatioEnergyRegen;
	public float inFieldRatioDefense;
	public float inFieldRatioResist;

	public System.Collections.Generic.List<AwakeInfo> awakeInfoList;
	public System.Collections.Generic.List<RuneAbilityInfo> equipRuneList;
	public System.Collections.Generic.List<AccessoryAbilityInfo> equipAccessoryList;

	//전투전 타입의 상태

	public int defaultHealth;
	/// <summary>
	/// Together with defaultHealth this is the pre-battle state; health 0 marks a dead hero, and
	/// int.MaxValue comes from ApplyDefaultState when no server state exists.
	/// </summary>
	public int defaultActiveSkillCooltime;


	/// <summary>
	/// 트랜스 레벨(n)
	/// </summary>
	public int transLevel
	{
		// Computed on every read from transCount and actorLevel, so it is never out of step with
		// them.
		get { return Helper_Actor.GetTransLevel(transCount, actorLevel); }
	}

	public int actorMaxLevel
	{
		// Looks up the sheet row for actorID on every read and combines it with transCount.
		get { return Helper_Actor.GetActorMaxLevel(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(actorID), transCount); }
	}

	/// <summary>
	/// awakeInfoList --> array
	/// </summary>
	public AwakeInfo[] GetAwakeArray()
	{
		// Returns a new array, or null when no list was built, so callers must handle null as well
		// as an empty array.
		return null != awakeInfoList ? awakeInfoList.ToArray() : null;
	}

	/// <summary>
	/// equipRuneList --> array
	/// </summary>
	public RuneAbilityInfo[] GetRuneArray()
	{
		return null != equipRuneList ? equipRuneList.ToArray() : null;
	}

	/// <summary>
	/// equipAccessoryList --> array
	/// </summary>
	public AccessoryAbilityInfo[] GetAccessoryArray()
	{
		return null != equipAccessoryList ? equipAccessoryList.ToArray() : null;
	}

	public bool IsValidActor()
	{
		// Empty slots carry ID 0 (from InitDummy or a default struct), so only a positive ID
		// counts as a real actor.
		return 0 < actorID;
	}

	public bool IsAliveActor()
	{
		// An invalid actor is neither alive nor dead, since both checks return false for it; for a
		// valid one, health int.MaxValue means alive and health 0 means dead.
		return IsValidActor() ? (0 < defaultHealth) : false;
	}

	public bool IsDeadActor()
	{
		return IsValidActor() ? (0 >= defaultHealth) : false;
	}

	//캐릭터의 정보가 없는 빈 슬롯입니다.
	public void InitDummy(int _slot_index)
	{
		// Only identity, slot, position, ratios and lists are reset; level, health and the other
		// fields keep their values, which are defaults on a new struct.
		actorSerial = 0;
		actorID = 0;
		slotIndex = _slot_index;
		// -1 means no fixed position, which lets ApplySortRule assign one later.
		fixedFieldPosIndex = -1;

		inFieldRatioAttackPower = 0.0f;
		inFieldRatioMagicPower = 0.0f;
		inFieldRatioMaxHP = 0.0f;
		inFieldRatioEnergyRegen = 0.0f;
		inFieldRatioDefense = 0.0f;
		inFieldRatioResist = 0.0f;

		awakeInfoList = null;
		equipAccessoryList = null;
		equipRuneList = null;
	}

	public void InitData_InField(int _actor_id, int _level, int _awake_level, int _slot_index, int _field_index = -1,
								float _ratioAttackPower = 0.0f, float _ratioMagicPower = 0.0f, float _ratioMaxHP = 0.0f, float _ratioEnergyRegen = 0.0f, float _ratioDefense = 0.0f, float _ratioResist = 0.0f)
	{
		// Runs before the new values, so an in-field actor starts with int.MaxValue health and
		// cooldown 0.
		ApplyDefaultState();

		actorID = _actor_id;
		actorLevel = _level;
		awakeLevel = _awake_level;

		startSlotIndex = _slot_index;
		slotIndex = _slot_index;
		fixedFieldPosIndex = _field_index;

		inFieldRatioAttackPower = _ratioAttackPower;
		inFieldRatioMagicPower = _ratioMagicPower;
		inFieldRatioMaxHP = _ratioMaxHP;
		inFieldRatioEnergyRegen = _ratioEnergyRegen;
		inFieldRatioDefense = _ratioDefense;
		inFieldRatioResist = _ratioResist;

		// With these null, GetCombatPower passes null for awakenings, runes and accessories for
		// this actor.
		awakeInfoList = null;
		equipRuneList = null;
		equipAccessoryList = null;
	}

	public void InitData(GDS_ClientDefine.GDS_BattleEvent _script)
	{
		// With a null row, identity and state stay unchanged; only the ratios and lists below are
		// reset.
		if (null != _script)
		{
			ApplyDefaultState();

			actorID = _script.ActorID;
			actorLevel = _script.ActorLevel;
			// A non-negative sheet position survives ApplySortRule(false), which only fills
			// negative positions.
			fixedFieldPosIndex = _script.PosIndex;
		}

		inFieldRatioAttackPower = 0.0f;
		inFieldRatioMagicPower = 0.0f;
		inFieldRatioMaxHP = 0.0f;
		inFieldRatioEnergyRegen = 0.0f;
		inFieldRatioDefense = 0.0f;
		inFieldRatioResist = 0.0f;

		awakeInfoList = null;
		equipRuneList = null;
		equipAccessoryList = null;
	}
	
	public void InitData(ActorData _data, int _slot_index, int _fixed_pos_index = -1, ProtoDefine.GameProtocol.DefHeroState _default_state = null)
	{
		// With null data the identity stays as it was, but slot, position, ratios and state are
		// still set below.
		if (null != _data)
		{
			//길드레이드
			actorSerial = _data.actorSerialID;
			// Falls back to the guild serial so that the entry still gets a nonzero serial when
			// only that one is set.
			if(_data.actorSerialID == 0 && _data.guildActorSerialID != 0)
				actorSerial = _data.guildActorSerialID;

			actorID = _data.actorID;
			actorLevel = _data.actorLevel;
			awakeLevel = _data.awakenLevel;
			leaderSkill = _data.leaderSkill;
			transCount = _data.transCount;
			transSkill = _data.transSkill;
			int size = _data.RuneInven.EquipSlots.Length;
			if (0 < size && null != _data.RuneInven.EquipSlots)
			{
				// Items are appended to any existing list; on a new struct the list starts null
				// and is created here.
				if (null == equipRuneList)
				{
					equipRuneList = new System.Collections.Generic.List<RuneAbilityInfo>();
				}
				for (int i = 0; i < size; i++)
				{
					equipRuneList.Add(_data.RuneInven.EquipSlots[i]);
				}
			}
			int size2 = _data.AccessoryInven.EquipSlots.Length;
			if (0 < size2 && null != _data.AccessoryInven.EquipSlots)
			{
				if (null == equipAccessoryList)
				{
					equipAccessoryList = new System.Collections.Generic.List<AccessoryAbilityInfo>();
				}
				for (int i = 0; i < size2; i++)
				{
					equipAccessoryList.Add(_data.AccessoryInven.EquipSlots[i]);
				}
			}
			int size3 = _data.awakeInven.awakeSlots.Length;
			for (int i = 0; i < size3; i++)
			{
				// Null awake slots are skipped; if all are null, awakeInfoList stays null.
				if (null != _data.awakeInven.awakeSlots[i])
				{
					if (null == awakeInfoList)
					{
						awakeInfoList = new System.Collections.Generic.List<AwakeInfo>();
					}
					awakeInfoList.Add(_data.awakeInven.awakeSlots[i]);
				}
			}
		}

		startSlotIndex = _slot_index;
		slotIndex = _slot_index;
		fixedFieldPosIndex = _fixed_pos_index;

		inFieldRatioAttackPower = 0.0f;
		inFieldRatioMagicPower = 0.0f;
		inFieldRatioMaxHP = 0.0f;
		inFieldRatioEnergyRegen = 0.0f;
		inFieldRatioDefense = 0.0f;
		inFieldRatioResist = 0.0f;

		// A null state gives the defaults: int.MaxValue health and cooldown 0.
		SetDefaultState(_default_state);
	}

	/// <summary>
	/// Sets only identity and growth values; slot, position, ratios, lists and state are left
	/// untouched.
	/// </summary>
	public void InitData(int _actor_id, int _level, int _awake_level, int _trans_count,int _leader_skill)
	{
		actorID = _actor_id;
		actorLevel = _level;
		awakeLevel = _awake_level;
		leaderSkill = _leader_skill;
		transCount = _trans_count;
	}

	/// <summary>
	/// 서버의 영웅 정보로 채우고 슬롯과 전투 전 상태(체력, 쿨타임)를 정한다.
	/// </summary>
	public void InitData(ProtoDefine.GameProtocol.DefHeroDetail _data, int _slot_index, ProtoDefine.GameProtocol.DefHeroState _default_state)
	{
		// The order matters: InitData(_data) ends with SetValue(0, null), and the SetValue call
		// after it replaces that slot 0 and the default state with the real ones.
		InitData(_data);
		SetValue(_slot_index, _default_state);
	}

	public void InitData(ProtoDefine.GameProtocol.DefHeroDetail _data)
	{
		if (null != _data)
		{
			actorSerial = _data.heroUid;
			actorID      = _data.heroId;
			actorLevel   = _data.level;
			awakeLevel   = _data.awakeLevel;
			leaderSkill = _data.leaderSkill;
			transCount = _data.transCount;
			// Derived from the sheet row and transCount rather than read from the server data.
			transSkill = Helper_Actor.GetTransSkillID(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(actorID), transCount);
			SetEquipRuneList(_data.runes);
			SetEquipAccessoryList(_data.accessories);
			// Three lists are filled at the same index: awakeInfoList pairs each id with its
			// grade, awakeSkillList holds the ids and awakeSkillGradeList the grades. When
			// awakeGrades is null or empty, every grade is 0. With no ids, the three lists keep
			// their previous values, which are null on a new struct.
			int size = _data.awakeIds.Count;
			if (0 < size)
			{
				awakeInfoList = new System.Collections.Generic.List<AwakeInfo>();
				awakeSkillList = new System.Collections.Generic.List<int>();
				awakeSkillGradeList = new System.Collections.Generic.List<int>();
				for (int i = 0; i < size; i++)
				{
					if (null != _data.awakeGrades && 0 < _data.awakeGrades.Count)
					{
						awakeInfoList.Add( new AwakeInfo(_data.awakeIds[i], _data.awakeGrades[i]));
						awakeSkillGradeList.Add(_data.awakeGrades[i]);
					}
					else
					{
						awakeInfoList.Add(new AwakeInfo(_data.awakeIds[i], 0));
						awakeSkillGradeList.Add(0);
					}
					awakeSkillList.Add(_data.awakeIds[i]);
				}
			}
		}
		// Slot 0, position -1 and the default state are placeholders that the three-argument
		// overload overrides right after.
		SetValue(0, null);
	}

	private void SetValue(int _slot_index, ProtoDefine.GameProtocol.DefHeroState _default_state)
	{
		startSlotIndex = _slot_index;
		slotIndex = _slot_index;
		// A position of -1 leaves placement to ApplySortRule.
		fixedFieldPosIndex = -1;

		inFieldRatioAttackPower = 0.0f;
		inFieldRatioMagicPower = 0.0f;
		inFieldRatioMaxHP = 0.0f;
		inFieldRatioEnergyRegen = 0.0f;
		inFieldRatioDefense = 0.0f;
		inFieldRatioResist = 0.0f;

		SetDefaultState(_default_state);
	}

	private void SetEquipRuneList(System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroDetail.Rune> _runes)
	{
		// _runes must be non-null. A non-empty input always replaces the list, leaving it empty if
		// every entry is skipped; an empty input keeps the existing list.
		int size = _runes.Count;
		if (0 < size)
		{
			equipRuneList = new System.Collections.Generic.List<RuneAbilityInfo>();
			for (int i = 0; i < size; i++)
			{
				ProtoDefine.GameProtocol.DefHeroDetail.Rune item = _runes[i];
				// Null entries and ids of 0 or below are skipped.
				if (null != item && 0 < item.runeId)
				{			
					equipRuneList.Add(new RuneAbilityInfo(new RuneData(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(item.runeId), 0, item.runeId, item.level, item.abilitys, 0), item.abilitys));
				}
			}
		}
	}

	private void SetEquipAccessoryList(System.Collections.Generic.List<ProtoDefine.GameProtocol.DefHeroDetail.Accessory> _accessorys)
	{
		// Follows the same rules as SetEquipRuneList: non-null input, replaced on non-empty, null
		// or non-positive ids skipped.
		int size = _accessorys.Count;
		if (0 < size)
		{
			equipAccessoryList = new System.Collections.Generic.List<AccessoryAbilityInfo>();
			for (int i = 0; i < size; i++)
			{
				ProtoDefine.GameProtocol.DefHeroDetail.Accessory item = _accessorys[i];
				if (null != item && 0 < item.accessoryId)
				{
					equipAccessoryList.Add(new AccessoryAbilityInfo(new AccessoryData(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(item.accessoryId), 0, item.accessoryId, item.level, item.abilitys, 0, 0), item.abilitys));
				}
			}
		}
	}

	public void SetDefaultState(ProtoDefine.GameProtocol.DefHeroState _default_state )
	{
		if (null != _default_state)
		{
			// A server state overrides both values; health 0 here makes the hero dead from the
			// start.
			defaultHealth = _default_state.health;
			defaultActiveSkillCooltime = _default_state.skillCooltime;
		}
		else
		{
			ApplyDefaultState();
		}
	}

	// 서버에서 따로 내려 주지 않는 것은 보통은 기본값으로 셋팅
	public void ApplyDefaultState()
	{
		// With int.MaxValue, IsAliveActor is true for any valid actor that has no server state.
		defaultHealth = int.MaxValue;     
		defaultActiveSkillCooltime = 0;  
	}

	public void SetEnemyLeaderSkill(int _skill_id)
	{
		leaderSkill = _skill_id;
	}
}
