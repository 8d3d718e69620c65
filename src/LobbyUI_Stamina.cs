/*
 * Shows stamina against the maximum for the account's current team level, and shows a timer object
 * while stamina is below that maximum. The value is refreshed on enable, on every stamina change
 * event, and once per interval from Update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Stamina : MonoBehaviour
{
    public Text valueText;
    public Text timerText;

    /// <summary>
    /// The interval is shared by every instance: one second between re-reads.
    /// </summary>
    static float interval_stamina_refresh_check = 1f;
    /// <summary>
    /// Starting at zero makes the first Update refresh at once.
    /// </summary>
    float remain_stamina_check_delay = 0f;

    GameObject _timerObj;

    void OnEnable()
    {
        AccountMgr.eventChangedStamina += notifyChangedStamina;

        SetStamina(AccountMgr.Instance.stamina);
    }

    /// <summary>
    /// The count is checked again once per interval, so a level-up's new maximum shows too.
    /// </summary>
    void Update()
    {
        // Unscaled time keeps the refresh running even when the time scale is zero.
        remain_stamina_check_delay -= Time.unscaledDeltaTime;
        if (remain_stamina_check_delay <= 0f)
        {
            remain_stamina_check_delay = interval_stamina_refresh_check;
            SetStamina(AccountMgr.Instance.stamina);
        }
    }

    /// <summary>
    /// Shows "stamina/max" of the team level; the timer shows only while stamina is below the max.
    /// </summary>
    void SetStamina(int value)
    {
        int maxStamina = 0;
        // The loop scans the team experience rows for the account's level. With no matching row,
        // the maximum stays 0, so only the plain value shows and the timer is hidden.
        foreach (GDS_ClientDefine.GDS_TeamExp script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamExpMgr>().DataList.Values)
        {
            if (script.TeamLevel == AccountMgr.Instance.level)
            {
                maxStamina = script.MaxStamina;
                break;
            }
        }

        if (null != valueText)
        {
            // For example, a level row with MaxStamina 60 and a stamina of 45 gives "45/60".
            valueText.text = (0 < maxStamina) ? string.Format("{0}/{1}", value, maxStamina) : value.ToString();
        }

        SetActiveTimer(value < maxStamina);
    }

    void OnDisable()
    {
        AccountMgr.eventChangedStamina -= notifyChangedStamina;
    }

    public void SetActiveTimer(bool _active)
    {
        if (null == _timerObj)
        {
            if (null != timerText)
            {
                // The timer object is the parent of timerText, cached on first use.
                _timerObj = timerText.transform.parent.gameObject;
            }
        }

        UIMgr.SetActive(_timerObj, _active);
    }
    
    void SetStaminaTimer(Text _text_ui, int _sec)
    {
        if (null != _text_ui)
        {
            TimeSpan ts = new TimeSpan(0, 0, _sec);
            // Seconds become minutes and seconds through TimeSpan. For example, 125 gives "02:05".
            _text_ui.text = ts.Minutes.ToString("d2") + ":" + ts.Seconds.ToString("d2");
        }
    }

    void notifyChangedStamina(int value)
    {
        SetStamina(value);
    }
}
