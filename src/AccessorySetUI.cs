/*
 * Fills an accessory detail panel: the slot icon, the set name with its level, the main ability
 * now and at the next level, the sub-ability lines and the set's passive skills. One Init takes
 * held AccessoryData; the other takes ability info and a game-data script, e.g. for a reward or a
 * random result. Both call Clear first, which empties the slot and resets every awake-level line
 * through SetRock(false). _accessoryAbilList keeps the main ability value per row between
 * refreshes and is emptied in OnDisable, so values after re-enabling start from nothing.
 */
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
        // nextEnchantlevel defaults to 0, which SetAbilityInfo treats as having no next level, so
        // the current value is shown twice.
        SetAbilityInfo(_data.AbilityInfo, _data.enchantLevel, nextEnchantlevel, _data.AccessoryScript, _isPromotion);
        SetAccessorySetOption(_data.AccessoryScript);
    }

    public void Init(AccessoryAbilityInfo _abil_info, GDS_ClientDefine.GDS_Accessory _accessory_script, bool _isRandom = false)
    {
        Clear();

        // Everything below, the name, abilities and set option included, is filled only when the
        // panel has a slot widget and the script is not null.
        if (null != accessorySlotUI)
        {
            // Missing ability info shows level 0.
            int enchant_level = (null != _abil_info ? _abil_info.EnchantLevel : 0);

            if (null != _accessory_script)
            {
                if (_isRandom)
                {
                    // A random result passes the fixed "accessory_0_0" key as the background path
                    // and, below, the "ui_accessory_random" name in place of the accessory's own.
                    accessorySlotUI.Init(_accessory_script, "accessory_0_0");
                }
                else
                {
                    accessorySlotUI.Init(_accessory_script, enchant_level);
                }
                SetAccessorySetName(_accessory_script, enchant_level, _isRandom);
                // The next level is passed as 1, so the main ability is compared with its value at
                // level 1; at level 1 itself no change is marked.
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
    /// Compares a row's value with the one stored at that index and stores the new one, returning
    /// true only when they differ; an index past the end appends the value at the end and returns
    /// false, so a row's first value never counts as a change. E.g. empty list, index 0, 12.5:
    /// appended, false; then 13 at index 0: replaced, true.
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

    void OnDisable()
    {
        if (null != _accessoryAbilList &&
            0 < _accessoryAbilList.Count)
        {
            _accessoryAbilList.Clear();
        }
    }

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

    void SetAccessorySetName(GDS_ClientDefine.GDS_Accessory _script, int _enchant_level, bool _isRandom = false)
    {
        if (null != accessorySetNameText && null != _script)
        {
            // The level goes in as the locale argument for both the accessory's own name key and
            // the random key.
            accessorySetNameText.SetLocaleKey(_isRandom ? "ui_accessory_random" : _script.InName, _enchant_level.ToString());
        }
    }

    /// <summary>
    /// The main ability with its value now and at the next level (the same on a promotion); the
    /// sub abilities open their lines as the grade opens them.
    /// </summary>
    void SetAbilityInfo(AccessoryAbilityInfo _abil_info, int _enchant_level, int _next_enchant_level, GDS_ClientDefine.GDS_Accessory _script, bool _isPromotion = false)
    {
        if (null == _abil_info || null == _abil_info.Abilitys)
            return;

        List<AccessoryAbility> abilitys = _abil_info.Abilitys;
        // The next level falls back to the current one on a promotion or when no positive next
        // level is given; e.g. level 3 with next 4 compares levels 3 and 4, while level 3 with
        // next 0 shows level 3 twice and marks no change.
        int nextLevel = (_isPromotion || _next_enchant_level <= 0) ? _enchant_level : _next_enchant_level;
        for (int i = 0; null != accessoryAbilityInfoArray && i < accessoryAbilityInfoArray.Length; ++i)
        {
            if (null == accessoryAbilityInfoArray[i])
                continue;
            // Only row 0 shows anything: it gets abilitys[0], the main ability, and every other
            // row is cleared.
            if (i != 0 || abilitys.Count <= 0 || null == abilitys[0])
            {
                accessoryAbilityInfoArray[i].Clear();
                continue;
            }

            AccessoryAbility main = abilitys[0];
            // Both values come from GetAccAbility with the same base value and per-level increase,
            // differing only in the level.
            float curr = GameCalculation.GetAccAbility(main.abilValue, main.incAbil, _enchant_level);
            float next = GameCalculation.GetAccAbility(main.abilValue, main.incAbil, nextLevel);
            IsChangedAbil(i, curr);
            // The last argument marks the value as changing only when the next level differs from
            // the current one.
            Helper_Rune.SetAbilityInfoUI(accessoryAbilityInfoArray[i], Helper_Rune.MakeAbilityInfo(main.eAbilType, curr, next, main.abilityupgrade, main.baseAbility, main.baseAbilityRange), nextLevel != _enchant_level);
        }

        int grade = (null != _script) ? _script.AccGrade : 0;
        for (int i = 0; null != accessoryAwakeLevelInfoArray && i < accessoryAwakeLevelInfoArray.Length; ++i)
        {
            ItemAwakeLevelInfoUI ui = accessoryAwakeLevelInfoArray[i];
            // Sub abilities start at index 1, so awake line i shows ability i + 1; lines past the
            // list are reset through SetRock(false).
            AccessoryAbility sub = (i + 1 < abilitys.Count) ? abilitys[i + 1] : null;
            if (null == ui)
                continue;

            if (null == sub)
            {
                ui.SetRock(false);
                continue;
            }

            // A sub ability passes its stored value as both current and next, so no level change
            // is shown for it.
            ui.SetAbil(Helper_Rune.MakeAbilityInfo(sub.eAbilType, sub.abilValue, sub.abilValue, sub.abilityupgrade, sub.baseAbility, sub.baseAbilityRange), false);
            // The open effect plays only on the one line IsOpenGrade picks for this grade.
            ui.SetAbilOpenEffect(IsOpenGrade(grade, i));
        }
    }

    void SetAccessorySetOption(GDS_ClientDefine.GDS_Accessory _script)
    {
        if (null == accessorySetOptionText || null == _script)
            return;

        GDS_ClientDefine.GDS_AccessorySet setScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_AccessorySet>(_script.AccSet);
        if (null != setScript)
        {
            // The option text takes three localized skill names, Set2PassiveSkill,
            // Set3PassiveSkill and Set4PassiveSkill in that order, each looked up as "skill_" plus
            // the stored value.
            accessorySetOptionText.SetLocaleKey("ui_accessory_set_option",
                LocalizeMgr.GetLocalizeString("skill_" + setScript.Set2PassiveSkill),
                LocalizeMgr.GetLocalizeString("skill_" + setScript.Set3PassiveSkill),
                LocalizeMgr.GetLocalizeString("skill_" + setScript.Set4PassiveSkill));
        }
    }
}
