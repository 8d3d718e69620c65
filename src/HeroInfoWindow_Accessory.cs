using System;
using System.Collections.Generic;
using UnityEngine;
public partial class HeroInfoWindow_Accessory : MonoBehaviour
{
	public AbilityAccessorySetUI[] abilityAccessorySetArray;
	public HeroAccessorySlotGroup accessorySlotGroup;
	public HeroAccessoryInventory accessoryInventory;
	public GameObject newAccessoryImage;
	public void InitData()
	{
		if (null != accessoryInventory)
		{
			accessoryInventory.InitData();
		}
	}
	/// <summary>
	/// Clears the set panels first, so a null hero leaves them reset and the other parts as they
	/// were.
	/// </summary>
	public void Init(ActorData _data)
	{
		this.Clear();
		if (_data == null)
		{
			return;
		}
		this.InitHeroAccessorySlot(_data);
		// Set abilities are worked out from level, transcendence, awakening and equip slots, so a
		// change to any of them needs a fresh Init.
		this.InitAbilityAccessorySet(_data.actorScript, (int)_data.actorLevel, (int)_data.transLevel, (int)_data.transCount, _data.awakeInven.awakeSlots, _data.AccessoryInven.EquipSlots);
		this.SetActiveNewAccessory();
	}
	private void InitHeroAccessorySlot(ActorData _data)
	{
		if (null != this.accessorySlotGroup)
		{
			this.accessorySlotGroup.Init(_data);
		}
	}
	private void InitHeroAccessorySlot(BattleActorData _data)
	{
		if (null != this.accessorySlotGroup)
		{
			this.accessorySlotGroup.Init(_data);
		}
	}
	private void SetSkillEffect(AccessorySetInfo accessorySetInfo)
	{
		List<GDS_ClientDefine.GDS_Skill> setSkills = accessorySetInfo.AccessorySetSkills;
		// Every slot gets a value, so a slot whose accessory left the set has its effect turned
		// off rather than left on.
		for (int i = 0; i < this.accessorySlotGroup.accessorySlotArray.Length; i++)
		{
			HeroAccessorySlot heroAccessorySlot = this.accessorySlotGroup.accessorySlotArray[i];
			heroAccessorySlot.SetSetEffect(this.IsAbleSetSkillEffect(heroAccessorySlot, setSkills));
		}
	}
	private void Clear()
	{
		if (this.abilityAccessorySetArray != null && 0 < this.abilityAccessorySetArray.Length)
		{
			int num = this.abilityAccessorySetArray.Length;
			for (int i = 0; i < num; i++)
			{
				this.abilityAccessorySetArray[i].InitAccessoryAbility();
			}
		}
	}
	public void OnClickAccessoryInven()
	{
		if (null != this.accessoryInventory)
		{
			this.accessoryInventory.OnOffAccessoryInven();
		}
	}
	public void OnCloseAccessoryInven()
	{
		if (null != this.accessoryInventory)
		{
			this.accessoryInventory.CloseInventory();
		}
	}
	private void OnChangedSelectEquipAccessoryData(AccessoryData _accessory_data)
	{
		if (_accessory_data != null && null != this.accessoryInventory)
		{
			this.accessoryInventory.OpenInventory();
		}
	}
	private void OnRemoveNewAccessory()
	{
		this.SetActiveNewAccessory();
	}
	/// <summary>
	/// The inventory always starts hidden, so it does not stay open from the hero shown before.
	/// </summary>
	private void OnEnable()
	{
		if (null != this.accessoryInventory)
		{
			this.accessoryInventory.SetActiveInventory(false);
		}
		// Each subscription here has a matching removal in OnDisable; add and remove new handlers
		// in pairs, or a disabled window keeps receiving events.
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData += new Action<AccessoryData>(this.OnChangedSelectEquipAccessoryData);
		AccessoryDataMgr.eventEquipAccessory += new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory += new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		AccessoryDataMgr.eventEndEnchantAni += new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventRemoveNewAccessory += new Action(this.OnRemoveNewAccessory);
		// Promote and enhance share one handler, since both change an accessory that may already
		// be in a slot.
		AccessoryDataMgr.eventPromoteAccessory += new Action<AccessoryData>(this.OnChnageSlotAcc);
		AccessoryDataMgr.eventEnhanceAccessory += new Action<AccessoryData>(this.OnChnageSlotAcc);
	}
	private void OnDisable()
	{
		if (null != this.accessoryInventory)
		{
			this.accessoryInventory.SetActiveInventory(false);
		}
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData -= new Action<AccessoryData>(this.OnChangedSelectEquipAccessoryData);
		AccessoryDataMgr.eventEquipAccessory -= new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory -= new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		AccessoryDataMgr.eventEndEnchantAni -= new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventRemoveNewAccessory -= new Action(this.OnRemoveNewAccessory);
		AccessoryDataMgr.eventPromoteAccessory -= new Action<AccessoryData>(this.OnChnageSlotAcc);
		AccessoryDataMgr.eventEnhanceAccessory -= new Action<AccessoryData>(this.OnChnageSlotAcc);
	}
}
