using UnityEngine;
using System.Collections.Generic;

public partial class DailyDungeonGroup : MonoBehaviour
{
    public List<DailyDungeonUI> dungeonDayUIList;

    /// <summary>
    /// Subscribed only while enabled so hidden day buttons never react to day changes.
    /// </summary>
    private void OnEnable()
    {
        BattleHandle_Daily.eventChangedDay += this.OnChangedDay;
    }

    private void OnDisable()
    {
        BattleHandle_Daily.eventChangedDay -= this.OnChangedDay;
    }

}
