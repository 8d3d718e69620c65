using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Stage detail panel: enemy team, exp, gold, stamina, clear-reward runes and the first-clear
/// reward.
/// </summary>
public class ScenarioMapInfo : MonoBehaviour
{
    public MapAddInfo mapInfo;
    public EnemyTeamUI enemyTeam;

    public Text teamExpText;
    public Text expText;
    public Text goldText;
    public Text staminaText;

    public RuneSlotUI rewardRuneSlot;
    public RuneSlotUI rewardRuneSlot1;

    public RewardItem firstRewardItem;
    public GameObject clearImg;

    private void InitClearReward(GDS_ClientDefine.GDS_Map _script)
    {
        if (null == _script)
        {
            return;
        }

        // Random rewards show the fixed "rune_0_0" icon in place of a specific rune. Otherwise the
        // rune ID is passed with grade 0 and no extra data.
        bool is_random = _script.RewardRuneRandom;

        if (null != rewardRuneSlot)
        {
            if (is_random)
            {
                rewardRuneSlot.Init(_script.RewardRuneID1, "rune_0_0");
            }
            else
            {
                rewardRuneSlot.Init(_script.RewardRuneID1, 0, null);
            }
        }

        if (null != rewardRuneSlot1)
        {
            if (is_random)
            {
                rewardRuneSlot1.Init(_script.RewardRuneID2, "rune_0_0");
            }
            else
            {
                rewardRuneSlot1.Init(_script.RewardRuneID2, 0, null);
            }
        }
    }

    /// <summary>
    /// The reward item is cleared whether the flag is true or false; the flag only toggles the
    /// clear image.
    /// </summary>
    private void SetActiveRewardItem(bool _active)
    {
        if (null != firstRewardItem)
        {
            firstRewardItem.Clear();
        }

        UIMgr.SetActive(clearImg, _active);
    }

    /// <summary>
    /// Any difficulty change hides the whole panel until another map is selected.
    /// </summary>
    private void OnChangedDifficultType(GDE_DifficultyType _diff_type)
    {
        gameObject.SetActive(false);
    }
}
