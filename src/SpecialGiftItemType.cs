/*
 * One layout of a beginner attendance reward cell. It activates its own object and fills reward
 * slots 0 to 3 from the row's four reward type and value pairs, skipping each pair whose type is
 * None. The slot index follows the pair number, so rewardItemArray needs a slot for the highest
 * pair that is set.
 */
using UnityEngine;

/// <summary>
/// 특별 상점 -  UI 출력 타입
/// </summary>
public class SpecialGiftItemType : MonoBehaviour
{
    /// <summary>
    /// Slot i shows reward pair i+1. A row with only RewardType1 and RewardType2 set fills slots 0
    /// and 1 and leaves slots 2 and 3 untouched.
    /// </summary>
    public RewardItem[] rewardItemArray;

    /// <summary>
    /// 보상 아이템 타입 세팅 처리
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Beginner_Check_Attendance _script)
    {
        UIMgr.SetActive(gameObject, true);

        for (int i = 0, max = rewardItemArray.Length; i < max; ++i)
        {
            if (_script.RewardType1 != GDE_RewardType.None)
            {
                Helper_Item.SetReward(rewardItemArray[0], _script.RewardType1, _script.Reward1);
            }
            if (_script.RewardType2 != GDE_RewardType.None)
            {
                Helper_Item.SetReward(rewardItemArray[1], _script.RewardType2, _script.Reward2);
            }
            if (_script.RewardType3 != GDE_RewardType.None)
            {
                Helper_Item.SetReward(rewardItemArray[2], _script.RewardType3, _script.Reward3);
            }
            if (_script.RewardType4 != GDE_RewardType.None)
            {
                Helper_Item.SetReward(rewardItemArray[3], _script.RewardType4, _script.Reward4);
            }
        }
    }
}
