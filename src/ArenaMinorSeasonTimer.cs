/*
 * Keeps the minor-arena season countdown bar and text current. A coroutine started on enable
 * redraws them once a second, and the handler's season-reset event triggers an extra redraw. Each
 * redraw lets the handler update its season first, then hands the remaining ticks and the cycle
 * length to ArenaSeasonTimer.SetSeasonTimer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ProtoDefine;
using ProtoDefine.GameProtocol;

//-------------------<< ArenaMinorSeasonTimer >>----------------------
public partial class ArenaMinorSeasonTimer : MonoBehaviour
{
    /// <summary>
    /// Seconds between redraws in OnProcess_Timer.
    /// </summary>
    private const float TIMER_UPDATE_DELAY_SEC = 1.0f;

    public FillBarUI timerBar;        /**< 남은 시간 바 */
    public Text limitTimeText;          /**< 남은 시간 텍스트 */

    //----------------------------------------------------
    private void OnEnable()
    {
        BattleHandle_ArenaMinor.eventResetSeason += UpdateSeasonTimer;

        StartCoroutine(OnProcess_Timer());
    }

    //----------------------------------------------------
    private void OnDisable()
    {
        BattleHandle_ArenaMinor.eventResetSeason -= UpdateSeasonTimer;
    }

    //----------------------------------------------------
    private IEnumerator OnProcess_Timer()
    {
        while (true)
        {
            UpdateSeasonTimer();

            yield return new WaitForSeconds(TIMER_UPDATE_DELAY_SEC);
        }
    }

    private void UpdateSeasonTimer()
    {
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);
        // This runs before the remaining time is read, so any season change the handler makes here
        // is already reflected in that value.
        handle.ResetSeason();
        ArenaSeasonTimer.SetSeasonTimer(timerBar, limitTimeText, handle.GetSeasonLimitTimeTick(), handle.seasonCycle);
    }
}
