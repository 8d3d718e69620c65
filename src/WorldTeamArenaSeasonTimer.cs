using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 시즌 종료(정산대기) 타이머. UI.
/// 1초에 한 번 예약을 통해 업데이트한다.
/// 예약은 진입시 최초.
/// </summary>
public partial class WorldTeamArenaSeasonTimer : MonoBehaviour {
	/// <summary>
	/// Delay between countdown refreshes, in seconds.
	/// </summary>
	private const float TIMER_UPDATE_DELAY_SEC = 1.0f;
	public FillBarUI timerBar;
	public Text limitTimeText;

	/// <summary>
	/// The coroutine starts on every enable. Unity stops it when the object is disabled, so only
	/// one loop runs at a time.
	/// </summary>
	private void OnEnable()
	{
		// 초기 1회 후 갱신.
		BattleHandle_WorldTeamArena.eventResetSeason += UpdateSeasonTimer;
		StartCoroutine(OnProcess_Timer());
	}

	private void OnDisable()
	{
		BattleHandle_WorldTeamArena.eventResetSeason -= UpdateSeasonTimer;
	}

	/// <summary>
	/// 초기 1회 후 갱신.
	/// </summary>
	/// <returns></returns>
	private IEnumerator OnProcess_Timer()
	{
		// The loop never ends on its own; it stops only when the behaviour is disabled or
		// destroyed.
		while (true)
		{
			UpdateSeasonTimer();
			yield return new WaitForSeconds(TIMER_UPDATE_DELAY_SEC);
		}
	}

    private void UpdateSeasonTimer()
    {
        BattleHandle_WorldTeamArena handle = (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);
        handle.ResetSeason();
        ArenaSeasonTimer.SetSeasonTimer(timerBar, limitTimeText, handle.GetSeasonLimitTimeTick(), handle.seasonCycle);
    }
}
