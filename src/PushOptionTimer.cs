/*
 * Edits the start and end times of push alarms through hour and minute text fields. Enabling it
 * loads both times from DataStorage.Option_Push into the fields and hooks four end-edit checks,
 * which clamp each entry or restore the last loaded value. Disabling it parses the fields, saves
 * both times, and then calls OpenTimer on the OptionPushTimer passed to Open, if there was one.
 * Open stores that caller before activating, so it is set by the time OnDisable needs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushOptionTimer : MonoBehaviour
{
    [System.Serializable]
    public struct TimerInputField
    {
        public InputField _HourInputField;
        public InputField _MinInputField;
    }

    public TimerInputField StartTimer;
    public TimerInputField EndTimer;

    System.TimeSpan _startTimeSpan;
    System.TimeSpan _endTimeSpan;
    
    OptionPushTimer _optionPushTimer;
    private void OnEnable()
    {
        // Both times are rebuilt from the stored values' ticks and kept as the fallback for
        // invalid entries.
        _startTimeSpan = new System.TimeSpan(DataStorage.Option_Push.LoadStartTimeSpan().Ticks);
        _endTimeSpan = new System.TimeSpan(DataStorage.Option_Push.LoadEndTimeSpan().Ticks);

        StartTimer._HourInputField.text = _startTimeSpan.Hours.ToString();
        StartTimer._MinInputField.text = _startTimeSpan.Minutes.ToString();
        EndTimer._HourInputField.text = _endTimeSpan.Hours.ToString();
        EndTimer._MinInputField.text = _endTimeSpan.Minutes.ToString();

        StartTimer._HourInputField.onEndEdit.AddListener(OnInputStartHourlimted);
        StartTimer._MinInputField.onEndEdit.AddListener(OnInputStartMinlimted);
        EndTimer._HourInputField.onEndEdit.AddListener(OnInputEndHourlimted);
        EndTimer._MinInputField.onEndEdit.AddListener(OnInputEndMinlimted);
    }

    private void OnDisable()
    {
        SavePushTimer();
        if( null == _optionPushTimer )
        {
            return;
        }
        _optionPushTimer.OpenTimer();
    }

    /// <summary>
    /// The fields are parsed with int.Parse, so each must hold a whole number by now. TimeSpan
    /// carries overflow, so hour 23 with minute 60 is saved as one day.
    /// </summary>
    void SavePushTimer()
    {
        // 시작, 종료 시간 저장

        _startTimeSpan = new System.TimeSpan(int.Parse(StartTimer._HourInputField.text), int.Parse(StartTimer._MinInputField.text), 0);
        _endTimeSpan = new System.TimeSpan(int.Parse(EndTimer._HourInputField.text), int.Parse(EndTimer._MinInputField.text), 0);

        DataStorage.Option_Push.SaveStartTimeAlarm(_startTimeSpan);
        DataStorage.Option_Push.SaveEndTimeAlarm(_endTimeSpan);
    }

    public void OnInputStartHourlimted(string value)
    {
        try
        {
            // A non-numeric entry throws. The exception is logged only in debug builds, and the
            // field is reset to the last loaded hour.
            long inputValue = System.Convert.ToInt64(value);
            int IntTime = (int)inputValue;

            // Only values of 24 and above are changed, so 30 becomes 24.
            if (24 <= IntTime)
                IntTime = 24;

            StartTimer._HourInputField.text = IntTime.ToString();
        }
        catch (System.Exception ex)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogFormat("Exception : {0}", ex.ToString());
            }
            StartTimer._HourInputField.text = _startTimeSpan.Hours.ToString();
        }
    }

    public void OnInputStartMinlimted(string value)
    {
        int IntTime;
        // Text that is not a whole number falls back to the loaded minute. Values of 60 and above
        // become 60, and the d2 format shows "5" as "05".
        if (!int.TryParse(value, out IntTime))
            IntTime = _startTimeSpan.Minutes;

        if (60 <= IntTime)
            IntTime = 60;

        StartTimer._MinInputField.text =IntTime.ToString("d2");
    }

    public void OnInputEndHourlimted(string value)
    {
        int IntTime;
        // Invalid text restores the loaded end hour, and anything from 24 up becomes 24.
        if (!int.TryParse(value, out IntTime))
            IntTime = _endTimeSpan.Hours;

        if (24 <= IntTime)
            IntTime = 24;

        EndTimer._HourInputField.text = IntTime.ToString();
    }

    public void OnInputEndMinlimted(string value)
    {
        int IntTime;
        // Invalid text restores the loaded end minute; the result is capped at 60 and padded to
        // two digits.
        if (!int.TryParse(value, out IntTime))
            IntTime = _endTimeSpan.Minutes;

        if (60 <= IntTime)
            IntTime = 60;

        EndTimer._MinInputField.text = IntTime.ToString("d2");
    }

    public void Close()
    {
        // Reads the four fields into the spans. Deactivating afterwards triggers OnDisable, which
        // parses the fields again to save them and then reopens the caller's timer.
        int hour = int.Parse(StartTimer._HourInputField.text);
        int min = int.Parse(StartTimer._MinInputField.text);
        int endHour = int.Parse(EndTimer._HourInputField.text);
        int endMin = int.Parse(EndTimer._MinInputField.text);

        _startTimeSpan = new System.TimeSpan(0, hour, min, 0);
        _endTimeSpan = new System.TimeSpan(0, endHour, endMin, 0);

        gameObject.SetActive(false);
    }

    public void Open(OptionPushTimer optionPush)
    {
        _optionPushTimer = optionPush;
        gameObject.SetActive(true);
    }
}
