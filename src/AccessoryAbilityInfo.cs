/*
 * Builds the option list of one accessory from the server's DefAbility entries, resolving each
 * entry through the ability group sheet. Both constructors copy the accessory id, set id, enchant
 * level and slot, then run LoadAbilities. LoadAbilities routes each entry through
 * AddAbility_from_server, so the integer value is scaled by 0.1 and merged into _abils by type and
 * id. At most five distinct options are kept. ChangeAbility_from_server swaps one option in place
 * by index and keeps the list order.
 */
using ProtoDefine.GameProtocol;
using System.Collections.Generic;
using UnityEngine;

public partial class AccessoryAbilityInfo
{
    private ulong _serialID;
    private int _AccessoryID;
    private int _enchant_level;
    private int _Accessory_set_id;
    private List<AccessoryAbility> _abils;
    List<DefAbility> _defAbilities = null;
    private List<AccessoryAbility> _AccessoryAbilities = new List<AccessoryAbility>();

    /// <summary>
    /// Reads serial, ids, enchant level and the script's set and slot from an AccessoryData whose
    /// script must already be assigned. The raw server list is kept in DefAbilities as given.
    /// </summary>
    public AccessoryAbilityInfo(AccessoryData AccessoryData, List<DefAbility> abilities)
    {
        _serialID = AccessoryData.AccessorySerialID;
        _AccessoryID = AccessoryData.AccessoryID;
        _Accessory_set_id = AccessoryData.AccessoryScript.AccSet;
        _enchant_level = AccessoryData.enchantLevel;
        AccessorySlotIndex = (int)AccessoryData.AccessoryScript.AccessoryType;
        _defAbilities = abilities;

        _abils = new List<AccessoryAbility>();
        _abils.Clear();

        LoadAbilities(AccessoryData.AccessoryScript, abilities);
    }

    /// <summary>
    /// An accessory known only by id (a link or a reward): its script gives set and slot, the
    /// server's abilities its options.
    /// </summary>
    public AccessoryAbilityInfo(int _accessory_id, int _level, List<DefAbility> abilities)
    {
        // The script is looked up by id and dereferenced on the next lines, so the id must exist
        // in the accessory sheet.
        GDS_ClientDefine.GDS_Accessory script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Accessory>(_accessory_id);
        // No serial id is set on this path, so AccessorySerialID stays 0.
        _AccessoryID = _accessory_id;
        _Accessory_set_id = script.AccSet;
        _enchant_level = _level;
        AccessorySlotIndex = (int)script.AccessoryType;
        _defAbilities = abilities;
        _abils = new List<AccessoryAbility>();

        LoadAbilities(script, abilities);
    }

    /// <summary>
    /// Level-0 form of the id constructor.
    /// </summary>
    public AccessoryAbilityInfo(int _accessory_id, List<DefAbility> abilities)
        : this(_accessory_id, 0, abilities)
    {
    }

    /// <summary>
    /// Each server ability names its ability group row, which gives its type and increase.
    /// </summary>
    private void LoadAbilities(GDS_ClientDefine.GDS_Accessory _script, List<DefAbility> abilities)
    {
        // A null list leaves the option list empty.
        if (null == abilities)
            return;

        for (int i = 0; i < abilities.Count; ++i)
        {
            GDS_ClientDefine.GDS_AbilityGroup group = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AbilityGroup>(abilities[i].abilityId);
            // Ability ids missing from the ability group sheet are skipped.
            if (null == group)
                continue;

            // The server value is passed raw to be scaled later. maxEnchantAbil is 0 for every
            // loaded option.
            AddAbility_from_server(group.AbilityType, group.ID, group.IncAbililty, abilities[i].value, 0.0f, abilities[i].upgrade);
        }
    }

    public ulong AccessorySerialID
    {
        get { return _serialID; }
    }

    public int AccessoryID
    {
        get { return _AccessoryID; }
    }

    public int EnchantLevel
    {
        get { return _enchant_level; }
        set { _enchant_level = value; }
    }

    public int AccessorySetID
    {
        get { return _Accessory_set_id; }
    }

    /// <summary>
    /// The accessory type cast to int, set once in the constructors.
    /// </summary>
    public int AccessorySlotIndex
    {
        get;
        private set;
    }    

    /// <summary>
    /// Returns the live list, not a copy, so a caller that changes it changes this accessory's
    /// options.
    /// </summary>
    public List<AccessoryAbility> Abilitys
    {
        get { return _abils; }
    }

    /// <summary>
    /// Holds the server list as given. Setting it does not rebuild Abilitys.
    /// </summary>
    public List<DefAbility> DefAbilities
    {
        get { return _defAbilities; }
        set { _defAbilities = value; }
    }


    /// <summary>
    /// Server values are tenths: a finalValue of 125 becomes 12.5 before AddAbility merges it.
    /// </summary>
    public void AddAbility_from_server(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, int finalValue, float fMaxEnchantAbil, int abilityupgrade)
    {
        float _abilValue = (float)finalValue * 0.1f;
        AddAbility(eAbilType, iAbilID, fIncAbil, _abilValue, fMaxEnchantAbil, abilityupgrade);
    }

    /// <summary>
    /// Removes the option at changeslotindex and inserts the new one at the same index, so the
    /// other options keep their positions. Unlike AddAbility, it neither merges with an option of
    /// the same type and id nor applies the five-option limit.
    /// </summary>
    public void ChangeAbility_from_server(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, int finalValue, float fMaxEnchantAbil, int abilityupgrade, int changeslotindex)
    {
        _abils.RemoveAt(changeslotindex);

        AccessoryAbility ability = new AccessoryAbility();
        ability.abilityID = iAbilID;
        ability.eAbilType = eAbilType;
        ability.abilValue = (float)finalValue * 0.1f;
        ability.incAbil = fIncAbil;
        ability.maxEnchantAbil = fMaxEnchantAbil;
        ability.abilityupgrade = abilityupgrade;
        _abils.Insert(changeslotindex, ability);
    }

    private void AddAbility(GDE_AbilityType eAbilType, int iAbilID, float fIncAbil, float finalValue, float fMaxEnchantAbi, int abilityupgrade)
    {
        // An option with the same type and id is merged: its value grows by finalValue and its
        // upgrade is overwritten. For example, entries of 10.0 and 2.5 become one option of 12.5
        // carrying the later upgrade.
        AccessoryAbility AccessoryAbil = FindAbil(eAbilType, iAbilID);
        if (AccessoryAbil != null)
        {
            AccessoryAbil.abilityupgrade = abilityupgrade;
            AccessoryAbil.abilValue += finalValue;           
        }
        else
        {
            // New options stop at five. A sixth distinct option is dropped and is logged only in
            // debug builds.
            if (_abils.Count >= 5)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.LogError(string.Format("Accessory random option overflow! AccessoryID:'{0}'.serial:'{1}' count : {2} ", _AccessoryID, _serialID, _abils.Count));
                }

                return;
            }

            AccessoryAbility ability = new AccessoryAbility();
            ability.abilityID = iAbilID;
            ability.eAbilType = eAbilType;
            ability.abilValue = finalValue;
            ability.incAbil = fIncAbil;
            ability.maxEnchantAbil = fMaxEnchantAbi;
            ability.abilityupgrade = abilityupgrade;

            _abils.Add(ability);
        }
    }

    private AccessoryAbility FindAbil(GDE_AbilityType eAbilType, int abilityID)
    {
        // Returns the first entry matching both type and id, or null. Null entries are skipped.
        return _abils.Find((AccessoryAbil) =>
        {
            return AccessoryAbil != null && AccessoryAbil.eAbilType == eAbilType && AccessoryAbil.abilityID == abilityID;
        });
    }
}
