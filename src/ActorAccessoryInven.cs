/*
 * Keeps one actor's four accessory slots as ability infos and keeps the actor's set bonus in step
 * with them. Slots change through the two Equip overloads, Unequip, and two handlers fed by
 * AccessoryDataMgr's static events; each slot change ends in UpdateAccessorySet, which reapplies
 * AccessorySetInfo from the owner's script and the slots. The handlers reach the inventory only
 * through a weak reference, so they never keep it alive.
 */
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public class ActorAccessoryInven {
    //- member field.
    private ActorData   _owner          = null;
    /// <summary>
    /// Indexed by equip slot 0 to 3; null means the slot is empty.
    /// </summary>
    private AccessoryAbilityInfo[]    _equip_slots      = new AccessoryAbilityInfo[4];
    private AccessorySetInfo  _Accessory_set_info   = new AccessorySetInfo();
    private System.Action<AccessoryData> _on_removed_equip_accessory;
    private System.Action<AccessoryData> _on_enchant_accessory;
    
    //- public accessor.
    public AccessoryAbilityInfo[]  EquipSlots { get { return _equip_slots; } }
    public AccessorySetInfo  AccessorySetInfo { get { return _Accessory_set_info; } }
    
    //- method.
    public ActorAccessoryInven(ActorData owner) {
        _owner  = owner;
        
        // events.
        var weak_self = new System.WeakReference(this);
        // The lambdas capture only the weak reference, not this; once the inventory is collected,
        // Target is null and the event is ignored.
        _on_removed_equip_accessory = ad => { var inven = weak_self.Target as ActorAccessoryInven; if (inven != null) inven.OnRemovedEquipAccessory(ad); };
        _on_enchant_accessory       = ad => { var inven = weak_self.Target as ActorAccessoryInven; if (inven != null) inven.OnEnchantAccessory(ad); };
        AccessoryDataMgr.eventRemovedEquipAccessory += _on_removed_equip_accessory;
        AccessoryDataMgr.eventEnhanceAccessory      += _on_enchant_accessory;
    }

    /// <summary>
    /// The static events reach this inventory only through a weak reference, so it can be
    /// collected once its owner drops it; the finalizer then unhooks those handlers.
    /// </summary>
    ~ActorAccessoryInven() {
        // events.
        AccessoryDataMgr.eventRemovedEquipAccessory -= _on_removed_equip_accessory;
        AccessoryDataMgr.eventEnhanceAccessory      -= _on_enchant_accessory;

        _owner  = null;
    }


    public void Equip(List<DefHeroDetail.Accessory> equip_Accessorys)
    {
        // Rebuilds from scratch: every slot is cleared first, so an empty list leaves all four
        // empty.
        for (int i = 0; i < 4; i++)
            _equip_slots[i] = null;

        for (int i = 0; i < equip_Accessorys.Count; ++i)
        {
            if (equip_Accessorys[i] == null)
                continue;

            AccessoryData AccessoryData = new AccessoryData(null, 0, equip_Accessorys[i].accessoryId, equip_Accessorys[i].level, equip_Accessorys[i].abilitys, 0, 0);
            if (AccessoryData != null)
            {
                // The entry's slot number is used as the index directly, so it must be 0 to 3; a
                // later entry with the same slot overwrites the earlier one.
                _equip_slots[equip_Accessorys[i].slot]  = AccessoryData.AbilityInfo;
                AccessoryData.EquipActorData            = _owner;
            }
        }

        // One set refresh after all slots are filled rather than one per item.
        UpdateAccessorySet();
    }

    public bool Equip(AccessoryData AccessoryData) {
        if (AccessoryData != null) {
            // EquipSlot picks the slot, replacing whatever ability info was there.
            _equip_slots[AccessoryData.EquipSlot]   = AccessoryData.AbilityInfo;
            AccessoryData.EquipActorData            = _owner;

            UpdateAccessorySet();

            return true;
        }
        return false;
    }

    public bool Unequip(AccessoryData AccessoryData) {
        if (AccessoryData != null) {
            ActorData owner = AccessoryData.EquipActorData;

            _equip_slots[AccessoryData.EquipSlot]   = null;
            AccessoryData.EquipActorData            = null;
            
            UpdateAccessorySet();
                
            return true;
        }
        return false;
    }

    private void OnRemovedEquipAccessory(AccessoryData Accessory_data) {
        if (Accessory_data == null)
            return;

        // Reference check: only an accessory equipped on this actor clears a slot here.
        if (_owner != Accessory_data.EquipActorData)
            return;

        _equip_slots[Accessory_data.EquipSlot] = null;

        UpdateAccessorySet();
    }
    
    private void OnEnchantAccessory(AccessoryData enchant_Accessory_data) {
        if (enchant_Accessory_data == null)
            return;
        
        if (_owner != enchant_Accessory_data.EquipActorData)
            return;
        
        // The set is recomputed only if this actor still has that slot filled.
        if (_equip_slots[enchant_Accessory_data.EquipSlot] == null)
            return;
        
        UpdateAccessorySet();
    }

    private void UpdateAccessorySet() {
        _Accessory_set_info.Apply(_owner.actorScript, _equip_slots);
    }

    /// <summary>
    /// Returns 0 both for an index that fails IsValidEquipSlotIndex and for an empty slot, so 0
    /// means no accessory.
    /// </summary>
    public ulong GetEquippedSerialID(int equip_slot) {
        if (Helper_Accessory.IsValidEquipSlotIndex(equip_slot)) {
            if (_equip_slots[equip_slot] == null)
                return 0;

            return _equip_slots[equip_slot].AccessorySerialID;
        }
        return 0;
    }
}
