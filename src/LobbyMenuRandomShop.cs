using UnityEngine;
using System.Collections;

//--------------------------------------
//   Random shop blink class
//--------------------------------------
public class LobbyMenuRandomShop : MonoBehaviour
{
    public GameObject newImage;            // new image
    public GameObject refreshImage;        // random shop refresh image

    /// <summary>
    /// Holds the running refresh coroutine so OnDisable can stop exactly that instance; null means
    /// none is running.
    /// </summary>
    private IEnumerator _refreshTime = null;

    //--------------------------------------
    //   Reset
    // 
    //--------------------------------------
    private void OnDisable()
    { 
        // Stops the refresh loop before the object goes inactive, then hides both indicators and
        // drops the window-close handler.
        if (_refreshTime != null)
        {
            StopCoroutine(_refreshTime);
            _refreshTime = null;
        }

        SetActive(false);

        // Unsubscribing with a new delegate built from the same method still removes the earlier
        // subscription, since delegate equality compares target and method.
        UIMgr.eventCloseWindow -= new System.Action<WindowType>(OnCloseWindow);
    }

    //--------------------------------------
    //   Start: follow the random shop window and its refresh time
    // 
    //--------------------------------------
    private void OnEnable()
    {
        UIMgr.eventCloseWindow += OnCloseWindow;

        _refreshTime = OnProcess_RefreshTime();
        StartCoroutine(_refreshTime);
    }

    //--------------------------------------
    //   Random shop refresh time corutine
    // 
    //--------------------------------------
    IEnumerator OnProcess_RefreshTime()
    {
        System.DateTime resetTime = GetNextResetTime(System.DateTime.Now);

        while (true)
        {
            // At the reset time the shop has new goods: the marks show and the next reset is set.
            if (System.DateTime.Now >= resetTime)
            {
                SetActive(true);
                resetTime = GetNextResetTime(System.DateTime.Now);

                UIMgr.ApplyOption(UIMgr.option);
            }
            
            // Realtime wait, so the refresh keeps counting while game time is scaled or paused.
            yield return new WaitForSecondsRealtime(1.0f);
        }
    }

    /// <summary>
    /// Between 09:00 and 23:59 the next reset is 09:00 the following day; in the other hours it is
    /// one day from now.
    /// </summary>
    static System.DateTime GetNextResetTime(System.DateTime _now)
    {
        if (_now.Hour >= 9 && _now.Hour <= 23)
        {
            return _now.Date.AddDays(1).AddHours(9);
        }

        return _now.AddDays(1);
    }

    //---------------------------------------------------------
    // Callback for random shop window close
    // 
    //---------------------------------------------------------
    private void OnCloseWindow(WindowType _type)
    {
        // Only closing the random shop window clears the "new" mark; other windows leave it as it
        // is.
        if (_type == WindowType.randomShop)
            UIMgr.SetActive(newImage, false);
    }

    //--------------------------------------
    //   On/off setting
    // 
    //--------------------------------------
    private void SetActive(bool _active)
    {
        UIMgr.SetActive(newImage, _active);
        UIMgr.SetActive(refreshImage, _active);
    }
}
