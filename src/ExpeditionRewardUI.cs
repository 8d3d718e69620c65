using UnityEngine;
using UnityEngine.UI;


public partial class ExpeditionRewardUI : MonoBehaviour
{
    public RewardItem rewardItem;
    public Text goldText;
    public Text supplyText;

    /// <summary>
    /// Init runs on every enable, so the reward texts are refreshed each time this object is shown
    /// again, not only once.
    /// </summary>
    private void OnEnable()
    {
        Init();
    }
}
