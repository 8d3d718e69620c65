/*
 * Shows one day of a reward track. It resets and fills the reward item, writes the day number and
 * hides the clear mark, which the group turns on later.
 */
using UnityEngine;
using UnityEngine.UI;


public class PromoteRewardItem : MonoBehaviour
{
    public RewardItem rewardItem;
    public Text dayText;
    public SpriteList rewardTypeSpriteList;
    public GameObject clearImage;


    private void Clear()
    {

        if (null != rewardItem)
        {
            rewardItem.Clear();
        }
    }

    public void Init(int _day, GDE_RewardType _reward_type, int _value)
    {
        // Clears the previous reward first, because this item may be reused for another row.
        Clear();

        Helper_Item.SetReward(rewardItem, _reward_type, _value);

        if (null != dayText)
        {
            dayText.text = _day.ToString();
        }

        // Every Init hides the clear mark, so the clear state is always set again afterwards by
        // the caller.
        SetActiveClearImage(false);
    }
    public void SetActiveClearImage(bool _active)
    {
        UIMgr.SetActive(clearImage, _active);
    }
}
