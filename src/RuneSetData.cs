using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data for a rune-set tooltip that has a fixed ability. The default value, ID 0, is the cleared
/// state.
/// </summary>
public struct FixedRuneSetInfo
{
    public int runeFixedAbilityID;
    public string inName;
    public bool isFirstClear;

    public void SetData(int _rune_fixed_id, string _inName,bool _is_first_clear = false)
    {
        runeFixedAbilityID = _rune_fixed_id;
        isFirstClear = _is_first_clear;
        inName = _inName;
    }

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

    private RectTransform _tooltipTransform = null;

    public Vector2 firstClearUIPos = Vector2.zero;

    /// <summary>
    /// Unpacks the struct into the three-argument overload.
    /// </summary>
    public void Init(FixedRuneSetInfo _data)
    {
        Init(_data.runeFixedAbilityID, _data.inName, _data.isFirstClear);
    }

    /// <summary>
    /// FixedRuneData.RuneFixedAbilityId 로 RuneAbilityInfo 를 만들어줌.
    /// </summary>
    RuneAbilityInfo GetRuneAbilityInfo(int _rune_id, GDS_RuneFixedAbility _fixed_ability, float _max_enchant_ability)
    {
        // The main ability always comes first, then sub abilities 1 to 4. Other code reads the
        // main ability at index 0.
        List<RuneAbility> _ability_list = new List<RuneAbility>();

        // Each ability is passed the same maximum enchant value, so the tooltip shows values at
        // full enchant.
        AddAbility(ref _ability_list, _fixed_ability.MainAbility, _max_enchant_ability);
        AddAbility(ref _ability_list, _fixed_ability.SubAbility1, _max_enchant_ability);
        AddAbility(ref _ability_list, _fixed_ability.SubAbility2, _max_enchant_ability);
        AddAbility(ref _ability_list, _fixed_ability.SubAbility3, _max_enchant_ability);
        AddAbility(ref _ability_list, _fixed_ability.SubAbility4, _max_enchant_ability);

        return new RuneAbilityInfo(_rune_id, _ability_list, 0);
    }
}
