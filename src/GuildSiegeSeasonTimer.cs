/*
 * Counts down the guild siege season in one loop. The text counts toward the season end read at
 * Init, and the bar toward the apply end time read each tick. Init stops earlier coroutines first,
 * so calling it again never runs two loops.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeSeasonTimer : MonoBehaviour
{
    #region Serialize field: 
    [SerializeField]
    public Image timerBar;
    [SerializeField]
    public Text limitTimeText;
    #endregion

    // prev data
    private long _seasonEndTime;
    private int _maxHour;

    // method

    #region Method public: 
    /// <summary>
    /// Starts counting down to the end of the current season.
    /// </summary>
    public void Init()
    {
        _seasonEndTime = GuildWarMgr.Instance.seasonInfo.config_SeasonEnd;
        _maxHour = 1;

        StopAllCoroutines();
        StartCoroutine(OnProcess_Timer());
    }
    #endregion

    #region Method private: 
    private IEnumerator OnProcess_Timer()
    {
        TimeSpan ts;
        StringBuilder text = new StringBuilder();
        while (true)
        {
            if (null != timerBar)
            {
                // The remaining time is divided by 3600, so 9000 left gives 2.5.
                float ratio = (float)(GuildWarMgr.Instance.seasonInfo.applyEndTime - GameTime.Time) / (60 * 60);

                if (_maxHour > ratio)
                {
                    // The scale grows by one per tick until it exceeds the ratio, and the bar
                    // stays unchanged on those ticks. For 2.5 it climbs to 3, then fills 2.5/3,
                    // about 0.83, and drains from there as the ratio falls.
                    timerBar.fillAmount = ratio * (1f / _maxHour);
                }
                else
                {
                    _maxHour++;
                }
            }
            if (null != limitTimeText)
            {
                ts = Helper_Guild.ConvertToTimeSpan(_seasonEndTime - GameTime.Time);

                // One builder is cleared and reused each tick instead of a new one being made.
                text.Length = 0;

                text.AppendFormat("{0}:{1}:{2}"
                    , ts.Hours
                    , ts.Minutes
                    , ts.Seconds);
                limitTimeText.text = text.ToString();
            }
            
            yield return GameUtil.DefalutDelay;
        }
    }
    #endregion
}
