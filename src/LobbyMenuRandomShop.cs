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

    /// <summary>
    /// The reset time the new slots were last asked for, so one reset asks only once.
    /// </summary>
    private System.DateTime _requestedResetTime = System.DateTime.MaxValue;

    private void OnEnable()
    {
        UIMgr.eventCloseWindow += OnCloseWindow;

        _refreshTime = OnProcess_RefreshTime();
        StartCoroutine(_refreshTime);
    }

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
    //   Random shop refresh time corutine
    // 
    //--------------------------------------
    IEnumerator OnProcess_RefreshTime()
    {
        while (true)
        {
            // Once the reset time is reached the new slots are asked for once; the answer brings
            // the next reset time. Both indicators come on for the fresh slots.
            System.DateTime resetTime = ShopMgr.Instance.randomShopResetTime;
            if (System.DateTime.Now >= resetTime && _requestedResetTime != resetTime)
            {
                _requestedResetTime = resetTime;
                ShopMgr.Instance.TryRandomShopList();

                SetActive(true);
                UIMgr.ApplyOption(UIMgr.option);
            }
            
            // Realtime wait, so the refresh keeps counting while game time is scaled or paused.
            yield return new WaitForSecondsRealtime(1.0f);
        }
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
