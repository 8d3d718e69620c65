/*
 * Fills a rune set panel from a fixed rune's data sheet rows. FixedRuneSetInfo carries the fixed
 * ability id, a name override and the first-clear flag. RuneSetData.Init unpacks it and looks up
 * three rows in turn: the fixed ability row, its rune row, then the rune's set row. From these it
 * writes the name, the two set options and the grade, and fills one equipped slot. The fixed
 * ability's main and four sub abilities become a RuneAbilityInfo, whose slot index picks which
 * entry of runeSlotArray shows the rune. A first clear shows the notice and moves the panel to
 * firstClearUIPos.
 */
using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A value type, so SetData and Clear change only the copy they are called on; a static field
/// holding one must be changed through that field itself.
/// </summary>
public struct FixedRuneSetInfo
{
    public int runeFixedAbilityID;
    public string inName;
    public bool isFirstClear;

    /// <summary>
    /// _is_first_clear defaults to false, so a two-argument call marks the set as not first clear.
    /// </summary>
    public void SetData(int _rune_fixed_id, string _inName,bool _is_first_clear = false)
    {
        runeFixedAbilityID = _rune_fixed_id;
        isFirstClear = _is_first_clear;
        inName = _inName;
    }

    /// <summary>
    /// An emptied name makes a later Init fall back to the rune sheet's own name key.
    /// </summary>
    public void Clear()
    {
        runeFixedAbilityID = 0;
        isFirstClear = false;
        inName = string.Empty;
    }
}

public partial class RuneSetData : MonoBehaviour
{
    public LocalizeString runeSetNameText = null;
    public Text runeSetOption1Text = null;
    public Text runeSetOption2Text = null;
    public ActorGradeUI gradeUI = null;
    public LocalizeString noticeText = null;
    public EquipSlotUI[] runeSlotArray = null;

    /// <summary>
    /// Filled lazily by the first first-clear Init and reused after that.
    /// </summary>
    private RectTransform _tooltipTransform = null;

    public Vector2 firstClearUIPos = Vector2.zero;

    public void Init(FixedRuneSetInfo _data)
    {
        Init(_data.runeFixedAbilityID, _data.inName, _data.isFirstClear);
    }

    /// <summary>
    /// FixedRuneData.RuneFixedAbilityId 로 RuneAbilityInfo 를 만들어줌.
    /// </summary>
    RuneAbilityInfo GetRuneAbilityInfo(int _rune_id, GDS_RuneFixedAbility _fixed_ability, float _max_enchant_ability)
    {
        // Abilities are added in a fixed order, main then sub 1 to 4, each with the rune's max
        // enchant value.
        List<RuneAbility> _ability_list = new List<RuneAbility>();

        Helper_Rune.AddAbility(ref _ability_list, _fixed_ability.MainAbility, _max_enchant_ability);
        Helper_Rune.AddAbility(ref _ability_list, _fixed_ability.SubAbility1, _max_enchant_ability);
        Helper_Rune.AddAbility(ref _ability_list, _fixed_ability.SubAbility2, _max_enchant_ability);
        Helper_Rune.AddAbility(ref _ability_list, _fixed_ability.SubAbility3, _max_enchant_ability);
        Helper_Rune.AddAbility(ref _ability_list, _fixed_ability.SubAbility4, _max_enchant_ability);

        return new RuneAbilityInfo(_rune_id, _ability_list, 0);
    }

    /// <summary>
    /// A fixed rune's set: the set name and options, the rune's grade, the rune in the slot of its
    /// type; a first clear shows the notice at firstClearUIPos.
    /// </summary>
    public void Init(int _rune_fixed_id, string _inName, bool _is_first_clear)
    {
        GDS_RuneFixedAbility fixedScript = GameDataSheetManager.GetData<GDS_RuneFixedAbility>(_rune_fixed_id);
        // A missing fixed ability row or rune row stops Init here, leaving every widget as the
        // previous Init left it.
        GDS_Rune runeScript = (null != fixedScript) ? GameDataSheetManager.GetData<GDS_Rune>(fixedScript.RuneID) : null;
        if (null == runeScript)
            return;

        // setScript may be null; then both option texts keep their old text while name, grade and
        // slots still update.
        GDS_RuneSet setScript = GameDataSheetManager.GetData<GDS_RuneSet>(runeScript.RuneSet);
        if (null != runeSetNameText)
            runeSetNameText.SetLocaleKey(string.IsNullOrEmpty(_inName) ? runeScript.InName : _inName);
        if (null != setScript && null != runeSetOption1Text)
            runeSetOption1Text.text = LocalizeMgr.GetLocalizeString("skill_" + setScript.Set2PassiveSkill);
        if (null != setScript && null != runeSetOption2Text)
            runeSetOption2Text.text = LocalizeMgr.GetLocalizeString("skill_" + setScript.Set4PassiveSkill);
        if (null != gradeUI)
            gradeUI.SetGrade(runeScript.RuneGrade);

        RuneAbilityInfo abilityInfo = GetRuneAbilityInfo(runeScript.ID, fixedScript, runeScript.MaxEnchantAbility);
        // The null check sits in the loop condition, so a missing array simply skips the loop.
        for (int i = 0; null != runeSlotArray && i < runeSlotArray.Length; ++i)
        {
            if (null == runeSlotArray[i])
                continue;

            // Only the slot whose index equals the ability info's runeSlotIndex shows the rune;
            // every other non-null slot is unequipped, clearing what an earlier Init put there.
            if (i == abilityInfo.runeSlotIndex)
                runeSlotArray[i].EquipItem(runeScript, abilityInfo);
            else
                runeSlotArray[i].Unequip();
        }

        if (null != noticeText)
            UIMgr.SetActive(noticeText.gameObject, _is_first_clear);

        // Without a first clear the position is left untouched, wherever an earlier call put it.
        if (_is_first_clear)
        {
            _tooltipTransform = (null != _tooltipTransform) ? _tooltipTransform : GetComponent<RectTransform>();
            if (null != _tooltipTransform)
                _tooltipTransform.anchoredPosition = firstClearUIPos;
        }
    }
}
