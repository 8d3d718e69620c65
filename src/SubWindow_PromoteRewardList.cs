/*
 * Lists every evolution reward track in a scroll view, with one PromoteRewardGroup per row.
 * InitWindow collects the sheet rows whose type is one of the three evolution types, sorts them by
 * ID and hooks the scroll callback. On open, the scroll content is asked for that many rows, and
 * the callback fills each row's group from the sheet row at the same index.
 */
using System.Collections;
using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine;


public partial class SubWindow_PromoteRewardList : SubWindow
{
    public ScrollContent_PromoteRewardGroup scrollContent;
    /// <summary>
    /// Built in InitWindow, and both the row count and the scroll callback read from it.
    /// </summary>
    private List<GDS_DailyReward> _dailyRewardList = new List<GDS_DailyReward>();

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.promoteRewardList;
    }

    protected override void InitWindow()
    {
        InitData();

        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdatePromoteRewardListItem;
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_dailyRewardList.Count);
        }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    private void OnScrollUpdatePromoteRewardListItem(int _item_index, PromoteRewardGroup _instance)
    {
        if (null == _dailyRewardList || _dailyRewardList.Count <= 0)
            return;

        // An index outside the list leaves that row as it was.
        if (0 <= _item_index && _item_index < _dailyRewardList.Count)
        {
            _instance.Init(_dailyRewardList[_item_index]);
        }
    }

    /// <summary>
    /// The tracks of the evolution gifts, in the sheet's id order.
    /// </summary>
    private void InitData()
    {
        _dailyRewardList.Clear();
        foreach (GDS_DailyReward script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_DailyRewardMgr>().DataList.Values)
        {
            if (IsDailyRewardType(script.DailyRewardType))
            {
                _dailyRewardList.Add(script);
            }
        }
        // Ascending by ID, so for example IDs 7, 3 and 5 become 3, 5 and 7.
        _dailyRewardList.Sort((GDS_DailyReward _left, GDS_DailyReward _right) => _left.ID.CompareTo(_right.ID));
    }

    /// <summary>
    /// True only for the three evolution types, which are the same ones PromoteRewardGroup maps
    /// gift types to.
    /// </summary>
    private bool IsDailyRewardType(GDE_DailyRewardType _type)
    {
        return GDE_DailyRewardType.EvolutionFirstGrade5 == _type
            || GDE_DailyRewardType.EvolutionFirstFireGrade6 == _type
            || GDE_DailyRewardType.EvolutionRepeatGrade6 == _type;
    }
}
