using System;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Stamina : MonoBehaviour
{
    public Text valueText;
    public Text timerText;

    static float interval_stamina_refresh_check = 1f;
    float remain_stamina_check_delay = 0f;

    GameObject _timerObj;

    void OnDisable()
    {
        AccountMgr.eventChangedStamina -= notifyChangedStamina;
    }

    public void SetActiveTimer(bool _active)
    {
        // The timer object is found lazily as the parent of the timer text.
        if (null == _timerObj)
        {
            if (null != timerText)
            {
                _timerObj = timerText.transform.parent.gameObject;
            }
        }

        UIMgr.SetActive(_timerObj, _active);
    }
    
    void SetStaminaTimer(Text _text_ui, int _sec)
    {
        if (null != _text_ui)
        {
            // Only minutes and seconds are shown, so 3700 seconds reads as "01:40" with the hour
            // dropped.
            TimeSpan ts = new TimeSpan(0, 0, _sec);
            _text_ui.text = ts.Minutes.ToString("d2") + ":" + ts.Seconds.ToString("d2");
        }
    }

    void notifyChangedStamina(int value)
    {
        SetStamina(value);
    }
}
