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

    /// <summary>
    /// Clearing first keeps no stale state when the data is null.
    /// </summary>
    public void Init(RuneData _data, bool _isArrow = false)
    {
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

        if (null != runeSlotUI) {
            // A null ability info counts as enchant level 0.
            int _enchant_level = (null != _abil_info) ? _abil_info.EnchantLevel : 0;            
            if (null != _rune_script) {
                // A random rune shows a fixed background path in place of one from its level.
                if (_isRandom) {
                    runeSlotUI.Init(_rune_script, @"rune_0_0");
                } else {
                    runeSlotUI.Init(_rune_script, _enchant_level);
                }                

                SetRunSetName(_rune_script, _enchant_level, _isRandom);
                // The next level is always the current level plus one here.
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
                runeAwakeLevelInfoArray[i].SetRock(false);
            }
        }
    }

    /// <summary>
    /// Returns true only when a known index changes. An index past the end appends the value and
    /// returns false, so the first pass never reports a change.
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

    /// <summary>
    /// The cache is emptied so the next enable starts fresh and reports no change.
    /// </summary>
    void OnDisable() {
        if (null != _runeAbilList) {
            if (0 < _runeAbilList.Count) {
                _runeAbilList.Clear();
            }
        }
    }
}
