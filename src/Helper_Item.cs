/*
 * Routes one reward by its GDE_RewardType to the matching setter on a single RewardItem, or to the
 * matching add call for one slot of a RewardGroup. Types without their own case fall through to a
 * generic image or default entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GDS_ClientDefine;

public partial class Helper_Item
{
    public Helper_Item()
    {
    }

    /// <summary>
    /// 보상항목UI Reward 값 셋팅
    /// _reward_itmem 		: 보상항목 UI
    /// _reward_type		: 보상항목 Type
    /// _reward_val			: 보상항목 데이터 key
    /// _reward_count		: 보상항목 개수, 기본셋팅 보상항목 = 0, 그외 보상항목 = 1
    /// </summary>
    public static void SetReward(RewardItem _reward_item, GDE_RewardType _reward_type, int _reward_val, int _reward_count = 0, bool _is_count = false, RuneAbilityInfo _arrRunAbility = null, AccessoryAbilityInfo _arrAccessoryAbility = null)
    {
        if (null == _reward_item)
            return;

        // A None reward leaves the item untouched. The group overload has no such check, so None
        // reaches AddRewardDefault there.
        if (_reward_type != GDE_RewardType.None)
        {
            switch (_reward_type)
            {
                case GDE_RewardType.Actor:
                    _reward_item.SetRewardActor(_reward_val, _reward_count);
                    break;

                case GDE_RewardType.Rune:
                    // Only the single-item path forwards the rune and accessory ability info; the
                    // group path passes null.
                    _reward_item.SetRewardRune(_reward_val, _arrRunAbility, _reward_count);
                    break;

                case GDE_RewardType.RuneFixedAbility:
                    _reward_item.SetRewardRuneFixedAbility(_reward_val, _reward_count);
                    break;

                case GDE_RewardType.Package:
                    // A package shows as a fixed rune from its value alone; count and ability info
                    // are ignored.
                    _reward_item.SetRewardFixedRune(_reward_val);
                    break;

                case GDE_RewardType.Item:  // RewardCount
                    _reward_item.SetRewardItem(_reward_val, _reward_count, _is_count);
                    break;

                case GDE_RewardType.Accessory:
                    _reward_item.SetRewardAccessory(_reward_val, _arrAccessoryAbility, _reward_count);
                    break;

                default:
                    // Every other type, including the gacha and select types, is drawn from its
                    // type and value only.
                    _reward_item.SetRewardImage(_reward_type, _reward_val);
                    break;
            }
        }
    }

    public static void SetReward(RewardGroup _reward_group, int _index, GDE_RewardType _reward_type, int _reward_val, int _reward_count = 0, bool _is_count = false)
    {
        if (null == _reward_group)
            return;

        switch (_reward_type)
        {
            case GDE_RewardType.Actor:
                _reward_group.AddRewardActor(_index, _reward_val, _reward_count);
                break;

            case GDE_RewardType.Rune:
                // For runes and accessories the group path ignores _reward_count and passes no
                // ability info.
                _reward_group.AddRewardRune(_index, _reward_val, null);
                break;

            case GDE_RewardType.Item:  // RewardCount
                _reward_group.AddRewardItem(_index, _reward_val, _reward_count, _is_count);
                break;

            case GDE_RewardType.Accessory:
                _reward_group.AddRewardAccessory(_index, _reward_val, null);
                break;

            default:
                _reward_group.AddRewardDefault(_index, _reward_type, _reward_val);
                break;
        }
    }
}
