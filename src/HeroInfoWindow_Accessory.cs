/*
 * Shows a hero's accessory slots, the set skills its equipped accessories complete, and a badge
 * when any owned accessory is still marked new. Init clears the set-skill panels, fills the slot
 * group, builds an AccessorySetInfo from the equipped accessories to fill the panels, and then
 * lights the slots that share a set. While enabled, it listens to AccessoryDataMgr's static events
 * and redraws on equip, unequip, enchant end, promotion and enhancement. OnDisable removes each
 * handler that OnEnable adds, so the two lists must stay paired or a disabled window keeps
 * reacting.
 */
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
	public void Init(ActorData _data)
	{
		// Clear runs first, even for null data, so set-skill panels from the previous hero never
		// stay visible when the new one completes fewer sets.
		this.Clear();
		if (_data == null)
		{
			return;
		}
		this.InitHeroAccessorySlot(_data);
		// Runs after the slot group is initialized, because the set effect reads each slot's
		// current accessory.
		this.InitAbilityAccessorySet(_data.actorScript, _data.actorLevel, _data.transLevel, _data.transCount, _data.awakeInven.awakeSlots, _data.AccessoryInven.EquipSlots);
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
	/// <summary>
	/// Turns the set effect on or off for every slot; callers check that the slot group and its
	/// array exist before calling.
	/// </summary>
	private void SetSkillEffect(AccessorySetInfo accessorySetInfo)
	{
		List<GDS_ClientDefine.GDS_Skill> setSkills = accessorySetInfo.AccessorySetSkills;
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
			// Each panel is reset here; panels that a later fill does not reach stay empty.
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
		// Only a non-null selection opens the inventory; a cleared selection leaves it as it is.
		if (_accessory_data != null && null != this.accessoryInventory)
		{
			this.accessoryInventory.OpenInventory();
		}
	}
	private void OnRemoveNewAccessory()
	{
		// Recomputes the badge from all owned accessories, so it stays on while any other one is
		// still marked new.
		this.SetActiveNewAccessory();
	}
	private void OnEnable()
	{
		if (null != this.accessoryInventory)
		{
			// The inventory starts hidden each time the window is shown, and it is hidden again
			// when the window goes away.
			this.accessoryInventory.SetActiveInventory(false);
		}
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData += new Action<AccessoryData>(this.OnChangedSelectEquipAccessoryData);
		AccessoryDataMgr.eventEquipAccessory += new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory += new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		AccessoryDataMgr.eventEndEnchantAni += new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventRemoveNewAccessory += new Action(this.OnRemoveNewAccessory);
		AccessoryDataMgr.eventPromoteAccessory += new Action<AccessoryData>(this.OnChnageSlotAcc);
		AccessoryDataMgr.eventEnhanceAccessory += new Action<AccessoryData>(this.OnChnageSlotAcc);
	}
	private void OnDisable()
	{
		if (null != this.accessoryInventory)
		{
			this.accessoryInventory.SetActiveInventory(false);
		}
		// A newly built delegate for the same instance method compares equal to the one added, so
		// each -= removes its match.
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData -= new Action<AccessoryData>(this.OnChangedSelectEquipAccessoryData);
		AccessoryDataMgr.eventEquipAccessory -= new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory -= new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		AccessoryDataMgr.eventEndEnchantAni -= new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventRemoveNewAccessory -= new Action(this.OnRemoveNewAccessory);
		AccessoryDataMgr.eventPromoteAccessory -= new Action<AccessoryData>(this.OnChnageSlotAcc);
		AccessoryDataMgr.eventEnhanceAccessory -= new Action<AccessoryData>(this.OnChnageSlotAcc);
	}
	/// <summary>
	/// Another player's hero: the accessories its battle data carry.
	/// </summary>
	public void Init(BattleActorData _data)
	{
		this.Clear();
		// Unlike Init(ActorData), this leaves the new-accessory badge as it was.
		this.InitHeroAccessorySlot(_data);
		this.InitAbilityAccessorySet(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_data.actorID), _data.actorLevel, _data.transLevel, _data.transCount, _data.GetAwakeArray(), _data.GetAccessoryArray());
	}
	/// <summary>
	/// Shows the set skills the equipped accessories complete and lights the slots that take part.
	/// </summary>
	private void InitAbilityAccessorySet(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _trans_level, int _trans_count, AwakeInfo[] _awake_array, AccessoryAbilityInfo[] _equip_accessory_array)
	{
		// Without an actor script or an equipped list, nothing is filled, and the panels stay as
		// Clear left them.
		if (_actor_script == null || _equip_accessory_array == null)
		{
			return;
		}
		AccessorySetInfo accessorySetInfo = new AccessorySetInfo();
		accessorySetInfo.Apply(_actor_script, _equip_accessory_array);
		List<GDS_ClientDefine.GDS_Skill> setSkills = accessorySetInfo.AccessorySetSkills;
		if (this.abilityAccessorySetArray != null)
		{
			// Bounded by both counts: set skills beyond the number of panels are not shown, and
			// spare panels stay cleared.
			for (int i = 0; i < setSkills.Count && i < this.abilityAccessorySetArray.Length; i++)
			{
				GDS_ClientDefine.GDS_Skill skill = setSkills[i];
				this.abilityAccessorySetArray[i].SetAbilityAccessory(LocalizeMgr.GetLocalizeString(skill.InName), skill, accessorySetInfo.GetAccessorySetIconPath(skill.ID));
			}
		}
		if (null != this.accessorySlotGroup && this.accessorySlotGroup.accessorySlotArray != null)
		{
			this.SetSkillEffect(accessorySetInfo);
		}
	}
	/// <summary>
	/// A slot shows the set effect while a set skill is active and two or more equipped pieces share
	/// its accessory's set.
	/// </summary>
	private bool IsAbleSetSkillEffect(HeroAccessorySlot _slot, List<GDS_ClientDefine.GDS_Skill> _set_skills)
	{
		int setID = this.GetAccessorySet(_slot);
		// Empty slots and accessories without a set give 0 and never light. Example: slots holding
		// sets 3, 3 and 7 light the two set-3 slots (count 2) but not the set-7 one (count 1).
		if (setID <= 0 || _set_skills == null || _set_skills.Count == 0)
		{
			return false;
		}
		int count = 0;
		for (int i = 0; i < this.accessorySlotGroup.accessorySlotArray.Length; i++)
		{
			if (this.GetAccessorySet(this.accessorySlotGroup.accessorySlotArray[i]) == setID)
			{
				count++;
			}
		}
		return 2 <= count;
	}
	private int GetAccessorySet(HeroAccessorySlot _slot)
	{
		if (_slot == null)
		{
			return 0;
		}
		// The slot's accessory data, when present, wins over the script the slot holds directly.
		GDS_ClientDefine.GDS_Accessory script = (_slot.curAccessoryData != null) ? _slot.curAccessoryData.AccessoryScript : _slot.curAccessoryScript;
		return (script != null) ? script.AccSet : 0;
	}
	private void SetActiveNewAccessory()
	{
		bool isNew = false;
		foreach (AccessoryData accessoryData in AccessoryDataMgr.Instance.accessoryDatas)
		{
			// Stops at the first owned accessory with a positive new mark in the stored play info.
			if (0 < DataStorage.PlayInfo.LoadNewAccessory(accessoryData.AccessorySerialID))
			{
				isNew = true;
				break;
			}
		}
		UIMgr.SetActive(this.newAccessoryImage, isNew);
	}
	private void OnEquipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnUnequipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnEndEnchantAni(bool _is_success)
	{
		// Redraws the selected hero whether the enchant succeeded or not.
		this.Init(ActorDataMgr.Instance.selectedActorData);
	}
	/// <summary>
	/// An accessory promoted or enhanced while equipped on the shown hero changes its slot.
	/// </summary>
	private void OnChnageSlotAcc(AccessoryData _accessory_data)
	{
		// Compared by reference with the selected hero, so accessories on other heroes are
		// ignored.
		if (_accessory_data != null && _accessory_data.EquipActorData == ActorDataMgr.Instance.selectedActorData)
		{
			this.Init(ActorDataMgr.Instance.selectedActorData);
		}
	}
}
