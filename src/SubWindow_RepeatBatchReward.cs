/*
 * Shows repeat-battle rewards as a scroll list, where each row fills its slots from one list of
 * battle rewards. RepeatBatchRewardUI gathers the RewardItem under each slot object on its first
 * call, then shows one slot per reward and hides the rest. SubWindow_RepeatBatchReward hooks the
 * scroll callback in Awake and gives each row the reward list stored under its row index in
 * m_dicRepeatReward.
 */
using GDS_ClientDefine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RepeatBatchRewardUI : MonoBehaviour
{
    public List<GameObject> m_SlotObejct;

    /// <summary>
    /// Slot objects without a RewardItem in their children are skipped when this list is gathered.
    /// </summary>
    List<RewardItem> m_RewardItemUI = new List<RewardItem>();

    public void OnInit(List<BattleRewardInfo> rewardData)
    {
        if (null == m_SlotObejct)
        {
            return;
        }

        // Gathered only while the list is empty, so later calls reuse the first lookup.
        if (0 >= m_RewardItemUI.Count)
        {
            for (int i = 0; i < m_SlotObejct.Count; i++)
            {
                RewardItem itemUI = m_SlotObejct[i].GetComponentInChildren<RewardItem>();
                if (itemUI ==null)
                {
                    continue;
                }
                m_RewardItemUI.Add(itemUI);
            }
        }
        OnSetUI(rewardData);
    }

    public void OnSetUI(List<BattleRewardInfo> rewardData)
    {
        // If no slot had a RewardItem, nothing is shown or hidden.
        if (null == m_RewardItemUI || m_RewardItemUI.Count <= 0)
        {
            return;
        }

        // Slots past the reward count are hidden. For example, four slots and two rewards show
        // slots 0 and 1 and hide slots 2 and 3.
        for (int i = 0; i < m_RewardItemUI.Count; i++)
        {
            if (i >= rewardData.Count)
            {
                m_SlotObejct[i].gameObject.SetActive(false);

            }
            else
            {
                m_SlotObejct[i].gameObject.SetActive(true);

                BattleRewardInfo rewardInfo = rewardData[i];
                RewardItem itemUI = m_RewardItemUI[i];

                // A reward with type None keeps its slot active but leaves it unfilled.
                if (GDE_RewardType.None == rewardInfo.rewardType|| itemUI == null)
                {
                    continue;
                }

                // A param of 1 or more marks the reward as a piece, and the same value is also
                // passed to SetReward as an int.
                bool isPiece = (int)rewardInfo.param >= 1;

                RuneAbilityInfo _runeInfo = null;
                AccessoryAbilityInfo _baseAccInfo = null;

                // Only runes and accessories carry ability info built from value and abilityList,
                // and every other type passes nulls.
                if(rewardInfo.rewardType == GDE_RewardType.Rune)
                {
                    _runeInfo = new RuneAbilityInfo(rewardInfo.value, rewardInfo.abilityList);
                }
                else if(rewardInfo.rewardType == GDE_RewardType.Accessory)
                {
                    _baseAccInfo = new AccessoryAbilityInfo(rewardInfo.value, rewardInfo.abilityList);
                }

                Helper_Item.SetReward(itemUI, rewardInfo.rewardType, rewardInfo.value, (int)rewardInfo.param, isPiece, _runeInfo, _baseAccInfo);
            }
        }
    }

}

public class SubWindow_RepeatBatchReward : SubWindow
{
    public LocalizeString totalGoldLocalize;
    public ScrollContent_RepeatBatchReward m_ScrollContent;

    /// <summary>
    /// Looked up by row index, so its keys are read as 0 up to Count-1.
    /// </summary>
    System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<BattleRewardInfo>> m_dicRepeatReward = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<BattleRewardInfo>>();

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.repeatBatchReward;
    }
    protected override WindowType GetParentType()
    {
        return WindowType.none;
    }

    protected override void InitWindow()
    {
    }

    private void Awake()
    {
        if (null != m_ScrollContent)
        {
            m_ScrollContent.eventItemUpdate = OnScrollUpdateRewardListItem;
        }

    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
    private void OnScrollUpdateRewardListItem(int _item_index, RepeatBatchRewardUI _instance)
    {
        if (m_dicRepeatReward != null && 0 < m_dicRepeatReward.Count)
        {
            // Rows at or past the dictionary's count are left as they were.
            if (_item_index < m_dicRepeatReward.Count)
            {
                _instance.OnInit(m_dicRepeatReward[_item_index]);
            }
        }
    }
}
