/*
 * Shows one rune in detail: its slot, its name with the enchant level, its main ability now and at
 * the next level, its sub abilities, and its set's two and four piece skills. Both Init overloads
 * clear first and then fill these parts in that order. _runeAbilList remembers the main ability
 * value for each ability line and is emptied on disable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public partial class RuneSetUI : MonoBehaviour
{
    public RuneSlotUI runeSlotUI;

    public LocalizeString runeSetOptionText;
    public LocalizeString runeSetNameText;
    public ItemAbilityInfoUI[] runeAbilityInfoArray;
    public ItemAwakeLevelInfoUI[] runeAwakeLevelInfoArray;

    private List<float> _runeAbilList = new List<float>();

    public void Init(RuneData _data, bool _isArrow = false)
    {
        // Clear resets the slot and the awake lines; the ability lines are reset inside
        // SetAbilityInfo, which returns early when there is no ability info.
        Clear();

        if (_data != null)
        {
            if (null != runeSlotUI)
            {
                runeSlotUI.Init(_data);
            }

            SetRunSetName(_data.runeScript, _data.enchantLevel);
            SetAbilityInfo(_data.AbilityInfo, _data.enchantLevel, _data.nextEnchantLevel, _data.runeScript);
            SetRunSetOption(_data.runeScript);
        }
    }

    public void Init(RuneAbilityInfo _abil_info, GDS_ClientDefine.GDS_Rune _rune_script, bool _isRandom=false) {
        Clear();

        // Nothing is drawn without a slot widget and a rune row, not even the name, abilities or
        // set skills.
        if (null != runeSlotUI) {
            // Without ability info the level is 0, and SetAbilityInfo returns early.
            int _enchant_level = (null != _abil_info) ? _abil_info.EnchantLevel : 0;            
            if (null != _rune_script) {
                if (_isRandom) {
                    // A random rune gets a fixed background key and shows the random name.
                    runeSlotUI.Init(_rune_script, @"rune_0_0");
                } else {
                    runeSlotUI.Init(_rune_script, _enchant_level);
                }                

                SetRunSetName(_rune_script, _enchant_level, _isRandom);
                // The next level is one above the current one, so the ability line shows both
                // values.
                SetAbilityInfo(_abil_info, _enchant_level, _enchant_level + 1, _rune_script);
                SetRunSetOption(_rune_script);
            }
        }
    }

    void Clear()
    {
        if (null != runeSlotUI)
        {
            runeSlotUI.Clear();
        }

        if (null != runeAwakeLevelInfoArray)
        {
            for (int i = 0, iend = runeAwakeLevelInfoArray.Length; i < iend; ++i)
            {
                if (null == runeAwakeLevelInfoArray[i]) continue;
                // Each awake line is reset with SetRock(false), the same call SetAbilityInfo makes
                // for lines with no sub ability.
                runeAwakeLevelInfoArray[i].SetRock(false);
            }
        }
    }

    /// <summary>
    /// Returns true only when the value stored at _index differs, and then replaces it; an index
    /// past the end appends the value and returns false, so an empty list given index 0 stores the
    /// value at 0.
    /// </summary>
    private bool IsChangedAbil(int _index, float _curr_abil) {
        if (0 <= _index && _index < _runeAbilList.Count) {
            if (_runeAbilList[_index] != _curr_abil) {
                _runeAbilList[_index] = _curr_abil;
                return true;
            }
        } else {
            _runeAbilList.Add(_curr_abil);
        }

        return false;
    }

    void OnDisable() {
        // Emptied so values shown after re-enabling are not compared with earlier ones.
        if (null != _runeAbilList) {
            if (0 < _runeAbilList.Count) {
                _runeAbilList.Clear();
            }
        }
    }

    void SetRunSetName(GDS_ClientDefine.GDS_Rune _rune_script, int _enchant_level, bool _isRandom = false)
    {
        if (null != runeSetNameText && null != _rune_script)
        {
            // The enchant level is passed as the key's argument; a random rune uses the random
            // name key.
            runeSetNameText.SetLocaleKey(_isRandom ? "ui_rune_random" : _rune_script.InName, _enchant_level.ToString());
        }
    }

    /// <summary>
    /// The main ability goes to the ability lines with its value now and at the next level; the
    /// sub abilities open the awake lines, the ones a rune lacks stay locked.
    /// </summary>
    void SetAbilityInfo(RuneAbilityInfo _abil_info, int _enchant_level, int _next_enchant_level, GDS_ClientDefine.GDS_Rune _rune_script)
    {
        // Ability lines keep their earlier content when there is no ability info.
        if (null == _abil_info || null == _abil_info.Abilitys)
            return;

        List<RuneAbility> abilitys = _abil_info.Abilitys;
        for (int i = 0; null != runeAbilityInfoArray && i < runeAbilityInfoArray.Length; ++i)
        {
            if (null == runeAbilityInfoArray[i])
                continue;
            // Only the first line shows anything, and it shows the first ability, the main one;
            // other lines are cleared, and so are all lines when the list is empty.
            if (i != 0 || abilitys.Count <= 0 || null == abilitys[0])
            {
                runeAbilityInfoArray[i].Clear();
                continue;
            }

            RuneAbility main = abilitys[0];
            float curr = GameCalculation.GetRuneAbility(main.abilValue, main.incAbil, _enchant_level, main.maxEnchantAbil);
            float next = GameCalculation.GetRuneAbility(main.abilValue, main.incAbil, _next_enchant_level, main.maxEnchantAbil);
            IsChangedAbil(i, curr);
            // The last argument tells SetAbilityInfoUI whether the current and next levels differ.
            Helper_Rune.SetAbilityInfoUI(runeAbilityInfoArray[i], Helper_Rune.MakeAbilityInfo(main.eAbilType, curr, next, main.abilityupgrade, main.baseAbility, main.baseAbilityRange), _enchant_level != _next_enchant_level);
        }

        for (int i = 0; null != runeAwakeLevelInfoArray && i < runeAwakeLevelInfoArray.Length; ++i)
        {
            ItemAwakeLevelInfoUI ui = runeAwakeLevelInfoArray[i];
            if (null == ui)
                continue;

            RuneAbility sub = (i + 1 < abilitys.Count) ? abilitys[i + 1] : null;
            if (null == sub)
            {
                ui.SetRock(false);
                continue;
            }

            // Sub abilities pass the same number as both the current and next value, and the flag
            // is true when a sub ability has the main ability's type.
            ui.SetAbil(Helper_Rune.MakeAbilityInfo(sub.eAbilType, sub.abilValue, sub.abilValue, sub.abilityupgrade, sub.baseAbility, sub.baseAbilityRange), sub.eAbilType == abilitys[0].eAbilType);
        }
    }

    /// <summary>
    /// The set's two and four piece skills.
    /// </summary>
    void SetRunSetOption(GDS_ClientDefine.GDS_Rune _rune_script)
    {
        if (null == runeSetOptionText || null == _rune_script)
            return;

        // The set row is found through the rune's RuneSet id; with no row the text stays
        // unchanged.
        GDS_ClientDefine.GDS_RuneSet setScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RuneSet>(_rune_script.RuneSet);
        if (null != setScript)
        {
            // Each skill name is localized from "skill_" plus the skill id before being placed in
            // the option key.
            runeSetOptionText.SetLocaleKey("ui_rune_set_option", LocalizeMgr.GetLocalizeString("skill_" + setScript.Set2PassiveSkill), LocalizeMgr.GetLocalizeString("skill_" + setScript.Set4PassiveSkill));
        }
    }
}
