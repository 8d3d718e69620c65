/*
 * Shows the time left in the team arena season as a fill bar and a text. A coroutine started on
 * enable refreshes it once a second, and the handler's season-reset event also refreshes it. Each
 * refresh calls the handler's ResetSeason, then passes the remaining ticks and the season cycle to
 * ArenaSeasonTimer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class TeamArenaSeasonTimer : MonoBehaviour
{
    private const float TIMER_UPDATE_DELAY_SEC = 1f;
    //----------------------------------------------------------------
    public FillBarUI timerBar;
    public Text limitTimeText;
    //----------------------------------------------------------------
    private void OnEnable()
    {
        BattleHandle_TeamArena.eventResetSeason += UpdateSeasonTimer;
        // The loop never ends by itself; it only runs until Unity stops the coroutine.
        StartCoroutine(OnProcess_Timer());
    }
    private void OnDisable()
    {
        BattleHandle_TeamArena.eventResetSeason -= UpdateSeasonTimer;
    }
    //----------------------------------------------------------------
    private IEnumerator OnProcess_Timer()
    {
        while(true)
        {
            UpdateSeasonTimer();
            yield return new WaitForSeconds(TIMER_UPDATE_DELAY_SEC);
        }
    }

    private void UpdateSeasonTimer()
    {
        BattleHandle_TeamArena handle = (BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena);
        // ResetSeason runs before the remaining time is read, so the tick count reflects whatever
        // it changes.
        handle.ResetSeason();
        ArenaSeasonTimer.SetSeasonTimer(timerBar, limitTimeText, handle.GetSeasonLimitTimeTick(), handle.seasonCycle);
    }
}
