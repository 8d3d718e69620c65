/*
 * Drives a push settings panel of six sliders, each tied to one PushOptionFlag bit. InitEvent
 * first loads stored values into the sliders and only then attaches their change listeners. Each
 * slider change sets its bit in a shared changed-flag mask and enables or greys out dependent
 * rows. SaveOption later writes only the options whose bits are set, clearing each bit, and passes
 * the all-push and notice settings to HiveSDKMgr.Call_PushSetting. The alarm-time slider also
 * opens or closes the linked OptionPushTimer panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class OptionUI_Push : MonoBehaviour
{
#region Defines
    /// <summary>
    /// Must equal the number of non-None PushOptionFlag bits; every index loop maps 0 to 5 through
    /// GetOptionIndexToFlag, and a larger value would only produce None entries.
    /// </summary>
    private const int OPTION_FLAG_MAX_COUNT = 6; // PushOptionFlag count

    /// <summary>
    /// SetAllAlramSlider picks OnColor when a row is enabled and OffColor when it is disabled.
    /// </summary>
    [Serializable] public struct OnOffColorPackage
    {
        public Color OffColor;
        public Color OnColor;
    }

    [Serializable] public struct SliderPacakge
    {
        public Slider AlramSlider; // [ on / off ]
        public Text ChangeTexts; // [ on / off ] Change Color Text
        public Text TitleText; // Title
        public GameObject[] OnOffGameObjects; // Objects to change onoff
    }
    /// <summary>
    /// One shared timer block; SetAllAlramSlider recolors it together with every row it touches.
    /// </summary>
    [Serializable] public struct TimerPackage
    {
        public Button btnInterativeable; // it to disable ( Can click )
        public Image BgImage; // Image at the back of Timer texts
        public Text[] TitleTexts; // Title
        public Text[] TimerTexts; // Time text
    }
    [Serializable] public struct PushOptionSliderObject
    {
        public SliderPacakge AllAlram;
        public SliderPacakge AlarmTime;
        public SliderPacakge AlarmExplore;
        public SliderPacakge AlramDungeon;
        public SliderPacakge AlramDefense;
        public SliderPacakge AlramNotice;
    }
#endregion

#region Insepctor Variables
    [Header("[ Ser Field - On / Off Color ]")]
    public OnOffColorPackage SliderOnOffColorPackage;
    public OnOffColorPackage TitleColorPackage;
    public OnOffColorPackage TimerClockOnOffColorPackage;
    public OnOffColorPackage TimerTitleOnOffColorPackage;
    public OnOffColorPackage TimerBackOnOffColorPackage;

    [Header("[ Ser Field - Time Objects ]")]
    public TimerPackage _TimerPackage;

    [Header("[ Ser Field - Push Options ]")]
    public PushOptionSliderObject optionSlider;

    [Header("[ Ser Field - OptionPushTimre ]")]
    public OptionPushTimer _OptionPushTimer;
#endregion

#region Instance Variables
    // Push Options Changed Flags
    [Flags]
    public enum PushOptionFlag
    {
        None            = 0,
        /// <summary>
        /// Bit i matches slider index i in GetOptionIndexToFlag, e.g. AlramDungeon is 1 &lt;&lt; 3
        /// = 8 at index 3.
        /// </summary>
        AllAlram        = 1 << 0,
        AlarmTime       = 1 << 1,
        AlarmExplore    = 1 << 2,
        AlramDungeon    = 1 << 3,
        AlramDefense    = 1 << 4,
        AlramNotice     = 1 << 5
    }
    /// <summary>
    /// Bits are set by OnValueChanged and cleared one at a time in SaveOption(PushOptionFlag); a
    /// bit stays set until a save reaches it.
    /// </summary>
    private PushOptionFlag _optionChangedFlag = PushOptionFlag.None; // option value changed flags
    /// <summary>
    /// Selects which rows SetAllAlramSlider touches: All covers indexes 1 to 5, while Notice skips
    /// AlarmExplore and AlramNotice.
    /// </summary>
    public enum AlarmActiveType
    {
        None,
        All,
        Notice
    }
#endregion

#region Instance Methods
    /// <summary>
    /// Mask helpers, e.g. a mask of 0b100101 reports AlarmExplore (4) as changed, and removing that
    /// bit leaves 0b100001.
    /// </summary>
    private void RemoveChangedFlag(PushOptionFlag _flag) { _optionChangedFlag &= ~_flag; }
    private bool IsChangedFlag(PushOptionFlag _flag) { return (0 != (_optionChangedFlag & _flag)); }
    private void AddChangedFlag(PushOptionFlag _flag) { _optionChangedFlag |= _flag; }

    // Init sliders event
    public void InitEvent()
    {
        // Loading runs before any listener is attached, so setting slider.value here does not mark
        // options as changed.
        for (int i = 0; i < OPTION_FLAG_MAX_COUNT; ++i) { LoadOption(GetOptionIndexToFlag(i)); }
        for (int i = 0; i < OPTION_FLAG_MAX_COUNT; ++i)
        {
            var option_flag = GetOptionIndexToFlag(i);
            var slider = GetOptionSlider(option_flag);
            // option_flag is declared inside the loop, so each lambda captures its own flag rather
            // than the last one.
            if (null != slider) { slider.onValueChanged.AddListener((float _value) => { OnValueChanged(option_flag, _value); }); }
        }
    }

    // Slider changed: mark it for saving and show the rows it turns on or off
    private void OnValueChanged(PushOptionFlag _type, float _value)
    {
        AddChangedFlag(_type);

        switch (_type)
        {
            case PushOptionFlag.AllAlram:
                // Inverted as in LoadOption: a slider above 0 means all push off.
                SetAllAlramSlider(AlarmActiveType.All, !(_value > 0.0f));
                break;
            case PushOptionFlag.AlarmTime:
                OpenAlarmTimer(_value > 0.0f);
                break;
            // Notice on enables the time, dungeon and defense rows; the explore and notice rows
            // are skipped by SetAllAlramSlider. The explore, dungeon and defense sliders only mark
            // themselves as changed.
            case PushOptionFlag.AlramNotice:
                SetAllAlramSlider(AlarmActiveType.Notice, _value > 0.0f);
                break;
        }
    }

    // Save every changed option
    public void SaveOption()
    {
        // Runs in index order, so AllAlram is saved before AlramNotice.
        for (int i = 0; i < OPTION_FLAG_MAX_COUNT; ++i) { SaveOption(GetOptionIndexToFlag(i)); }
    }

    private Slider GetOptionSlider(PushOptionFlag _type)
    {
        switch(_type)
        {
            case PushOptionFlag.AllAlram: return optionSlider.AllAlram.AlramSlider;
            case PushOptionFlag.AlarmTime: return optionSlider.AlarmTime.AlramSlider;
            case PushOptionFlag.AlarmExplore: return optionSlider.AlarmExplore.AlramSlider;
            case PushOptionFlag.AlramDungeon: return optionSlider.AlramDungeon.AlramSlider;
            case PushOptionFlag.AlramDefense: return optionSlider.AlramDefense.AlramSlider;
            case PushOptionFlag.AlramNotice: return optionSlider.AlramNotice.AlramSlider;
        }
        return null;
    }

    /// <summary>
    /// Returns a struct copy; for an unknown flag it returns the default value with all fields
    /// null, which SetAllAlramSlider treats as absent.
    /// </summary>
    private SliderPacakge GetOptionSliderPacakge(PushOptionFlag _type)
    {
        switch(_type)
        {
            case PushOptionFlag.AllAlram: return optionSlider.AllAlram;
            case PushOptionFlag.AlarmTime: return optionSlider.AlarmTime;
            case PushOptionFlag.AlarmExplore: return optionSlider.AlarmExplore;
            case PushOptionFlag.AlramDungeon: return optionSlider.AlramDungeon;
            case PushOptionFlag.AlramDefense: return optionSlider.AlramDefense;
            case PushOptionFlag.AlramNotice: return optionSlider.AlramNotice;
        }
        return default(SliderPacakge);
    }
    /// <summary>
    /// Index-to-flag map used by every loop; indexes outside 0 to 5 give None, for which both
    /// slider lookups return nothing.
    /// </summary>
    private PushOptionFlag GetOptionIndexToFlag(int _index)
    {
        switch(_index)
        {
            case 0: return PushOptionFlag.AllAlram;
            case 1: return PushOptionFlag.AlarmTime;
            case 2: return PushOptionFlag.AlarmExplore;
            case 3: return PushOptionFlag.AlramDungeon;
            case 4: return PushOptionFlag.AlramDefense;
            case 5: return PushOptionFlag.AlramNotice;
        }
        return PushOptionFlag.None;
    }

    // Set All alram slider
    private void SetAllAlramSlider(AlarmActiveType alarmActiveType, bool isSlider)
    {
        // Starts at index 1, so the AllAlram slider itself is never disabled by this method.
        for (int i = 1; i < OPTION_FLAG_MAX_COUNT; ++i)
        {
            var option_flag = GetOptionIndexToFlag(i);

            if (alarmActiveType == AlarmActiveType.Notice && (option_flag == PushOptionFlag.AlarmExplore || option_flag == PushOptionFlag.AlramNotice)) { continue; }

            var slider = GetOptionSliderPacakge(option_flag);
            // object.Equals on boxed structs compares them field by field, so a package whose
            // fields are all null is skipped.
            if (!object.Equals(slider, default(SliderPacakge)))
            {
                if (null != slider.AlramSlider) { slider.AlramSlider.interactable = isSlider; }
                if (null != slider.ChangeTexts) { slider.ChangeTexts.color = isSlider ? SliderOnOffColorPackage.OnColor : SliderOnOffColorPackage.OffColor; }
                if (null != slider.TitleText) { slider.TitleText.color = isSlider ? TitleColorPackage.OnColor : TitleColorPackage.OffColor; }

                // Timer package
                if (!object.Equals(_TimerPackage, default(TimerPackage)))
                {
                    if (null != _TimerPackage.btnInterativeable) { _TimerPackage.btnInterativeable.enabled = isSlider; }
                    if (null != _TimerPackage.BgImage) { _TimerPackage.BgImage.color = (isSlider ? TimerBackOnOffColorPackage.OnColor : TimerBackOnOffColorPackage.OffColor); }
                    if (null != _TimerPackage.TitleTexts)
                    {
                        for (int index = 0, count = _TimerPackage.TitleTexts.Length; index < count; ++index)
                        {
                            if (null != _TimerPackage.TitleTexts[index]) { _TimerPackage.TitleTexts[index].color = isSlider ? TimerTitleOnOffColorPackage.OnColor : TimerTitleOnOffColorPackage.OffColor; }
                        }
                    }
                    if (null != _TimerPackage.TimerTexts)
                    {
                        for (int index = 0, count = _TimerPackage.TimerTexts.Length; index < count; ++index)
                        {
                            if (null != _TimerPackage.TimerTexts[index]) { _TimerPackage.TimerTexts[index].color = isSlider ? TimerClockOnOffColorPackage.OnColor : TimerClockOnOffColorPackage.OffColor; }
                        }
                    }
                }

                // Objects
                for (int index = 0, count = slider.OnOffGameObjects.Length; index < count; ++index)
                {
                    if (null != slider.OnOffGameObjects[index]) { slider.OnOffGameObjects[index].SetActive(isSlider); }
                }
            }
        }
    }

    // Load option
    private void LoadOption(PushOptionFlag _type)
    {
        var slider = GetOptionSlider(_type);
        if (null == slider) { return; }

        switch (_type)
        {
            // AllAlram is stored inverted: a stored true (all push on) puts the slider at 0 and
            // enables rows 1 to 5, and a stored false puts it at 1 and disables them.
            case PushOptionFlag.AllAlram:
                slider.value = (DataStorage.Option_Push.LoadAllPushAlram() ? 0.0f : 1.0f);
                SetAllAlramSlider(AlarmActiveType.All, DataStorage.Option_Push.LoadAllPushAlram());
                if (DataStorage.Option_Push.isAllPushAlram)
                {
                    SetAllAlramSlider(AlarmActiveType.Notice, DataStorage.Option_Push.isNoticeAlram ? false : true);
                }                
                break;
            case PushOptionFlag.AlarmTime:
                // Also opens the timer panel when the stored timer option is on and closes it
                // otherwise.
                slider.value = (DataStorage.Option_Push.LoadPushOptionTimer() ? 1.0f : 0.0f);
                OpenAlarmTimer(DataStorage.Option_Push.LoadPushOptionTimer());
                break;
            case PushOptionFlag.AlarmExplore:
                slider.value = (DataStorage.Option_Push.LoadExploreFinshAlram() ? 1.0f : 0.0f);
                break;
            case PushOptionFlag.AlramDungeon:
                slider.value = (DataStorage.Option_Push.LoadActorOfFriendDungeonAlarm() ? 1.0f : 0.0f);
                break;
            case PushOptionFlag.AlramDefense:
                slider.value = (DataStorage.Option_Push.LoadPVPDefenseAlarm() ? 1.0f : 0.0f);
                break;
            // Notice is loaded last (index 5), so the row states it sets here override those set
            // while loading AllAlram.
            case PushOptionFlag.AlramNotice:
                slider.value = (DataStorage.Option_Push.LoadNoticeAlarm() ? 1.0f : 0.0f);
                SetAllAlramSlider(AlarmActiveType.Notice, DataStorage.Option_Push.LoadNoticeAlarm());
                // With notice on, the all-push state then sets every row from 1 to 5, overriding
                // the Notice call just above.
                if (DataStorage.Option_Push.isNoticeAlram)
                {
                    SetAllAlramSlider(AlarmActiveType.All, DataStorage.Option_Push.isAllPushAlram);
                }
                break;
        }
    }

    // Save option
    private void SaveOption(PushOptionFlag _type)
    {
        // Unchanged options are skipped; the bit is cleared before the slider lookup, so a missing
        // slider still drops the pending change.
        if (!IsChangedFlag(_type)) { return; }
        RemoveChangedFlag(_type);

        var slider = GetOptionSlider(_type);
        if (null == slider) { return; }
        
        switch(_type)
        {
            case PushOptionFlag.AllAlram:
                // Inverted as in LoadOption: a slider above 0 saves all push as off.
                DataStorage.Option_Push.SaveAllPushAlram(!(slider.value > 0.0f));
                // Reads both settings back from storage; if AllAlram and AlramNotice both changed,
                // this call sends the old notice value and the later AlramNotice case sends both
                // new values.
                HiveSDKMgr.Instance.Call_PushSetting(DataStorage.Option_Push.LoadAllPushAlram(), DataStorage.Option_Push.LoadNoticeAlarm());
                break;
            case PushOptionFlag.AlarmTime:
                bool isTimer = slider.value > 0.0f;
                DataStorage.Option_Push.SavePushOptionTimer(isTimer);
                // Only turning the timer on calls SetTimerPushLoad; turning it off only stores
                // false.
                if (isTimer) { DataStorage.Option_Push.SetTimerPushLoad(); }

                break;
            case PushOptionFlag.AlarmExplore:
                DataStorage.Option_Push.SaveExploreFinshAlram((slider.value > 0.0f));
                break;
            case PushOptionFlag.AlramDungeon:
                DataStorage.Option_Push.SaveActorOfFriendDungeonAlarm((slider.value > 0.0f));
                break;
            case PushOptionFlag.AlramDefense:
                DataStorage.Option_Push.SavePVPDefenseAlarm((slider.value > 0.0f));
                break;
            case PushOptionFlag.AlramNotice:
                DataStorage.Option_Push.SaveNoticeAlarm((slider.value > 0.0f));
                HiveSDKMgr.Instance.Call_PushSetting(DataStorage.Option_Push.LoadAllPushAlram(), DataStorage.Option_Push.LoadNoticeAlarm());
                break;
        }
    }

    /// <summary>
    /// Shows the timer panel when true, which reloads the stored start and end times, and hides it
    /// otherwise; does nothing when no OptionPushTimer is linked.
    /// </summary>
    private void OpenAlarmTimer(bool IsAlarmTime)
    {
        if (null != _OptionPushTimer)
        {
            if(IsAlarmTime)
            {               
                _OptionPushTimer.OpenTimer();
            }
            else
            {
                _OptionPushTimer.CloseTimer();
            }
        }
    }
#endregion
}
