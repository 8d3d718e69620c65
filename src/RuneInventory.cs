/*
 * Rune is a plain record of a rune's level, id, slot and abilities. ActorRuneInven keeps four
 * equip slots of RuneAbilityInfo for one owner ActorData. Equip and Unequip change one slot, and
 * Init or the list overload of Equip rebuilds all four slots from a hero's rune list. Each change,
 * and each matching RuneDataMgr event, ends in UpdateRuneSet, which recomputes RuneSetInfo from
 * the owner's actorScript and the slots.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public class Rune
{
    public int level { get; set;}
    public int runeId { get; set; }
    public int slot { get; set; }
    public List<DefAbility> abilitys;
}

public class ActorRuneInven
{
    ActorData _owner;

    /// <summary>
    /// Indexed by EquipSlot values, which must be 0 to 3 or the write throws
    /// IndexOutOfRangeException. Equip does not range-check them.
    /// </summary>
    RuneAbilityInfo[] _equip_slots = new RuneAbilityInfo[4];
    public RuneAbilityInfo[] EquipSlots
    {
        get { return _equip_slots; }
    }

    RuneSetInfo _rune_set_info = new RuneSetInfo();
    public RuneSetInfo RuneSetInfo
    {
        get { return _rune_set_info; }
    }

    System.Action<RuneData> _on_removed_equip_rune;
    System.Action<RuneData> _on_enchant_rune;

    public ActorRuneInven(ActorData owner)
    {
        _owner = owner;

        // The handlers capture only this weak reference, not the object itself, and do nothing
        // once the target has been collected.
        var weak_self = new System.WeakReference(this);
        _on_removed_equip_rune = rd => { var inven = weak_self.Target as ActorRuneInven; if (inven != null) inven.OnRemovedEquipRune(rd); };
        _on_enchant_rune = rd => { var inven = weak_self.Target as ActorRuneInven; if (inven != null) inven.OnEnchantRune(rd); };
        RuneDataMgr.eventRemovedEquipRune += _on_removed_equip_rune;
        RuneDataMgr.eventEnhanceRune += _on_enchant_rune;
    }

    /// <summary>
    /// The static events reach this object only through a weak reference, so it can be collected
    /// and finalized once its owner drops it; the finalizer then unhooks those handlers.
    /// </summary>
    ~ActorRuneInven()
    {
        RuneDataMgr.eventRemovedEquipRune -= _on_removed_equip_rune;
        RuneDataMgr.eventEnhanceRune -= _on_enchant_rune;

        _owner = null;
    }

    /// <summary>
    /// Empties the slots; with a list, equips its runes instead.
    /// </summary>
    public void Init(List<DefHeroDetail.Rune> equip_runes)
    {
        if (equip_runes != null)
        {
            // The list overload clears all four slots before filling them, so Init needs no
            // separate clear in this branch.
            Equip(equip_runes);
            return;
        }

        for (int i = 0; i < 4; ++i)
            _equip_slots[i] = null;
    }

    public void Equip(List<DefHeroDetail.Rune> equip_runes)
    {
        for (int _i = 0; _i < 4; ++_i)
            _equip_slots[_i] = null;

        // A null list would throw here; Init passes only non-null lists.
        for(int i = 0; i < equip_runes.Count; ++i)
        {
            if (equip_runes[i] == null)
                continue;

            var rune_data = new RuneData(null, 0, equip_runes[i].runeId, equip_runes[i].level, equip_runes[i].abilitys, 0);
            if (rune_data != null)
            {
                // The slot comes from the rune record and is not checked. Two records with the
                // same slot leave the later one in place.
                _equip_slots[equip_runes[i].slot] = rune_data.AbilityInfo;
                rune_data.EquipActorData = _owner;
            }
        }

        UpdateRuneSet();   
    }

    public bool Equip(RuneData runeData)
    {
        if (runeData == null)
        {
            return false;
        }

        // A rune put into an occupied slot replaces that slot's info without unequipping the
        // previous rune.
        _equip_slots[runeData.EquipSlot] = runeData.AbilityInfo;
        runeData.EquipActorData = _owner;

        UpdateRuneSet();

        return true;
    }

    public bool Unequip(RuneData runeData)
    {
        if(runeData == null)
        {
            return false;
        }

        _equip_slots[runeData.EquipSlot] = null;
        runeData.EquipActorData = null;

        UpdateRuneSet();

        return true;
    }

    private void OnRemovedEquipRune(RuneData rune_data)
    {
        if (rune_data == null)
            return;

        // Runes equipped on another actor are ignored, because every ActorRuneInven receives the
        // same static events.
        if (_owner != rune_data.EquipActorData)
            return;

        _equip_slots[rune_data.EquipSlot] = null;

        UpdateRuneSet();
    }

    private void OnEnchantRune(RuneData enchant_rune_data)
    {
        if (enchant_rune_data == null)
            return;

        if (_owner != enchant_rune_data.EquipActorData)
            return;

        // An enchant only changes set bonuses when the rune occupies one of this owner's slots.
        if (_equip_slots[enchant_rune_data.EquipSlot] == null)
            return;

        UpdateRuneSet();
    }

    private void UpdateRuneSet()
    {
        _rune_set_info.Apply(_owner.actorScript, _equip_slots);
    }

    public ulong GetEquippedSerialID(int equip_slot)
    {
        if (Helper_Rune.IsValidEquipSlotIndex(equip_slot))
        {
            // Both an empty slot and an invalid index return 0. The invalid index is logged only
            // in debug builds.
            if (_equip_slots[equip_slot] == null)
                return 0;
            else
                return _equip_slots[equip_slot].RuneSerialID;
        }
        else
            if (Debug.isDebugBuild)
            Debug.LogError("ActorRuneInven::GetEquippedSerialID() invalid equip slot index");

        return 0;
    }
}
