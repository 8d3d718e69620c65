using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ProtoDefine.GameProtocol;

public partial class GuildRaidSeasonTimer : MonoBehaviour
{
    /// <summary>
    /// The countdown text is refreshed once per second.
    /// </summary>
    private const float TIMER_UPDATE_DELAY_SEC = 1f;

    public FillBarUI timerBar;
    public Text limitTimeText;

    private void OnEnable()
    {
        // Refreshes immediately when raid info changes, in addition to the per-second tick.
        GuildRaidMgr.eventUpdateGuildRaidInfo += UpdateSeasonTimer;
        // Unity stops this coroutine when the object is disabled, so each enable starts exactly
        // one loop.
        StartCoroutine(OnProcess_Timer());
    }

    private void OnDisable()
    {
        GuildRaidMgr.eventUpdateGuildRaidInfo -= UpdateSeasonTimer;
    }

    private IEnumerator OnProcess_Timer()
    {
        while (true)
        {
            UpdateSeasonTimer();
            yield return new WaitForSeconds(TIMER_UPDATE_DELAY_SEC);
        }
    }
}
