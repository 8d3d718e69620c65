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
}
