using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using ProtoDefine;
using ProtoDefine.GameProtocol;
// ArenaMinorSeasonTimer와 동일
//-------------------<< ArenaSeasonTimer >>----------------------
public partial class ArenaSeasonTimer : MonoBehaviour
{
    private const float TIMER_UPDATE_DELAY_SEC = 1.0f;

    public FillBarUI timerBar;        /**< 남은 시간 바 */
    public Text limitTimeText;          /**< 남은 시간 텍스트 */

    //----------------------------------------------------
    private void OnEnable()
    {
        // A season reset refreshes the timer immediately, without waiting for the one-second tick.
        BattleHandle_Arena.eventResetSeason += UpdateSeasonTimer;

        // Disabling stops this coroutine, and re-enabling starts a new one.
        StartCoroutine(OnProcess_Timer());
    }

    //----------------------------------------------------
    private void OnDisable()
    {
        BattleHandle_Arena.eventResetSeason -= UpdateSeasonTimer;
    }

    //----------------------------------------------------
    private IEnumerator OnProcess_Timer()
    {
        while (true)
        {
            // Refreshes before waiting, so no stale time is shown on enable.
            UpdateSeasonTimer();

            yield return new WaitForSeconds(TIMER_UPDATE_DELAY_SEC);
        }
    }

    //----------------------------------------------------
    /// <summary>
    /// 시즌 끝까지 남은 시간. 시즌이 끝나고 대기 시간도 지났으면 handle이 시즌을 넘긴다.
    /// </summary>
    private void UpdateSeasonTimer()
    {
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);
        handle.ResetSeason();
        SetSeasonTimer(timerBar, limitTimeText, handle.GetSeasonLimitTimeTick(), handle.seasonCycle);
    }

    /// <summary>
    /// 남은 시간 (일 시:분:초)과 시즌 주기(일) 중 남은 만큼의 막대. 네 아레나가 같이 쓴다.
    /// </summary>
    public static void SetSeasonTimer(FillBarUI _bar, Text _text, long _limit_tick, int _cycle_day)
    {
        System.TimeSpan remain = new System.TimeSpan(_limit_tick);
        if (null != _text)
            _text.text = string.Format("{0}d {1:D2}:{2:D2}:{3:D2}", remain.Days, remain.Hours, remain.Minutes, remain.Seconds);

        if (null != _bar)
            _bar.Init((int)remain.TotalMinutes, (int)System.TimeSpan.FromDays(_cycle_day).TotalMinutes);
    }
}
