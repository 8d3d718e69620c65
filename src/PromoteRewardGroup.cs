/*
 * Fills a five-day reward track from a daily reward sheet row and marks the days already cleared.
 * A gift type is mapped to a daily reward type, and the first matching row found in the sheet's
 * values fills the title, the description and the five items. The days before the given day get
 * their clear mark at once, and the given day's mark appears after delayTime through a coroutine.
 * The items are filled only when the array holds exactly five of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class PromoteRewardGroup : MonoBehaviour
{
    /// <summary>
    /// Init fills the items only when itemArray holds exactly this many entries.
    /// </summary>
    private const int ReardMaxCount = 5;

    public LocalizeString titleText;
    public LocalizeString descText;

    public PromoteRewardItem[] itemArray;
    public float delayTime = 1.5f;

    /// <summary>
    /// Only the three evolution gift types do anything here, and every other type is ignored.
    /// </summary>
    public void Init(AfterGiftType _after_gift_type, int[] _scenario_id_array = null)
    {
        switch (_after_gift_type)
        {
            case AfterGiftType.firstGrade5:
            case AfterGiftType.firstGrade6:
            case AfterGiftType.repeatGrade6:
                GDE_DailyRewardType daily_reward_type = GetDailyRewardType(_after_gift_type);
                // Day 0 gives SetClearDay an index of -1, so the track shows with no clear marks
                // at all.
                Init(daily_reward_type, 0); 
                break;
        }
    }

    /// <summary>
    /// Shows the track of the reward type; days before _reward_day (1-based) are marked at once and
    /// that day after delayTime. Day 0 marks none.
    /// </summary>
    public void Init(GDE_DailyRewardType _daily_reward_type, int _reward_day)
    {
        // If no row has the type, nothing on the track changes.
        foreach (GDS_ClientDefine.GDS_DailyReward script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_DailyRewardMgr>().DataList.Values)
        {
            if (script.DailyRewardType == _daily_reward_type)
            {
                Init(script);
                // Converts the 1-based day to an index. Day 3 gives index 2, so items 0 and 1 are
                // marked at once and item 2 is marked after the delay.
                SetClearDay(_reward_day - 1);
                return;
            }
        }
    }

    private GDE_DailyRewardType GetDailyRewardType(AfterGiftType _after_gift_type)
    {
        switch (_after_gift_type)
        {
            case AfterGiftType.firstGrade5: return GDE_DailyRewardType.EvolutionFirstGrade5;
            case AfterGiftType.firstGrade6: return GDE_DailyRewardType.EvolutionFirstFireGrade6;
            case AfterGiftType.repeatGrade6: return GDE_DailyRewardType.EvolutionRepeatGrade6;
            default: return GDE_DailyRewardType.None;
        }
    }

    /// <summary>
    /// Every item is set, so items at or past the index lose any earlier clear mark. With five
    /// items and index 5, all five are marked at once and nothing is delayed.
    /// </summary>
    private void SetClearDay(int _reward_index)
    {
        if (0 > _reward_index)
            return;

        if (null != itemArray && 0 < itemArray.Length)
        {
            bool is_clear = false;
            for (int i = 0, max_count = itemArray.Length; i < max_count; i++)
            {
                is_clear = (i < _reward_index);
                itemArray[i].SetActiveClearImage(is_clear);
            }

            // Only an index inside the array gets the delayed mark, which keeps the coroutine's
            // indexing within bounds.
            if (_reward_index < itemArray.Length)
            {
                StartCoroutine(OnProcess_Clear(_reward_index));
            }
        }
    }

    IEnumerator OnProcess_Clear(int _index)
    {
        yield return new WaitForSeconds(delayTime);
        if (0 < itemArray.Length && 0 <= _index)
        {
            itemArray[_index].SetActiveClearImage(true);
        }
    }

    public void Init(GDS_ClientDefine.GDS_DailyReward _script)
    {
        if (null == _script)
            return;

        // The row's InName is the locale key for the title, and the description uses the same key
        // with _desc appended.
        string title_key = _script.InName;

        if (null != titleText)
        {
            titleText.SetLocaleKey(title_key);
        }
        if (null != descText)
        {
            descText.SetLocaleKey(title_key + "_desc");
        }

        // Item i shows day i+1 with that day's reward type and amount. A null or wrongly sized
        // array leaves the items untouched.
        if (null != itemArray && ReardMaxCount == itemArray.Length)
        {
            int item_index = 0;
            // Item1.
            itemArray[item_index].Init(item_index + 1, _script.Day1RewardType, _script.Day1Reward);
            // Item2.
            item_index++;
            itemArray[item_index].Init(item_index + 1, _script.Day2RewardType, _script.Day2Reward);
            // Item3.
            item_index++;
            itemArray[item_index].Init(item_index + 1, _script.Day3RewardType, _script.Day3Reward);
            // Item4.
            item_index++;
            itemArray[item_index].Init(item_index + 1, _script.Day4RewardType, _script.Day4Reward);
            // Item5.
            item_index++;
            itemArray[item_index].Init(item_index + 1, _script.Day5RewardType, _script.Day5Reward);
        }
    }
}
