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
}
