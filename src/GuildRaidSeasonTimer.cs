/*
 * Shows the time left in the raid season. A loop started on enable refreshes it once a second, and
 * a raid-info update from the raid manager refreshes it at once; that subscription is removed on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ProtoDefine.GameProtocol;

public partial class GuildRaidSeasonTimer : MonoBehaviour
{
    private const float TIMER_UPDATE_DELAY_SEC = 1f;

    public FillBarUI timerBar;
    public Text limitTimeText;

    private void OnEnable()
    {
        GuildRaidMgr.eventUpdateGuildRaidInfo += UpdateSeasonTimer;
        StartCoroutine(OnProcess_Timer());
    }

    private void OnDisable()
    {
        GuildRaidMgr.eventUpdateGuildRaidInfo -= UpdateSeasonTimer;
    }

    /// <summary>
    /// Time left in the raid season, as text and as the share of the season still to go.
    /// </summary>
    private void UpdateSeasonTimer()
    {
        GuildRaidMgr raid = GuildRaidMgr.Instance;
        long remain = raid.seasonEndTime - GameTime.Time;
        // After the season ends, the bar and text stay at zero instead of going negative.
        if (remain < 0)
        {
            remain = 0;
        }

        if (null != timerBar)
        {
            timerBar.Init((int)remain, (int)(raid.seasonEndTime - raid.seasonStartTime));
        }

        if (null != limitTimeText)
        {
            System.TimeSpan ts = Helper_Guild.ConvertToTimeSpan(remain);
            // A span of 1 day, 2 h, 3 min and 4 s reads "1d 02:03:04".
            limitTimeText.text = string.Format("{0}d {1:00}:{2:00}:{3:00}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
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
