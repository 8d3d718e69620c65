/*
 * Provides static accessory rules: slot unlock levels against the account level, sell price, max
 * level, grade and enchant thresholds, the set-index lookup, and level lookup from the accessory
 * exp sheet. TargetNameColorNameSetting colors a UI Text by a 1–3 range index. When the text has
 * the same ability and color change is on, it also runs a ping-pong TweenColor, adding the
 * component if the text has none. FIndAccLevel rebuilds a filtered, sorted copy of the sheet rows
 * on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Helper_Accessory
{
    // 액세서리 슬롯별 레벨 제한
    static public int GetSlotLimitLevel(GDE_AccessoryType accessoryType)
    {
        // Unlisted accessory types return 0, so IsLockAccessorySlot treats them as unlocked at any
        // non-negative account level.
        switch (accessoryType)
        {
            case GDE_AccessoryType.Necklace:
                return GameDB.AccessorySlot_Necklace_LimitLevel;
            case GDE_AccessoryType.Earring:
                return GameDB.AccessorySlot_Earring_LimitLevel;
            case GDE_AccessoryType.Ring:
                return GameDB.AccessorySlot_Ring_LimitLevel;
            case GDE_AccessoryType.Bracelet:
                return GameDB.AccessorySlot_Bracelet_LimitLevel;
        }
        return 0;
    }

    /// <summary>
    /// A slot stays locked until the account reaches its limit level.
    /// </summary>
    static public bool IsLockAccessorySlot(GDE_AccessoryType accessoryType)
    {
        // This reads AccountMgr.Instance on each call, so the answer changes as the account levels
        // up.
        return AccountMgr.Instance.level < GetSlotLimitLevel(accessoryType);
    }

    /// <summary>
    /// True for direct, gacha and selectable accessory rewards, and false for every other reward
    /// type.
    /// </summary>
    public static bool IsRewardAccessory(GDE_RewardType rewardType)
    {
        switch (rewardType)
        {
            case GDE_RewardType.Accessory:
            case GDE_RewardType.GachaAccessory:
            case GDE_RewardType.SelectAccessory:
                return true;
        }

        return false;
    }

    public static int GetAccessorySellPrice(AccessoryData accessoryData)
    {
        if (accessoryData != null)
        {
            // The price is the sheet price plus a bonus per enchant level. For example, a sheet
            // price of 100, enchant level 3 and a compensation of 20 give 160.
            return accessoryData.AccessoryScript.SellPrice + accessoryData.enchantLevel * GameDB.AccessoryPriceCompensation;
        }
        return 0;
    }

    static public bool IsValidEquipSlotIndex(int target_index)
    {
        // Valid slot indexes are 0 through 3.
        if (0 <= target_index &&
            4 > target_index)
        {
            return true;
        }

        return false;
    }

    static public int GetMaxLevel(GDS_ClientDefine.GDS_Accessory accessory_script)
    {
        if (accessory_script != null)
        {
            // The max level is six per grade, so grade 3 gives 18. A null script falls back to 6,
            // the same as grade 1.
            return accessory_script.AccGrade * 6;
        }

        return 6;
    }

    /// <summary>
    /// targetText must not be null, because GetComponent is called on it right away.
    /// </summary>
    static public void TargetNameColorNameSetting(Text targetText, int nCurRangeIndex, bool isSameAbility, bool isColorChange = true)
    {
        Color lvlColor_1 = new Color32(90, 195, 85, 255);
        Color lvlColor_2 = new Color32(0, 158, 255, 255);
		Color lvlColor_3 = new Color32(255, 192, 0, 255);

		Color grColor_1 = new Color32(195, 249, 132, 255);
		Color grColor_2 = new Color32(0, 148, 87, 255);

		Color grColor_3 = new Color32(126, 222, 255, 255);
		Color grColor_4 = new Color32(13, 105, 255, 255);

		Color grColor_5 = new Color32(253, 211, 101, 255);
		Color grColor_6 = new Color32(255, 122, 21, 255);
        
        TweenColor tweenColor = targetText.GetComponent<TweenColor>();

        // The tween runs only when both flags are set; otherwise any existing tween is disabled so
        // a stale pulse does not keep playing.
        if (isSameAbility && isColorChange)
        {
			if (null == tweenColor)
			{
				tweenColor = targetText.gameObject.AddComponent<TweenColor>();
			}

            // For an index outside 1–3, the tween keeps whatever from/to colors it already had but
            // is still reset and enabled below.
            switch (nCurRangeIndex)
			{
				case 1: 			// 하
					tweenColor.from	= grColor_1;
					tweenColor.to	= grColor_2;
					break;
				case 2:			// 중
					tweenColor.from	= grColor_3;
					tweenColor.to	= grColor_4;
					break;
				case 3:			// 상
					tweenColor.from	= grColor_5;
					tweenColor.to	= grColor_6;
					break;
			}

			tweenColor.ResetToBeginning();
			tweenColor.style = UITweener.Style.PingPong;
			tweenColor.enabled = true;
		}
		else
		{
			if (null != tweenColor)
				tweenColor.enabled = false;
		}

        // The static text color is set independently of the tween. When isColorChange is false, or
        // the index is outside 1–3, the text keeps its current color.
        switch (nCurRangeIndex)
        {
            case 1:            // 하
                targetText.color = isColorChange ? lvlColor_1 : targetText.color;
                break;
            case 2:            // 중
                targetText.color = isColorChange ? lvlColor_2 : targetText.color;
                break;
            case 3:           // 상
                targetText.color = isColorChange ? lvlColor_3 : targetText.color;
                break;
        }
    }

    static public bool IsEquipAccessoryGrade5(GDS_ClientDefine.GDS_Accessory _accessory_script)
    {
        if (_accessory_script == null) return false;

        if (5 <= _accessory_script.AccGrade) return true;
        return false;
    }

    static public bool CheckAccessory5EnchantLevel(int _enchantLevel)
    {
        if (5 <= _enchantLevel) return true;
        return false;
    }

    static public bool CheckAccessoryEnchantLevel(int _enchantLevel)
    {
        if (4 <= _enchantLevel) return true;
        return false;
    }

    static public bool CheckAccessory5Grade(int _grade)
    {
        if (5 <= _grade) return true;
        return false;
    }

    static public bool CheckAccessoryGrade(int _grade)
    {
        if (4 <= _grade) return true;
        return false;
    }

    /// <summary>
    /// Only an enchant level exactly equal to GameDB.AccessoryMaxLv gives PromoteType; any other
    /// level, including one above the max, gives EnhanceType.
    /// </summary>
    static public HasAccessoryType SetHasAccessoryType(AccessoryData _accessoryData)
    {
        if (_accessoryData.enchantLevel != GameDB.AccessoryMaxLv)
        {
            return HasAccessoryType.EnhanceType;
        }
        else
        {
            return HasAccessoryType.PromoteType;
        }
    }

    static public int FindSetIndex(int _set)
    {
        // Sets 1–3 map to 0, 4–6 to 2, 7–8 to 4 and 9 to 5; any other value also maps to 0.
        switch (_set)
        {
            case 1:
            case 2:
            case 3:
                return 0;
            case 4:
            case 5:
            case 6:
                return 2;
            case 7:
            case 8:
                return 4;
            case 9:
                return 5;
        }

        return 0;
    }

    /// <summary>
    /// The level an accessory group reaches with the exp: the highest level of the exp sheet whose
    /// exp it has, with that level's exp and the next level's (the same at the top) as its range.
    /// Below every row it is level 1 of range 0..first row.
    /// </summary>
    static public int FIndAccLevel(int _group, int _exp, out int _min_exp, out int _max_exp)
    {
        // A fresh list is built and sorted by AccLv on each call, because the level scan below
        // depends on ascending level order.
        System.Collections.Generic.List<GDS_ClientDefine.GDS_AccessoryExp> rows = new System.Collections.Generic.List<GDS_ClientDefine.GDS_AccessoryExp>();
        foreach (GDS_ClientDefine.GDS_AccessoryExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AccessoryExpMgr>().DataList.Values)
        {
            if (row.AccGroup == _group)
                rows.Add(row);
        }
        rows.Sort((GDS_ClientDefine.GDS_AccessoryExp _left, GDS_ClientDefine.GDS_AccessoryExp _right) => _left.AccLv.CompareTo(_right.AccLv));

        int level = 1;
        _min_exp = 0;
        _max_exp = (0 < rows.Count) ? rows[0].AccExp : 0;
        // The scan stops at the first row whose exp exceeds _exp. For rows lv1 0, lv2 100, lv3
        // 300, an exp of 150 gives level 2 with range 100..300, and an exp of 500 gives level 3
        // with range 300..300.
        for (int i = 0; i < rows.Count; ++i)
        {
            if (_exp < rows[i].AccExp)
                break;

            level = rows[i].AccLv;
            _min_exp = rows[i].AccExp;
            _max_exp = (i + 1 < rows.Count) ? rows[i + 1].AccExp : rows[i].AccExp;
        }
        return level;
    }
}
