using UnityEngine;

public partial class HeroInfoWindow_Rune : MonoBehaviour
{
	public AbilityRuneSetUI abilityRuneFullSet;
	public AbilityRuneSetUI[] abilityRuneSetArray;
	public HeroRuneSlotGroup ruenSlotGroup;
	public HeroRuneInventory runeInventory;
	public GameObject newRuneImage;

	#region public function;
	public void InitData()
	{
		if (null != runeInventory)
			runeInventory.InitData();
	}

	/// <summary>
	/// init function;
	/// </summary>
	/// <param name="_data"></param>
	public void Init(ActorData _data)
	{
		// Ability rune set UIs are reset before the null check, so a null actor leaves them empty
		// rather than showing the previous hero.
		Clear();

		if (_data == null)
			return;

		// 1. set equip rune slot;
		InitHeroRuneSlot(_data);
		// 2. set equip ability-rune set info;
		InitAbilityRuneSet(_data.actorScript, _data.actorLevel, _data.transLevel, _data.transCount,
							_data.awakeInven.awakeSlots, _data.RuneInven.EquipSlots);
		// 3. set acquired new rune img active;
		SetActiveNewRune();
	}

	void InitHeroRuneSlot(ActorData _data)
	{
		if (null != ruenSlotGroup)
			ruenSlotGroup.Init(_data);
	}

	void InitHeroRuneSlot(BattleActorData _data)
	{
		if (null != ruenSlotGroup)
			ruenSlotGroup.Init(_data);
	}

	void Clear()
	{
		if (null != abilityRuneFullSet)
			abilityRuneFullSet.InitRuneAbility();

		// Elements are not null-checked; every entry of abilityRuneSetArray must be assigned in
		// the inspector.
		if (abilityRuneSetArray != null && 0 < abilityRuneSetArray.Length)
		{
			int arrayLength = abilityRuneSetArray.Length;
			for (int i = 0; i < arrayLength; i++)
			{
				abilityRuneSetArray[i].InitRuneAbility();
			}
		}
	}


	/// <summary>
	/// call from UISelecter;
	/// </summary>
	public void OnClickRuneInven()
	{
		if (null != runeInventory)
			runeInventory.OnOffRuneInven();
	}

	/// <summary>
	/// call from UISelecter;
	/// </summary>
	public void OnCloseRuneInven()
	{
		if (null != runeInventory)
			runeInventory.CloseInventory();
	}
	#endregion;

	#region private function;
	/// <summary>
	/// called on changed rune data option;
	/// called on changed selected equip rune;
	/// </summary>
	/// <param name="_rune_data"></param>
	void OnChangedSelectEquipRuneData(RuneData _rune_data)
	{
		// A null rune means the selection was cleared, so the inventory is only opened for a real
		// rune.
		if (_rune_data != null && null != runeInventory)
			runeInventory.OpenInventory();
	}

	void OnRemoveNewRune()
	{
		SetActiveNewRune();
	}
	#endregion;

	#region virtual - public function;
	/// <summary>
	/// Inventory starts hidden each time this tab is enabled, so it never reappears already open
	/// from a previous visit.
	/// </summary>
	void OnEnable()
	{
		// close rune inventory;
		if (null != runeInventory)
			runeInventory.SetActiveInventory(false);

		// rune data action;
		RuneDataMgr.eventChangeRuneDataOption += OnChangedSelectEquipRuneData;
		// The option-change and select-equip events share one handler; both open the inventory for
		// a non-null rune.
		RuneDataMgr.eventChangedSelectEquipRuneData += OnChangedSelectEquipRuneData;
		RuneDataMgr.eventEquipRune += OnEquipRune;
		RuneDataMgr.eventUnequipRune += OnUnequipRune;
		RuneDataMgr.eventEndEnchantAni += OnEndEnchantAni;
		RuneDataMgr.eventRemoveNewRune += OnRemoveNewRune;
	}

	void OnDisable()
	{
		// close rune inventory;
		if (null != runeInventory)
			runeInventory.gameObject.SetActive(false);

		// rune data action;
		RuneDataMgr.eventChangeRuneDataOption -= OnChangedSelectEquipRuneData;
		RuneDataMgr.eventChangedSelectEquipRuneData -= OnChangedSelectEquipRuneData;
		RuneDataMgr.eventEquipRune -= OnEquipRune;
		RuneDataMgr.eventUnequipRune -= OnUnequipRune;
		RuneDataMgr.eventEndEnchantAni -= OnEndEnchantAni;
		RuneDataMgr.eventRemoveNewRune -= OnRemoveNewRune;
	}
	#endregion;

	/// <summary>
	/// Another player's hero: the runes its battle data carry.
	/// </summary>
	public void Init(BattleActorData _data)
	{
		Clear();

		InitHeroRuneSlot(_data);
		InitAbilityRuneSet(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_data.actorID), _data.actorLevel, _data.transLevel, _data.transCount,
							_data.GetAwakeArray(), _data.GetRuneArray());
	}

	/// <summary>
	/// Shows the set skills the equipped runes complete, one per set panel.
	/// </summary>
	void InitAbilityRuneSet(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _trans_level, int _trans_count,
							AwakeInfo[] _awake_array, RuneAbilityInfo[] _equip_rune_array)
	{
		if (_actor_script == null || _equip_rune_array == null || abilityRuneSetArray == null)
			return;

		RuneSetInfo rune_set_info = new RuneSetInfo();
		rune_set_info.Apply(_actor_script, _equip_rune_array);

		System.Collections.Generic.List<GDS_ClientDefine.GDS_Skill> set_skills = rune_set_info.runeSetSkills;
		for (int i = 0; i < set_skills.Count && i < abilityRuneSetArray.Length; i++)
		{
			GDS_ClientDefine.GDS_Skill skill = set_skills[i];
			abilityRuneSetArray[i].SetAbilityRune(LocalizeMgr.GetLocalizeString(skill.InName), skill, rune_set_info.GetRuneSetIconPath(skill.ID));
		}
	}

	/// <summary>
	/// The new mark shows while any held rune is still marked as newly acquired.
	/// </summary>
	void SetActiveNewRune()
	{
		bool is_new = false;
		foreach (RuneData rune_data in RuneDataMgr.Instance.runeDatas)
		{
			if (0 < DataStorage.PlayInfo.LoadNewRune(rune_data.runeSerialID))
			{
				is_new = true;
				break;
			}
		}

		UIMgr.SetActive(newRuneImage, is_new);
	}

	void OnEquipRune(RuneData _rune_data, ActorData _actor_data)
	{
		Init(_actor_data);
	}

	void OnUnequipRune(RuneData _rune_data, ActorData _actor_data)
	{
		Init(_actor_data);
	}

	void OnEndEnchantAni(bool _is_success)
	{
		Init(ActorDataMgr.Instance.selectedActorData);
	}
}
