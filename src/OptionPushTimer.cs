/*
 * Shows the stored push start and end times as two-digit hour and minute text, and hands itself to
 * a PushOptionTimer when clicked. OpenTimer activates the panel before loading both times from
 * storage.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionPushTimer : MonoBehaviour
{
    #region Define
    [Serializable] public struct TimerOption
    {
        public int Time;
        public int Minutes;
        public Text TimeText;

        /// <summary>
        /// Only Hours and Minutes are kept, so days are dropped: 9 h 5 min shows as "09 : 05", and
        /// 1 day 2 h as "02 : 00".
        /// </summary>
        public void SetTimer(TimeSpan _timeSpan)
        {
            this.Time = _timeSpan.Hours;
            this.Minutes = _timeSpan.Minutes;

            if(null != TimeText)
            {
                string format = string.Format("{0} : {1}", Time.ToString("d2"), Minutes.ToString("d2"));
                TimeText.text = format;
            }
        }
    }
    #endregion

    public TimerOption _StartTimerOption;
    public TimerOption _EndTimerOption;

    public PushOptionTimer _OptionTimer;

    public void OpenTimer()
    {
        if(false == base.gameObject.activeSelf)
            base.gameObject.SetActive(true);

        _StartTimerOption.SetTimer(DataStorage.Option_Push.LoadStartTimeSpan());
        _EndTimerOption.SetTimer(DataStorage.Option_Push.LoadEndTimeSpan());
    }

    public void CloseTimer()
    {
        base.gameObject.SetActive(false);
    }

    public void OnClick_OpenOptionTimer()
    {
        _OptionTimer.Open(this);
    }
}
