/*
 * Shows a reward's type icon, amount and tooltip. Init picks the sprite by the type's numeric
 * value and then branches. The daily gem and level up packages hide the amount and set a package
 * tooltip, and the two boost types only hide the amount. Every other type shows the amount when it
 * is zero or more and takes its tooltip key from GetRewardTooltipKey. The two key functions are
 * static and read no state.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardTypeUI : MonoBehaviour {
    public Image rewardTypeImage;
    public Text rewardText;
    public SpriteList rewardTypeSpriteList;

    TooltipData_Desc _tooltipData;

    public void Init(GDE_RewardType _reward_type, int _value) {
        // The tooltip component is cached on first use; without one, every tooltip step is
        // skipped.
        if (null == _tooltipData) {
            _tooltipData = GetComponent<TooltipData_Desc>();
        }

        if ((null != rewardTypeImage) && (null != rewardTypeSpriteList)) {
            // The sprite list is indexed by the enum's integer value, so its order must follow the
            // reward type numbers.
            rewardTypeImage.sprite = rewardTypeSpriteList.GetSprite((int)_reward_type);
        }

        if (_reward_type == GDE_RewardType.DailyGemPackage)
        { 
            string _desc = string.Empty;

            // Here the value picks the package: 1 and 2 have keys, and any other value gives the
            // tooltip an empty key.
            switch (_value)
            {
                case 1: _desc = "pack_dailygem_1"; break;
                case 2: _desc = "pack_dailygem_2"; break;
            }

            if (null != _tooltipData)
            {
                _tooltipData.SetData(_desc);
            }

            if (null != rewardText)
            {
                rewardText.gameObject.SetActive(false);
            }
        }
        else if (_reward_type == GDE_RewardType.LevelUpPackagage)
        {
            if (null != rewardText)
                rewardText.gameObject.SetActive(false);

            if (null != _tooltipData)
                _tooltipData.SetData("pack_levelup");
        }
        else if (_reward_type == GDE_RewardType.GoldUp_Boost || _reward_type == GDE_RewardType.ExpUp_Boost)
        {
            // The boost types keep whatever tooltip was set before.
            if (null != rewardText)
                rewardText.gameObject.SetActive(false);
        }
        else
        {
            if (null != rewardText)
            {
                // A negative value hides the amount; zero still shows.
                bool _isShow = (0 <= _value);
                UIMgr.SetActive(rewardText.gameObject, _isShow);
                if (_isShow)
                {                    
                    rewardText.text = Helper_Account.ConvertGoodsNumber(_value);
                    // Rich text is on only when the formatted amount contains a color tag.
                    rewardText.supportRichText = rewardText.text.Contains("color");
                }
            }
            SetTooltip(_reward_type);
        }
    }

    void SetTooltip(GDE_RewardType _reward_type) {
        if (null != _tooltipData) {
            _tooltipData.SetData(GetRewardTooltipKey(_reward_type));
        }
    }

    public static string GetRewardTooltipKey(GDE_RewardType _reward_type) {
        switch (_reward_type) {
        case GDE_RewardType.Stamina: return "stamina_tooltip";
        case GDE_RewardType.ArenaTicket: return "arenaticket_tooltip";
        case GDE_RewardType.TeamArenaTicket: return "teamarenaticket_tooltip";
        case GDE_RewardType.Gold: return "gold_tooltip";
        case GDE_RewardType.Gem:
        case GDE_RewardType.CashGem:  return "dia_tooltip";
        case GDE_RewardType.DungeonToken: return "dungeontoken_tooltip";
        case GDE_RewardType.HonorPoint: return "honorpoint_tooltip";
        case GDE_RewardType.FriendshipPoint: return "friendpoint_tooltip";
        case GDE_RewardType.RuneDust: return "runedust_tootip";
        case GDE_RewardType.Supply: return "supply_tooltip";
        case GDE_RewardType.TeamExp: return "teamexp_tooltip";
        case GDE_RewardType.ValorPoint: return "valorpoint_tooltip";
        case GDE_RewardType.GuildPoint: return "guildpoint_tooltip";
        case GDE_RewardType.EndlessTowerTicket: return "endlesstower_tooltip";
        case GDE_RewardType.ChangeName: return "changename_tooltip";
        case GDE_RewardType.Mileage: return "mileage_tooltip";

        // Types without a key get "type_none : " followed by the enum name, such as "type_none :
        // Actor".
        default: return "type_none : " + _reward_type.ToString();
        }
    }

    /// <summary>
    /// Only stamina, gold, gem, friendship and guild points have name keys; others fall back like the tooltip keys.
    /// </summary>
    public static string GetRewardNameKey(GDE_RewardType _reward_type)
    {
        switch (_reward_type)
        {
            case GDE_RewardType.Stamina: return "ui_reward_stamina";
            case GDE_RewardType.Gold: return "ui_money_gold";
            case GDE_RewardType.Gem:
            case GDE_RewardType.CashGem: return "ui_money_dia";
            case GDE_RewardType.FriendshipPoint: return "ui_money_friendpoint";
            case GDE_RewardType.GuildPoint: return "ui_money_guildpoint";

            default: return "type_none : " + _reward_type.ToString();
        }
    }

    /// <summary>
    /// Resets only the sprite and the text; the tooltip and the amount's visibility keep their last
    /// state.
    /// </summary>
    public void Clear() {
        if (null != rewardTypeImage) {
            rewardTypeImage.sprite = null;
        }

        if (null != rewardText) {
            rewardText.text = string.Empty;
        }
    }
}
