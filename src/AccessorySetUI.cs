using UnityEngine;
using System.Collections.Generic;

public partial class AccessorySetUI : MonoBehaviour
{
    public AccessorySlotUI          accessorySlotUI              = null;
    public LocalizeString           accessorySetOptionText       = null;
    public LocalizeString           accessorySetNameText         = null;
    public ItemAbilityInfoUI[]      accessoryAbilityInfoArray    = null;
    public ItemAwakeLevelInfoUI[]   accessoryAwakeLevelInfoArray = null;

    AccessoryData                   accessoryData                = null;
    List<float>                     _accessoryAbilList           = new List<float>();

    /// <summary>
    /// Clears first so a null _data leaves an empty widget rather than stale content.
    /// </summary>
    public void Init(AccessoryData _data, int nextEnchantlevel = 0, bool _isPromotion = false)
    {
        Clear();

        if (null == _data)
            return;

        accessoryData = _data;

        if (null != accessorySlotUI)
        {
            accessorySlotUI.Init(_data);
        }

        SetAccessorySetName(_data.AccessoryScript, _data.enchantLevel);
        SetAbilityInfo(_data.AbilityInfo, _data.enchantLevel, nextEnchantlevel, _data.AccessoryScript, _isPromotion);
        SetAccessorySetOption(_data.AccessoryScript);
    }

    /// <summary>
    /// Without a slot widget nothing is filled in, not even the set name or abilities.
    /// </summary>
    public void Init(AccessoryAbilityInfo _abil_info, GDS_ClientDefine.GDS_Accessory _accessory_script, bool _isRandom = false)
    {
        Clear();

        if (null != accessorySlotUI)
        {
            // A missing ability info counts as enchant level 0.
            int enchant_level = (null != _abil_info ? (int)_abil_info.EnchantLevel : 0);

            if (null != _accessory_script)
            {
                if (_isRandom)
                {
                    // A random reward shows a fixed key instead of a real enchant level.
                    accessorySlotUI.Init(_accessory_script, "accessory_0_0");
                }
                else
                {
                    accessorySlotUI.Init(_accessory_script, enchant_level);
                }
                SetAccessorySetName(_accessory_script, enchant_level, _isRandom);
                // The next enchant level is always given as 1 here.
                SetAbilityInfo(_abil_info, enchant_level, 1, _accessory_script);
                SetAccessorySetOption(_accessory_script);
            }
        }
    }

    private void Clear()
    {
        if (null != accessorySlotUI)
        {
            accessorySlotUI.Clear();
        }

        if (null != accessoryAwakeLevelInfoArray)
        {
            for(int i = 0, imax = accessoryAwakeLevelInfoArray.Length; i < imax; ++i)
            {
                if (null == accessoryAwakeLevelInfoArray[i])
                    continue;

                accessoryAwakeLevelInfoArray[i].SetRock(false);   
            }
        }
    }

    /// <summary>
    /// Returns true only when a stored value at _index changes, storing the new value. An index out
    /// of range appends the value and returns false, so the first showing never counts as a change.
    /// Appending is correct only when indexes arrive in order from 0.
    /// </summary>
    bool IsChangedAbil(int _index, float _curr_abil)
    {
        if (0 <= _index &&
            _index < _accessoryAbilList.Count)
        {
            if (_accessoryAbilList[_index] != _curr_abil)
            {
                _accessoryAbilList[_index] = _curr_abil;
                return true;
            }
        }
        else
        {
            _accessoryAbilList.Add(_curr_abil);
        }

        return false;
    }

    /// <summary>
    /// Clearing on disable makes the next showing count as first again, so no change is reported.
    /// </summary>
    void OnDisable()
    {
        if (null != _accessoryAbilList &&
            0 < _accessoryAbilList.Count)
        {
            _accessoryAbilList.Clear();
        }
    }

    /// <summary>
    /// Each accessory grade unlocks one index: grade 2 gives 0, grade 4 gives 1, grade 5 gives 2;
    /// any other pair gives false.
    /// </summary>
    bool IsOpenGrade(int _accGrade, int _index)
    {
        if(_accGrade == 2)
        {
            if(0 == _index)
            {
                return true;
            }
        }
        else if(_accGrade == 4)
        {
            if(1 == _index)
            {
                return true;
            }
        }
        else if(_accGrade == 5)
        {
            if(2 == _index)
            {
                return true;
            }
        }

        return false;
    }
}
