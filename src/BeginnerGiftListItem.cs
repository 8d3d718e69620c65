using UnityEngine;

public partial class BeginnerGiftListItem : MonoBehaviour
{
    public RewardItem rewardItem;           // 보상 아이템 UI
    public GameObject clearImage;           // 클리어 여부 연출
    public LocalizeString itemName;         // 챕터 이름
    public LocalizeString scenarioName;     // 시나리오 이름
    
    /// <summary>
    /// Delay in seconds before the clear animation plays.
    /// </summary>
    public float delayTime = 0.0f;          // 클리어 애니 딜레이

    private int _scenarioID;                // gameid

    /// <summary>
    /// One scenario and the reward its clear gives.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Scenario _script)
    {
        _scenarioID = _script.ID;

        if (null != itemName) itemName.SetLocaleKey(_script.World);
        if (null != scenarioName) scenarioName.SetLocaleKey(_script.InName);

        if (null != rewardItem)
        {
            rewardItem.Clear();
            Helper_Item.SetReward(rewardItem, _script.ClearRewardType, _script.ClearReward);
        }
    }

    /// <summary>
    /// A cleared scenario shows its mark; the last cleared one shows it after delayTime.
    /// </summary>
    public void SetActiveClearImage(bool _is_clear, bool _is_last)
    {
        StopAllCoroutines();
        UIMgr.SetActive(clearImage, _is_clear && !_is_last);
        if (_is_last && gameObject.activeInHierarchy)
            StartCoroutine(OnProcess_Clear());
    }

    private System.Collections.IEnumerator OnProcess_Clear()
    {
        yield return new WaitForSeconds(delayTime);
        UIMgr.SetActive(clearImage, true);
    }
}
