/*
 * Keeps the daily dungeon's weekday buttons in step with the daily battle handler. A day button
 * writes its day into the handler. The handler's day-change event is heard only while this object
 * is enabled, and it redraws every button in dungeonDayUIList.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class DailyDungeonGroup : MonoBehaviour
{
    public List<DailyDungeonUI> dungeonDayUIList;

    private void OnEnable()
    {
        BattleHandle_Daily.eventChangedDay += this.OnChangedDay;
    }

    private void OnDisable()
    {
        BattleHandle_Daily.eventChangedDay -= this.OnChangedDay;
    }

    /// <summary>
    /// 선택한 요일은 선택 표시, 오늘은 효과를 보인다.
    /// </summary>
    private void OnChangedDay(System.DayOfWeek _day)
    {
        System.DayOfWeek today = BattleHandle_Daily.today;
        for (int i = 0, count = dungeonDayUIList.Count; i < count; ++i)
        {
            DailyDungeonUI ui = dungeonDayUIList[i];
            if (null == ui)
                continue;

            // The select image and select text follow the chosen day, while the effect follows
            // today. One button can show both, or they can land on two different buttons.
            bool isSelect = ui.dayType == _day;
            ui.SetActiveSelectImage(isSelect);
            ui.SetActiveToggleText(isSelect);
            ui.SetActiveEffect(ui.dayType == today);
        }
    }

    /// <summary>
    /// 요일 버튼: 그 요일의 일일 던전을 고른다.
    /// </summary>
    public void OnClickDay(DailyDungeonUI _ui)
    {
        // A null button does nothing. Otherwise the handler returned for the Daily map type is
        // cast to BattleHandle_Daily, and the cast fails if it is any other type.
        if (null != _ui)
            ((BattleHandle_Daily)BattleHandle.GetBattleHandler(GDE_MapType.Daily)).curSelectDayOfWeek = _ui.dayType;
    }
}
