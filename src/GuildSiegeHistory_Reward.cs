/*
 * Lists the guild war grades from the data sheet with their rewards. OnEnable reloads the grade
 * table as a list and sizes the scroll view. Rows are filled through the callback hooked in Awake,
 * in reverse order of the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildSiegeHistory_Reward : MonoBehaviour 
{
    public ScrollContent_GuildSiegeRewardListItem scrollContent;

    private List<GDS_ClientDefine.GDS_GuildWarGrade> _guildWarGradeList;

    private void OnScrollUpdateListItem(int _item_index, GuildSiegeRewardListItem _instance)
    {
        if (null == _guildWarGradeList)
        {
            return;
        }
        // Rows run backwards: with 5 grades, row 0 shows entry 4 and row 4 shows entry 0.
        int reverse_index = (_guildWarGradeList.Count) - (_item_index) - 1;
        if (0 <= reverse_index && reverse_index < _guildWarGradeList.Count)
        {
            _instance.Init(_guildWarGradeList[reverse_index]);
        }
    }

    #region MonoBehaviour function.

    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }

    private void OnEnable()
    {
        _guildWarGradeList = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildWarGradeMgr>().DataList.Values.ToList();
        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_guildWarGradeList.Count);
        }
    }
    #endregion
}
