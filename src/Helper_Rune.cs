/*
 * Static lookups for runes: type-to-slot, rotation and number mappings, grade and enchant
 * thresholds, and ability lists built from fixed-ability sheet rows. It also colours rune name
 * texts and fills ability info rows. GetEnchantPathNumber with a quality is the shared core of the
 * three sprite path builders. It turns quality and enchant level into a path number from 1 to 4,
 * or 0 for an unknown quality.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public partial class Helper_Rune
{
    public Helper_Rune()
    {
    }

    /// <summary>
    /// Any type other than Rune1 to Rune4 maps to End.
    /// </summary>
    public static RuneEquipSlot GetEquipSlot(GDE_RuneType eItemType)
    {
        switch (eItemType)
        {
            case GDE_RuneType.Rune1: return RuneEquipSlot.Weapon;
            case GDE_RuneType.Rune2: return RuneEquipSlot.Armor;
            case GDE_RuneType.Rune3: return RuneEquipSlot.Helmet;
            case GDE_RuneType.Rune4: return RuneEquipSlot.Accessory;
            default: return RuneEquipSlot.End;
        }
    }

    /// <summary>
    /// Gacha, select and direct actor rewards all count as actor rewards.
    /// </summary>
    public static bool IsRewardActor(GDE_RewardType rewardType)
    {
        switch (rewardType)
        {
            case GDE_RewardType.GachaActor:
                return true;
            case GDE_RewardType.SelectActor:
                return true;
            case GDE_RewardType.Actor:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Gacha and select item rewards are grouped with direct rune rewards here.
    /// </summary>
    public static bool IsRewardRune(GDE_RewardType rewardType)
    {
        switch (rewardType)
        {
            case GDE_RewardType.GachaItem:
                return true;
            case GDE_RewardType.SelectItem:
                return true;
            case GDE_RewardType.Rune:
                return true;
        }

        return false;
    }

    /// <summary>
    /// 획득경험치 계산시 내가 알고 사용하는 최소 데이터가 로드 되었는지 체크..
    /// 아이템, 액터 공통 경험치 데이터 체크 함수.
    /// </summary>
    /// <returns></returns>
    public static bool IsvalidExpData(ExpData item_exp_table)
    {
        return Helper_Actor.IsvalidExpData(item_exp_table);
    }

    public static bool IsValidEquipSlotIndex(int target_index)
    {
        // There are four equip slots, indexes 0 to 3.
        if (0 <= target_index && target_index < 4)
            return true;

        return false;
    }

    public static int GetMaxLevel(GDS_ClientDefine.GDS_Rune rune_script)
    {
        // The maximum level is grade times 6, so grade 3 gives 18. A null script falls back to 6.
        if (null != rune_script)
            return rune_script.RuneGrade * 6;

        return 6;
    }

    public static int GetEnchantPathNumber(GDE_RuneQualityType _quality_type, int _enchant_level)
    {
        // Normal follows the level bands. Superior is held at 2 until level 8, and Epic at 3 until
        // level 12. Legendary is always 4. For example, Superior at level 5 gives 2, and at level
        // 9 gives 3.
        switch (_quality_type)
        {
            case GDE_RuneQualityType.Normal:
                return GetEnchantPathNumber(_enchant_level);
            case GDE_RuneQualityType.Superior:
                if (8 <= _enchant_level)
                    return GetEnchantPathNumber(_enchant_level);
                return 2;
            case GDE_RuneQualityType.Epic:
                if (12 <= _enchant_level)
                    return GetEnchantPathNumber(_enchant_level);
                return 3;
            case GDE_RuneQualityType.Legendary:
                return 4;
            default:
                break;
        }

        return 0;
    }

    private static int GetEnchantPathNumber(int _enchant_level)
    {
        // The bands are below 4 (negatives included) for 1, 4 to 7 for 2, 8 to 11 for 3, and 12 or
        // more for 4.
        if (_enchant_level < 4)
            return 1;
        else if (4 <= _enchant_level && _enchant_level < 8)
            return 2;
        else if (8 <= _enchant_level && _enchant_level < 12)
            return 3;
        else if (12 <= _enchant_level)
            return 4;

        return 0;
    }

    /// <summary>
    /// One fixed ability of an ability group row; an id the sheet lacks adds nothing.
    /// </summary>
    public static void AddAbility(ref List<RuneAbility> _list, int _ability_id, float _max_enchant_ability)
    {
        // The ability id is looked up as an ability group row; an id with no row adds nothing.
        GDS_AbilityGroup group = GameDataSheetManager.GetData<GDS_AbilityGroup>(_ability_id);
        if (null == group)
            return;

        RuneAbility ability = new RuneAbility();
        ability.eAbilType = group.AbilityType;
        ability.abilityID = group.ID;
        // abilValue starts equal to BaseAbility, the same value stored in baseAbility.
        ability.abilValue = group.BaseAbility;
        ability.incAbil = group.IncAbililty;
        ability.maxEnchantAbil = _max_enchant_ability;
        ability.baseAbility = group.BaseAbility;
        ability.baseAbilityRange = group.BaseAbilityRange;
        _list.Add(ability);
    }

    public static RuneAbilityInfo GetRuneAbilityInfo(int _rune_id, GDS_RuneFixedAbility _fixed_ability, float _max_enchant_ability, int enchantlevel = 0, int abilityupgrade = 0)
    {
        List<RuneAbility> _list = new List<RuneAbility>();

        // Abilities are added in order: main first, then sub 1 to 4. Ids with no sheet row are
        // skipped, so the list holds zero to five entries. _fixed_ability must not be null, since
        // its fields are read directly.
        AddAbility(ref _list, _fixed_ability.MainAbility, _max_enchant_ability);
        AddAbility(ref _list, _fixed_ability.SubAbility1, _max_enchant_ability);
        AddAbility(ref _list, _fixed_ability.SubAbility2, _max_enchant_ability);
        AddAbility(ref _list, _fixed_ability.SubAbility3, _max_enchant_ability);
        AddAbility(ref _list, _fixed_ability.SubAbility4, _max_enchant_ability);

        return new RuneAbilityInfo(_rune_id, _list, enchantlevel);
    }

    public static void TargetNameColorNameSetting(UnityEngine.UI.Text targetText, int nCurRangeIndex, bool isSameAbility, bool isColorChange = true)
    {
        // Each index from 1 to 3 has one static name colour and one from/to pair for the tween.
        Color dynamicRuneNomalNameColor   = new Color32(90, 195, 85, 255);
        Color dynamicRuneRareNameColor    = new Color32(0, 158, 255, 255);
        Color dynamicRuneUniqueNameColor  = new Color32(255, 192, 0, 255);
        Color dynamicRuneNomalNameColor1  = new Color32(195, 249, 132, 255);
        Color dynamicRuneNomalNameColor2  = new Color32(0, 148, 87, 255);
        Color dynamicRuneRareNameColor1   = new Color32(126, 222, 255, 255);
        Color dynamicRuneRareNameColor2   = new Color32(13, 105, 255, 255);
        Color dynamicRuneUniqueNameColor1 = new Color32(253, 211, 101, 255);
        Color dynamicRuneUniqueNameColor2 = new Color32(255, 122, 21, 255);

        TweenColor tween = targetText.GetComponent<TweenColor>();
        // With a matching ability and colour change on, a TweenColor is added if missing and
        // ping-pongs between the pair for the index. An index outside 1..3 keeps the old from/to
        // but still restarts the tween. In every other case an existing tween is disabled.
        if (isSameAbility && isColorChange)
        {
            if (null == tween) tween = targetText.gameObject.AddComponent<TweenColor>();

            switch (nCurRangeIndex)
            {
                case 1:
                    tween.from = dynamicRuneNomalNameColor1;
                    tween.to   = dynamicRuneNomalNameColor2;
                    break;
                case 2:
                    tween.from = dynamicRuneRareNameColor1;
                    tween.to   = dynamicRuneRareNameColor2;
                    break;
                case 3:
                    tween.from = dynamicRuneUniqueNameColor1;
                    tween.to   = dynamicRuneUniqueNameColor2;
                    break;
            }

            tween.ResetToBeginning();
            tween.style   = UITweener.Style.PingPong;
            tween.enabled = true;
        }
        else if (null != tween)
        {
            tween.enabled = false;
        }

        // The static colour is set only when isColorChange is true; other indexes leave the text
        // colour alone.
        switch (nCurRangeIndex)
        {
            case 1: targetText.color = (isColorChange) ? dynamicRuneNomalNameColor : targetText.color; break;
            case 2: targetText.color = (isColorChange) ? dynamicRuneRareNameColor : targetText.color; break;
            case 3: targetText.color = (isColorChange) ? dynamicRuneUniqueNameColor : targetText.color; break;
        }
    }

    public static bool IsEquipRuneGrade5(GDS_Rune _rune_script)
    {
        if (_rune_script == null)
            return false;

        // Grade 5 and above passes.
        if (_rune_script.RuneGrade < 5)
            return false;

        return true;
    }

    public static float GetRotation(GDE_RuneType _rune_type)
    {
        switch (_rune_type)
        {
            // Rune1 to Rune4 step through quarter turns in the order 0, 270, 180, 90; unknown
            // types get 0.
            case GDE_RuneType.Rune1: return 0;
            case GDE_RuneType.Rune2: return 270f;
            case GDE_RuneType.Rune3: return 180f;
            case GDE_RuneType.Rune4: return 90f;
        }

        return 0f;
    }

    public static float GetRotation(GDE_AccessoryType _accessoryType)
    {
        switch (_accessoryType)
        {
            // Accessories reuse the same quarter-turn order as runes.
            case GDE_AccessoryType.Necklace: return 0f;
            case GDE_AccessoryType.Earring: return 270f;
            case GDE_AccessoryType.Ring: return 180f;
            case GDE_AccessoryType.Bracelet: return 90f;
        }

        return 0f;
    }

    public static int GetTypeNum(GDE_RuneType _rune_type)
    {
        switch (_rune_type)
        {
            // The type number is the digit used in slot sprite names; unknown types give 0.
            case GDE_RuneType.Rune1: return 1;
            case GDE_RuneType.Rune2: return 2;
            case GDE_RuneType.Rune3: return 3;
            case GDE_RuneType.Rune4: return 4;
        }

        return 0;
    }

    /// <summary>
    /// These four checks are inclusive: enchant 5 and above, enchant 4 and above, grade 5 and
    /// above, grade 4 and above.
    /// </summary>
    public static bool CheckRune5EnchantLevel(int _enchantLevel)
    {
        if (_enchantLevel < 5)
            return false;

        return true;
    }

    public static bool CheckRuneEnchantLevel(int _enchantLevel)
    {
        if (_enchantLevel < 4)
            return false;

        return true;
    }

    public static bool CheckRune5Grade(int _grade)
    {
        if (_grade < 5)
            return false;

        return true;
    }

    public static bool CheckRuneGrade(int _grade)
    {
        if (_grade < 4)
            return false;

        return true;
    }

    /// <summary>
    /// Slot background of a rune: its type and the path number of its quality and level, as
    /// "rune_type_path" ("rune_0_0" is the random rune's).
    /// </summary>
    public static string GetPathRuneSlotBGImage(GDE_RuneType _rune_type, int _enchant_level, GDE_RuneQualityType _quality_type)
    {
        // For example, Rune2 of Epic quality at level 5 gives "rune_2_3".
        return string.Format("rune_{0}_{1}", GetTypeNum(_rune_type), GetEnchantPathNumber(_quality_type, _enchant_level));
    }

    /// <summary>
    /// Slot background of a fixed (package) rune.
    /// </summary>
    public static string GetPathFixedRuneSlotBGImage(GDE_RuneQualityType _quality_type, int _index)
    {
        // Level 0 makes the first number depend on quality alone: Normal 1, Superior 2, Epic 3,
        // Legendary 4.
        return string.Format("rune_fixed_{0}_{1}", GetEnchantPathNumber(_quality_type, 0), _index);
    }

    /// <summary>
    /// The large background of a rune (enhance and info windows).
    /// </summary>
    public static string GetPathRuneBGImage(int _enchant_level, GDE_RuneQualityType _quality_type)
    {
        return string.Format("runeBG_{0}", GetEnchantPathNumber(_quality_type, _enchant_level));
    }

    /// <summary>
    /// Opens the option change of a held rune.
    /// </summary>
    public static void OpenSubWindowRuneOptionChange(RuneData _rune_data)
    {
        if (null == _rune_data)
            return;

        // The rune is handed over through a static field before the window opens, so the window
        // can read it when it starts.
        subwindowRuneOptionChange.RuneOptionChangeData = _rune_data;
        UIMgr.OpenSubWindow(SubWindowType.runeOptionChange);
    }

    /// <summary>
    /// One ability line of an info UI: its localized name, the value now and after the next level.
    /// </summary>
    public static abilityInfo MakeAbilityInfo(GDE_AbilityType _type, float _curr, float _next, int _upgrade, float _base, float _base_range)
    {
        abilityInfo info = new abilityInfo();
        // abilityName holds the enum name; SetAbilityInfoUI prefixes it with "ui_" to get the
        // localization key.
        info.abilityName = _type.ToString();
        // The "0.#" format keeps at most one decimal, so 12.34 becomes "12.3" and 5 becomes "5".
        info.curability = _curr.ToString("0.#");
        info.nextability = _next.ToString("0.#");
        info.curAbilityUpgrade = _upgrade;
        info.baseability = _base;
        info.baseabilityRange = _base_range;
        return info;
    }

    public static void SetAbilityInfoUI(ItemAbilityInfoUI _ui, abilityInfo _info, bool _show_next)
    {
        if (null == _ui)
            return;

        _ui.AbilityInfo = _info;
        _ui.gameObject.SetActive(true);
        if (null != _ui.txt_abil_name) _ui.txt_abil_name.text = LocalizeMgr.GetLocalizeString("ui_" + _info.abilityName);
        if (null != _ui.txt_curr_abil) _ui.txt_curr_abil.text = _info.curability;
        if (null != _ui.txt_next_abil) _ui.txt_next_abil.text = _show_next ? _info.nextability : string.Empty;
        // The arrow compares the formatted texts. Values that round to the same text, such as 1.01
        // and 1.04, show no arrow.
        _ui.SetArrowActive(_show_next && _info.curability != _info.nextability);
    }
}
