/*
 * Holds the daily dungeon's selected weekday, its difficulty and the clear count, raising static
 * events when these change, and keeps the last used difficulty in DataStorage across sessions.
 * Enemy lookup and event groups come from the current map mob script through Helper_BattleStage.
 * Starting requires free inventory, stamina and a valid team, checked in that order, and
 * continuing costs gems set by ScenarioContinue.
 */
using System;
using System.Collections.Generic;

public sealed class BattleHandle_Daily : BattleHandle
{
    // 일일 던전 클리어 수
    public int dailyClearCount;
    public int curClearCount;
    public bool isCash;

    private DailyDungeonDiff _dailyDungeonDiff;
    private DayOfWeek _curSelectDayOfWeek;

    public static event System.Action<DayOfWeek> eventChangedDay;
    public static event System.Action<DailyDungeonDiff> eventChangedDifficulty;

    public DailyDungeonDiff dailyDungeonDiff
    {
        get { return _dailyDungeonDiff; }
        set
        {
            // The difficulty event is raised only on a real change.
            if (_dailyDungeonDiff != value)
            {
                _dailyDungeonDiff = value;
                if (eventChangedDifficulty != null)
                    eventChangedDifficulty(value);
            }
        }
    }

    public DayOfWeek curSelectDayOfWeek
    {
        get { return _curSelectDayOfWeek; }
        set
        {
            // eventChangedDay is raised on every assignment, even when the day stays the same,
            // unlike dailyDungeonDiff.
            if(_curSelectDayOfWeek != value)
            {
                _curSelectDayOfWeek = value;
            }

            if (eventChangedDay != null)
                eventChangedDay(value);
        }
    }

    /// <summary>
    /// 오늘 요일 (게임 시간).
    /// </summary>
    public static DayOfWeek today
    {
        // GameTime.Time is read as Unix seconds; FromUnixTimeSeconds gives a zero offset, so this
        // is the UTC weekday.
        get { return DateTimeOffset.FromUnixTimeSeconds(GameTime.Time).DayOfWeek; }
    }

    public DailyDungeonDiff lastDungeonDiff
    {
        get; set;
    }

    //--------------------------------------------------------------------------------------------------------------

    public BattleHandle_Daily()
        : base(GDE_MapType.Daily)
    {

    }

    public void InitLastDungeonDiff()
    {
        int value = 0;
        DataStorage.Battle.LoadLastDailyDiff(out value);

        // A stored value of 0 or below, as when nothing was saved, falls back to difficulty1.
        lastDungeonDiff = (DailyDungeonDiff)(value > 0 ? value : (int)DailyDungeonDiff.difficulty1);
    }

    public void SetLastDungeonDiff(DailyDungeonDiff _last_diff)
    {
        lastDungeonDiff = _last_diff;
        // Saved so that InitLastDungeonDiff can restore it in a later session.
        DataStorage.Battle.SaveLastDailyDiff((int)_last_diff);
    }

    //------------------------------------------------------------------------------------------------

    public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
    {
        return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, _field_index, out _result);
    }

    public override int GetBattleEventGroupID(int _field_index)
    {
        return Helper_BattleStage.GetBattleEventID(curMapMobScript, _field_index);
    }

    public override int GetBossActorID()
    {
        // Without a mob script there is no boss, and 0 is returned.
        if (curMapMobScript != null)
            return curMapMobScript.BossActor;

        return 0;
    }

    public override void SetMapClearCount(int _clear_count)
    {
        dailyClearCount = _clear_count;
    }

    protected override bool IsAble_StartBattleCondition()
    {
        if (!IsAble_NoOverflowInventory())
            return false;

        if (!IsAble_CostStamina())
            return false;

        if (!IsAble_TeamMemberCount())
            return false;

        return true;
    }

    public override void GetContinuePrice(out GDE_PriceType _price_type, out int _value)
    {
        _price_type = GDE_PriceType.Gem;
        _value = GameDB.ShopConst.ScenarioContinue;
    }
}
