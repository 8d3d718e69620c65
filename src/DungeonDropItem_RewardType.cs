/*
 * Shows a currency-like drop, such as gold, gems or rune dust, through the reward type widget with
 * its count, plus a localized name chosen by reward type.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_RewardType : MonoBehaviour {
    public RewardTypeUI rewardTypeUI;
    public LocalizeString nameText;

    /// <summary>
    /// Maps a reward type to its locale key. A type with no case returns the text "RewardType_none
    /// : " followed by the enum name, and Init passes that text on as the key.
    /// </summary>
    public static string GetLocalKey(GDE_RewardType _reward_type) {
        switch (_reward_type) {
        case GDE_RewardType.RuneDust:
            return "item_rune_dust";

        case GDE_RewardType.DungeonToken:
            return "ui_money_ancient_coin";
            
        case GDE_RewardType.Supply:
            return "ui_money_supply";
            
        case GDE_RewardType.Stamina:
            return "ui_reward_stamina";
            
        case GDE_RewardType.Gold:
            return "ui_money_gold";
            
        case GDE_RewardType.Gem:
            return "ui_money_dia";
            
        case GDE_RewardType.GuildPoint:
            return "guildpoint";

        case GDE_RewardType.Mileage:
            return "ui_hero_summon_mileage";

        default:
            return "RewardType_none : " + _reward_type.ToString();
        }
    }

    public void Init(DungeonDropInfo _drop_info) {
        GDE_RewardType rewardType = (GDE_RewardType)_drop_info.rewardType;
        if (null != rewardTypeUI) {
            rewardTypeUI.Init(rewardType, _drop_info.count);
        }
        if (null != nameText) {
            nameText.SetLocaleKey(GetLocalKey(rewardType));
        }
    }
}
