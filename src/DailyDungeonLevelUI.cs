using UnityEngine;
using GDS_ClientDefine;
using System;

public partial class DailyDungeonLevelUI : MonoBehaviour
{
    public ScrollContent_DailyDungeonLevel scrollContent;

    private GDS_DailyDungeon _dailyScript;
    private int _selectIndex;

    private void OnChangedDay(DayOfWeek _day)
    {
        TryListUpdate();
    }

    private void OnChangedDifficulty(DailyDungeonDiff _diff)
    {
        // Difficulty values start at 1, so 1 maps to list index 0; a value of 0 or lower gives a
        // negative index and skips the update.
        this._selectIndex = (int)_diff - 1;
        if (0 <= this._selectIndex)
        {
            TryListUpdate();
        }
    }

    private void OnEnable()
    {
        // Init runs before subscribing, so the list is built before any day or difficulty event
        // reaches it.
        this.Init();

        BattleHandle_Daily.eventChangedDay += this.OnChangedDay;
        BattleHandle_Daily.eventChangedDifficulty += this.OnChangedDifficulty;
    }

    private void OnDisable()
    {
        BattleHandle_Daily.eventChangedDay -= this.OnChangedDay;
        BattleHandle_Daily.eventChangedDifficulty -= this.OnChangedDifficulty;
    }

    void Awake()
    {
        // Assigned with = rather than +=, so this handler replaces any earlier item-update
        // callback.
        if(null != this.scrollContent)
        {
            this.scrollContent.eventItemUpdate = this.OnScrollUpdateListItem;
        }    
    }
}
