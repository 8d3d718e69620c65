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
}
