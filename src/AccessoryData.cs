/*
 * Client-side state of one owned accessory: server serial and id, sheet script, enchant level,
 * option-change count, experience and the equipping actor. The constructor resolves the script,
 * looking it up by id when none is given, then builds an AccessoryAbilityInfo from this object, so
 * the option list shares its id, set and slot. Static events report enchant level and grade
 * changes to any listener, and setters that change nothing raise nothing. Experience is kept
 * twice: SetExp updates the current value and its level range, while SetBeforData copies the
 * current values into the before fields.
 */
using System;
using GDS_ClientDefine;
using UnityEngine;

public class AccessoryData
{
    public static event System.Action<AccessoryData, int, int> eventChangedExp;
    public static event System.Action<AccessoryData> eventChangeAccessoryGrade;
    public static event System.Action<AccessoryData, int, int> eventChangeAccessoryEnchatLevel;

    bool _IsCheck;
    private ulong Accessory_serial_id;
    private int Accessory_id;
    private int enchant_level;
    private int option_change_level;

    private ActorData _equipActorData;
    private AccessoryAbilityInfo Accessory_ability_list;

    public bool IsCheck
    {
        get { return _IsCheck; }
        set
        {
            if (_IsCheck != value)
            {
                _IsCheck = value;
            }
        }
    }
    public ulong AccessorySerialID { get { return Accessory_serial_id; } }
    public int AccessoryID { get { return Accessory_id; } }
    public GDS_ClientDefine.GDS_Accessory AccessoryScript { get; private set; }
    /// <summary>
    /// Setting a different level also updates the ability info's EnchantLevel, then raises
    /// eventChangeAccessoryEnchatLevel with the old and new level, for example 3 and 4. Setting the
    /// same level does nothing.
    /// </summary>
    public int enchantLevel
    {
        get { return enchant_level; }
        set
        {
            if (enchant_level != value)
            {
                int preLevel = enchant_level;

                enchant_level = value;
                Accessory_ability_list.EnchantLevel = value;

                if (eventChangeAccessoryEnchatLevel != null)
                {
                    eventChangeAccessoryEnchatLevel(this, preLevel, enchant_level);
                }
            }
        }
    }

    public int OptionChangeCount
    {
        get { return option_change_level; }
        set
        {
            if (option_change_level != value)
            {
                option_change_level = value;
            }
        }
    }


    /// <summary>
    /// One above the current level, capped at AccessoryMaxLv. With a cap of 10, level 8 gives 9,
    /// and levels 9 or 10 give 10.
    /// </summary>
    public int nextEnchantLevel
    {
        get
        {
            int next_level = enchant_level + 1;
            if (next_level >= GameDB.AccessoryMaxLv)
            {
                next_level = GameDB.AccessoryMaxLv;
            }
            return next_level;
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

    /// <summary>
    /// True whenever an actor is assigned through EquipActorData.
    /// </summary>
    public bool IsEquipped
    {
        get
        {
            if (_equipActorData != null)
            {
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Falls back to GDE_AccessoryType.End as int when no script is set.
    /// </summary>
    public int EquipSlot
    {
        get { return ((AccessoryScript != null) ? (int)AccessoryScript.AccessoryType : (int)GDE_AccessoryType.End); }
    }

    public AccessoryAbilityInfo AbilityInfo
    {
        get { return Accessory_ability_list; }
    }

    //Exp
    private int _beforeExp;
    private int _accMinExp;
    private int _beforeMinExp;
    private int _beforeMaxExp;
    private int _beforeLevel;
    private int _accExp;
    private int _accMaxExp;
    private int _actorLimitExp;

    public int beforeExp
    {
        get { return _beforeExp; }
    }

    public int accMinExp
    {
        get { return _accMinExp; }
    }

    public int beforeMinExp
    {
        get { return _beforeMinExp; }
    }

    public int accMaxExp
    {
        get { return _accMaxExp; }
    }

    public int beforeMaxExp
    {
        get { return _beforeMaxExp; }
    }

    public int accExp
    {
        get { return _accExp; }
    }

    public int beforeLevel
    {
        get { return _beforeLevel; }
    }
    
    /// <summary>
    /// The exp the server gave, with the range of its level in the exp sheet.
    /// </summary>
    public void SetExp(int _exp)
    {
        _accExp = _exp;
        // Without a script, the sheet is searched with group 0. The min and max of the level
        // containing _exp are stored in accMinExp and accMaxExp.
        Helper_Accessory.FIndAccLevel(null != AccessoryScript ? AccessoryScript.Group : 0, _exp, out _accMinExp, out _accMaxExp);
    }

    /// <summary>
    /// Copies the current enchant level, exp and exp range into the before fields. Later SetExp
    /// calls or level changes leave those fields as they were.
    /// </summary>
    public void SetBeforData()
    {
        _beforeLevel = enchant_level;
        _beforeExp = _accExp;
        _beforeMinExp = _accMinExp;
        _beforeMaxExp = _accMaxExp;
    }

    /// <summary>
    /// The finalizer drops the script and ability info references.
    /// </summary>
    ~AccessoryData()
    {
        AccessoryScript = null;
        Accessory_ability_list = null;
    }

    /// <summary>
    /// Only reports this accessory to AccessoryDataMgr's removal event. It deletes nothing from an
    /// inventory itself.
    /// </summary>
    public void Remove()
    {
        AccessoryDataMgr.SendEvent_RemovedEquipAccessory(this);
    }

    /// <summary>
    /// An accessory of the server's data; a null script is looked up by accessory id.
    /// </summary>
    public AccessoryData(GDS_Accessory _script, ulong _serial, int _accessory_id, int _enchant_level, System.Collections.Generic.List<ProtoDefine.GameProtocol.DefAbility> _abilities, int _option_change_count, int _exp)
    {
        Accessory_serial_id = _serial;
        Accessory_id = _accessory_id;
        AccessoryScript = (null != _script) ? _script : GameDataSheetManager.GetData<GDS_Accessory>(_accessory_id);
        // Fields are assigned directly, so no enchant event fires during construction.
        enchant_level = _enchant_level;
        option_change_level = _option_change_count;
        _accExp = _exp;

        // Built last because the ability info reads serial, id, script and enchant level back from
        // this object.
        Accessory_ability_list = new AccessoryAbilityInfo(this, _abilities);
    }

    /// <summary>
    /// A null script is ignored. Otherwise the script is swapped and eventChangeAccessoryGrade is
    /// raised, while the ability info keeps the set id and slot it copied when built.
    /// </summary>
    public void ChangeAccessoryGrade(GDS_Accessory new_Accessory_script)
    {
        if (new_Accessory_script != null)
        {
            AccessoryScript = new_Accessory_script;
            if (eventChangeAccessoryGrade != null)
            {
                eventChangeAccessoryGrade(this);
            }
        }
    }
}
