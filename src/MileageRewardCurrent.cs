/*
 * Shows the reward the mileage has reached. With a reward, the item group is shown and filled with
 * the item id; without one, the empty group is shown instead. The claim button is interactable
 * only while a reward is there.
 */
using UnityEngine;
using UnityEngine.UI;

public class MileageRewardCurrent : MonoBehaviour
{
    #region Inspecter

    public GameObject ItemGroupOb;
    public GameObject NoneGroupOb;
    public RewardItem RewardItem;
    public Button RewardButton;

    #endregion

    #region Function

    public void UpdateMileageReward(int itemid, bool isReward)
    {
        RewardCurrent(itemid, isReward);
        ButtonUpdateReward(isReward);
    }

    void RewardCurrent(int itemid, bool isReward)
    {

        if (null != ItemGroupOb)
        {
            UIMgr.SetActive(ItemGroupOb, isReward);
        }

        if (null != NoneGroupOb)
        {
            UIMgr.SetActive(NoneGroupOb, !isReward);
        }

        // The item id is applied only when there is a reward; otherwise RewardItem keeps its last
        // item.
        if (isReward)
        {
            if (null != RewardItem)
            {
                RewardItem.SetRewardItem(itemid);
            }
        }
    }

    void ButtonUpdateReward(bool isReward)
    {
        if (null != RewardButton)
        {
            RewardButton.interactable = isReward;
        }
    }

    #endregion
}
