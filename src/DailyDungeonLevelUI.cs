/*
 * Fills the daily dungeon's difficulty list for the weekday selected in the daily battle handler.
 * On enable, it reads the handler's day and difficulty and refreshes; later day or difficulty
 * events refresh it again. A refresh looks up the day's sheet row, counts its leading difficulties
 * that have a map, and asks the scroll content for that many rows. The scroll content calls back
 * into OnScrollUpdateListItem to set up each row. FindDailyScript and GetMapID are public static,
 * and the daily dungeon window also uses them to choose its map.
 */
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
        // The row index is one less than the difficulty's integer value, e.g. a value of 3 gives
        // row 2. A value below 1 leaves a negative index and skips the refresh.
        this._selectIndex = (int)_diff - 1;
        if (0 <= this._selectIndex)
        {
            TryListUpdate();
        }
    }

    private void OnEnable()
    {
        // Init runs before the subscriptions, so the first fill uses the handler's current state
        // instead of waiting for an event.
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
        if(null != this.scrollContent)
        {
            // This is registered once in Awake. Every row the scroll content shows is set up
            // through OnScrollUpdateListItem.
            this.scrollContent.eventItemUpdate = this.OnScrollUpdateListItem;
        }    
    }

    /// <summary>
    /// 선택한 요일의 일일 던전과 선택한 난이도로 목록을 채운다.
    /// </summary>
    void Init()
    {
        BattleHandle_Daily handle = GetHandle();
        this._dailyScript = FindDailyScript(handle.curSelectDayOfWeek);
        this._selectIndex = (int)handle.dailyDungeonDiff - 1;
        TryListUpdate();
    }

    void TryListUpdate()
    {
        // The day's row is fetched again on every refresh. This way the list follows the handler's
        // current day even when a difficulty change triggered the refresh.
        this._dailyScript = FindDailyScript(GetHandle().curSelectDayOfWeek);
        if (null != this.scrollContent)
        {
            // A day with no sheet row, or with no difficulty-1 map, gives 0 rows.
            this.scrollContent.TryListUpdate(GetMapCount(this._dailyScript), false);
        }
    }

    /// <summary>
    /// 난이도 한 줄: 앞 난이도의 맵을 깨야 열린다.
    /// </summary>
    void OnScrollUpdateListItem(int _index, DailyDungeonLevelToggle _item)
    {
        DailyDungeonDiff diff = (DailyDungeonDiff)(_index + 1);
        // Row 0 is always open. Row i opens once the map of the difficulty before it is cleared,
        // e.g. row 2 is difficulty 3 and checks the difficulty-2 map.
        bool isOpen = (0 == _index) || AdventureDataMgr.Instance.IsClearMap(GetMapID(this._dailyScript, diff - 1));
        string title = (null != this._dailyScript) ? LocalizeMgr.GetLocalizeString(this._dailyScript.InName) : string.Empty;

        // The level text is the 1-based row number. Only the row whose index equals _selectIndex
        // is marked selected.
        _item.Init(title, (_index + 1).ToString(), isOpen, _index == this._selectIndex, diff);
    }

    static BattleHandle_Daily GetHandle()
    {
        return (BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily);
    }

    /// <summary>
    /// 요일(DayOfWeek 값)의 일일 던전. 없으면 null.
    /// </summary>
    public static GDS_DailyDungeon FindDailyScript(DayOfWeek _day)
    {
        // This scans the whole sheet, and the first row whose DayOfWeek integer matches is
        // returned, so any later row with the same day is never reached.
        foreach (GDS_DailyDungeon script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_DailyDungeonMgr>().DataList.Values)
        {
            if (script.DayOfWeek == (int)_day)
                return script;
        }
        return null;
    }

    /// <summary>
    /// 난이도(1~13)의 맵. 없으면 0.
    /// </summary>
    public static int GetMapID(GDS_DailyDungeon _script, DailyDungeonDiff _diff)
    {
        // A null row gives 0, the same value as a difficulty with no map.
        if (null == _script)
            return 0;

        switch (_diff)
        {
            case DailyDungeonDiff.difficulty1: return _script.Difficulty1Map;
            case DailyDungeonDiff.difficulty2: return _script.Difficulty2Map;
            case DailyDungeonDiff.difficulty3: return _script.Difficulty3Map;
            case DailyDungeonDiff.difficulty4: return _script.Difficulty4Map;
            case DailyDungeonDiff.difficulty5: return _script.Difficulty5Map;
            case DailyDungeonDiff.difficulty6: return _script.Difficulty6Map;
            case DailyDungeonDiff.difficulty7: return _script.Difficulty7Map;
            case DailyDungeonDiff.difficulty8: return _script.Difficulty8Map;
            case DailyDungeonDiff.difficulty9: return _script.Difficulty9Map;
            case DailyDungeonDiff.difficulty10: return _script.Difficulty10Map;
            case DailyDungeonDiff.difficulty11: return _script.Difficulty11Map;
            case DailyDungeonDiff.difficulty12: return _script.Difficulty12Map;
            case DailyDungeonDiff.difficulty13: return _script.Difficulty13Map;
        }
        return 0;
    }

    static int GetMapCount(GDS_DailyDungeon _script)
    {
        int count = 0;
        // Counting starts at difficulty 1 and stops at the first difficulty with no map, or at the
        // integer value of difficulty13. For example, maps for 1 to 5 and none for 6 give 5, even
        // if 7 has a map.
        while (count < (int)DailyDungeonDiff.difficulty13 && 0 < GetMapID(_script, (DailyDungeonDiff)(count + 1)))
            ++count;
        return count;
    }
}
