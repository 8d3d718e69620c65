public partial class RuneAbilityInfo
{
    /// <summary>
    /// Built from a live RuneData, which supplies the serial, id, set id, enchant level and slot,
    /// so the rune's runeScript must already be set when this runs.
    /// </summary>
    public RuneAbilityInfo(RuneData runeData, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> abilities)
    {
        _serialID = runeData.runeSerialID;
        _runeID = runeData.runeID;
        _rune_set_id = runeData.runeScript.RuneSet;
        _enchant_level = runeData.enchantLevel;
        // The slot index is the rune type's enum value cast to int.
        runeSlotIndex = (int)runeData.runeScript.RuneType;

        // The server list is kept as given in DefAbilities, while LoadAbilities turns it into
        // RuneAbility entries.
        _defAbilities = abilities;
        
        _abils = new System.Collections.Generic.List<RuneAbility>();
        _abils.Clear();

        LoadAbilities(runeData.runeScript, abilities);
    }

    /// <summary>
    /// A rune known only by id (a link or a reward): its script gives set and slot, the server's
    /// abilities its options.
    /// </summary>
    public RuneAbilityInfo(int _rune_id, int _level, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities)
    {
        // No serial is known here, so RuneSerialID stays 0.
        GDS_ClientDefine.GDS_Rune script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_rune_id);
        _runeID = _rune_id;
        _rune_set_id = script.RuneSet;
        _enchant_level = _level;
        runeSlotIndex = (int)script.RuneType;
        _defAbilities = _abilities;
        _abils = new System.Collections.Generic.List<RuneAbility>();

        LoadAbilities(script, _abilities);
    }

    /// <summary>
    /// Behaves like the level-taking constructor with level 0.
    /// </summary>
    public RuneAbilityInfo(int _rune_id, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities)
        : this(_rune_id, 0, _abilities)
    {
    }

    /// <summary>
    /// A rune whose abilities are already made (the fixed abilities of a table row).
    /// </summary>
    public RuneAbilityInfo(int _rune_id, System.Collections.Generic.List<RuneAbility> _abilities, int _level)
    {
        // Neither LoadAbilities nor the five-entry cap applies here. The given list becomes
        // Abilitys as it is, as the same list object, and DefAbilities stays null.
        GDS_ClientDefine.GDS_Rune script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_rune_id);
        _runeID = _rune_id;
        _rune_set_id = script.RuneSet;
        _enchant_level = _level;
        runeSlotIndex = (int)script.RuneType;
        _abils = _abilities;
    }

    /// <summary>
    /// Each server ability names its ability group row, which gives its type and increase.
    /// </summary>
    private void LoadAbilities(GDS_ClientDefine.GDS_Rune _script, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities)
    {
        // A null server list leaves the ability list empty.
        if (null == _abilities)
            return;

        for (int i = 0; i < _abilities.Count; ++i)
        {
            GDS_ClientDefine.GDS_AbilityGroup group = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AbilityGroup>(_abilities[i].abilityId);
            // Abilities whose group row is missing are skipped, so the result can hold fewer
            // entries than the server sent.
            if (null == group)
                continue;

            // The type, id and increase come from the group row, the value and upgrade come from
            // the server, and the enchant cap comes from the rune script.
            AddAbility_from_server(group.AbilityType, group.ID, group.IncAbililty, _abilities[i].value, _script.MaxEnchantAbility, _abilities[i].upgrade);
        }
    }

    public ulong RuneSerialID
    {
        get
        {
            return _serialID;
        }
    }
    ulong _serialID;

    public int RuneID 
    {
        get 
        { 
            return _runeID; 
        }
    }
    int _runeID;

    public int EnchantLevel 
    {
        get
        {
            return _enchant_level;
        }
        set
        {
            _enchant_level = value;
        }
    }
    int _enchant_level;

    public int RuneSetID 
    {
        get
        {
            return _rune_set_id;
        }
    }
    int _rune_set_id;

    public int runeSlotIndex { get; private set; }

    System.Collections.Generic.List<RuneAbility> _runeAbilities = new System.Collections.Generic.List<RuneAbility>();
    public System.Collections.Generic.List<RuneAbility> Abilitys
    {
        get
        {
            return _abils;
        }
    }
    System.Collections.Generic.List<RuneAbility> _abils;


    public System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> DefAbilities
    {
        get
        {
            return _defAbilities;
        }
    }
    System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _defAbilities;


    /// <summary>
    /// Server values arrive as integers in tenths, so 125 becomes 12.5 before it is merged.
    /// </summary>
    public void AddAbility_from_server(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, int finalValue, float fMaxEnchantAbil, int abilityupgrade)
    {
        AddAbility(eAbilType, iAbilID, fIncAbil, finalValue * 0.1f, fMaxEnchantAbil, abilityupgrade);
    }

    public void ChangeAbility_from_server(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, int finalValue, float fMaxEnchantAbil, int abilityupgrade,int changeslotindex)
    {
        // Replaces the entry at changeslotindex in place and keeps the order of the others. Unlike
        // AddAbility it neither merges nor checks the five-entry cap. The index must be valid for
        // both RemoveAt and Insert.
        _abils.RemoveAt(changeslotindex);

        RuneAbility runeAbil = new RuneAbility();
        runeAbil.abilityID = iAbilID;
        runeAbil.eAbilType = eAbilType;
        runeAbil.abilValue = finalValue * 0.1f;
        runeAbil.incAbil = fIncAbil;
        runeAbil.maxEnchantAbil = fMaxEnchantAbil;
        runeAbil.abilityupgrade = abilityupgrade;
        _abils.Insert(changeslotindex, runeAbil);
    }

    private void AddAbility(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, float finalValue, float fMaxEnchantAbi, int abilityupgrade)
    {
        // An entry with the same type and id is merged: the values add and the upgrade is
        // overwritten, so 12.5 followed by 3.0 gives one entry of 15.5.
        RuneAbility runeAbil = FindAbil(eAbilType, iAbilID);
        if (runeAbil != null)
        {
            runeAbil.abilityupgrade = abilityupgrade;
            runeAbil.abilValue = runeAbil.abilValue + finalValue;
        }
        else
        {
            // Allows at most five distinct entries; a sixth new one is dropped and logged only in
            // debug builds.
            if (_abils.Count >= 5)
            {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.LogError(string.Format("rune random option overflow! runeID:'{0}'.serial:'{1}' count : {2} ", _runeID, _serialID, _abils.Count));
                return;
            }

            RuneAbility newRuneAbil = new RuneAbility();
            newRuneAbil.abilityID = iAbilID;
            newRuneAbil.eAbilType = eAbilType;
            newRuneAbil.abilValue = finalValue;
            newRuneAbil.incAbil = fIncAbil;
            newRuneAbil.maxEnchantAbil = fMaxEnchantAbi;
            newRuneAbil.abilityupgrade = abilityupgrade;
            _abils.Add(newRuneAbil);
        }
    }

    private RuneAbility FindAbil(GDE_AbilityType eAbilType, int abilityID)
    {
        return _abils.Find(runeAbil => runeAbil != null && runeAbil.eAbilType == eAbilType && runeAbil.abilityID == abilityID);
    }

}

public class RuneData
{
    //mark select item
    bool _IsCheck;
    public bool IsCheck
    {
        set
        {
            if( _IsCheck != value)
            {
                _IsCheck = value;
            }
        }
        get
        {
            return _IsCheck;
        }
    }

    public ulong runeSerialID 
    {
        get 
        { 
            return rune_serial_id;
        }
    }

    public int runeID 
    { 
        get 
        { 
            return rune_id; 
        } 
    }

    public GDS_ClientDefine.GDS_Rune runeScript { get; private set; }

    /// <summary>
    /// Changing the level keeps the ability info's EnchantLevel in step and raises
    /// eventChangeRuneEnchatLevel with the old and new level. Setting the same value does nothing.
    /// </summary>
    public int enchantLevel 
    {
        set 
        {
            if (enchant_level != value)
            {
                var before = enchant_level;
                enchant_level = value;
                rune_ability_list.EnchantLevel = value;

                if(eventChangeRuneEnchatLevel != null)
                    eventChangeRuneEnchatLevel(this, before, enchant_level);
            }
        }
        get
        {
            return enchant_level;
        }
    }

    public int OptionChangeCount 
    {
        get 
        {
            return option_change_level;
        }
        set 
        {
            if (option_change_level != value)
            {
                option_change_level = value;
            }
        }
    }

    /// <summary>
    /// One above the current level, capped at 15, so 14 and 15 both give 15.
    /// </summary>
    public int nextEnchantLevel
    {
        get
        {
            int nextEnchant_level = enchant_level + 1;
            if (nextEnchant_level >= 15)
                nextEnchant_level = 15;
            return nextEnchant_level;
        }
    }

    public ActorData EquipActorData
    {
        get
        {
            return _equipActorData;
        }
        set
        {
            _equipActorData = value;
        }
    }
    private ActorData _equipActorData;
    /// <summary>
    /// Equipped means an actor reference is held, and that reference is set from outside through
    /// EquipActorData.
    /// </summary>
    public bool IsEquipped
    {
        get
        {
            if(_equipActorData != null)
            {
                return true;
            }
            return false;
        }
    }

    public int EquipSlot 
    {
        get 
        {
            // Without a script the slot falls back to RuneEquipSlot.End cast to int.
            return (int)(runeScript != null ? Helper_Rune.GetEquipSlot(runeScript.RuneType) : RuneEquipSlot.End);
        }
    }

    public RuneAbilityInfo AbilityInfo 
    {
        get 
        {
            return rune_ability_list; 
        }
    }


    /// <summary>
    /// These are static events, so each subscriber hears about every rune, which is passed as the
    /// first argument.
    /// </summary>
    public static event System.Action<RuneData> eventChangeRuneGrade;
    public static event System.Action<RuneData, int,int> eventChangeRuneEnchatLevel;

    ~RuneData()
    {
        runeScript = null;
        rune_ability_list = null;
    }

    /// <summary>
    /// Only sends the removed-rune notice through RuneDataMgr; it does not take the rune out of any
    /// inventory.
    /// </summary>
    public void Remove()
    {
        RuneDataMgr.SendEvent_RemovedEquipRune(this);
    }

    /// <summary>
    /// A rune of the server's data; a null script is looked up by rune id.
    /// </summary>
    public RuneData(GDS_ClientDefine.GDS_Rune _script, ulong _serial, int _rune_id, int _enchant_level, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities, int _option_change_count)
    {
        rune_serial_id = _serial;
        rune_id = _rune_id;
        // runeScript is resolved before the ability info is built, because that constructor reads
        // RuneSet and RuneType from it.
        runeScript = (null != _script) ? _script : GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_rune_id);
        // The field is written directly, so construction raises no enchant event and does not
        // touch the ability info, which does not exist yet.
        enchant_level = _enchant_level;
        option_change_level = _option_change_count;

        // Must stay last, because RuneAbilityInfo copies the serial, id, script data and enchant
        // level from this object.
        rune_ability_list = new RuneAbilityInfo(this, _abilities);
    }

    public void ChangeRuneGrade(GDS_ClientDefine.GDS_Rune new_rune_script)
    {
        // A null script is ignored, and the grade event fires only after the new script is in
        // place.
        if(new_rune_script != null)
        {
            runeScript = new_rune_script;

            if(eventChangeRuneGrade != null)
                eventChangeRuneGrade(this);
        }
    }

    ulong rune_serial_id;
    int rune_id;
    int enchant_level;
    int option_change_level;

    RuneAbilityInfo rune_ability_list;
}

public class RuneInventory
{
    public System.Collections.Generic.Dictionary<ulong, RuneData> RuneDataDic = new System.Collections.Generic.Dictionary<ulong, RuneData>();

    public RuneInventory()
    { }

    public RuneData FindRune(ulong rune_serial)
    {
        RuneData dst_rune_data = null;
        if (RuneDataDic.TryGetValue(rune_serial, out dst_rune_data))
        {
            return dst_rune_data;
        }
        return null;
    }

    public bool AddRune(RuneData runeData)
    {
        // Runes are keyed by serial, so a rune whose serial is already present is refused and the
        // stored one is kept.
        var asm = FindRune(runeData.runeSerialID);
        if (asm == null)
        {
            RuneDataDic.Add(runeData.runeSerialID, runeData);
            return true;
        }

        return false;
    }

    public bool DelRune(ulong rune_serial)
    {
        // Unlike Clear, deleting one rune does not call its Remove, so no removed-rune notice is
        // sent.
        if (RuneDataDic.ContainsKey(rune_serial))
        {
            RuneDataDic.Remove(rune_serial);
            return true;
        }
        return false;
    }

    public void Clear()
    {
        // Every rune gets its Remove notice before the dictionary is emptied.
        System.Collections.IDictionaryEnumerator iter = RuneDataDic.GetEnumerator();
        while (iter.MoveNext())
        {
            (iter.Value as RuneData).Remove();
        }

        RuneDataDic.Clear();
    }
}
