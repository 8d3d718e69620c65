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
    //   Random shop refresh time corutine
    // 
    //--------------------------------------
    IEnumerator OnProcess_RefreshTime()
    {
        // Whole seconds since year 1 (ticks / 10,000,000); both times use this scale so they can
        // be compared directly.
        long sysTime = System.DateTime.UtcNow.Ticks / 10000000;
        long targetTime = GameInfo.localUser.randomShopResetTime.Ticks / 10000000;

        while (true)
        {
            // Counts one second per pass in place of rereading the clock, matching the one-second
            // realtime wait at the end of the loop.
            sysTime++;

            GDS_UserDefine.Shop_Count info = GameInfo.localUser.GetCntInfo(Shop_CountDivType.RandomShop);

            // Reset happens only once the counted time reaches the stored reset time and a
            // random-shop count entry exists; with no entry the loop just keeps ticking.
            if (sysTime >= targetTime
                && info != null)
            {
                info.frst_val = 0;

                GameInfo.localUser.RemoveCount(Shop_CountDivType.RandomShop, info.frst_val);

                System.TimeSpan span = PacketMaker.GetNowServerTime();

                // Between 09:00 and 23:59 local time the next reset is 09:00 the following day;
                // other hours take the else branch instead.
                if (System.DateTime.Now.Hour >= 9
                    && System.DateTime.Now.Hour <= 23)
                {
                    System.TimeSpan nextDayTime
                        = System.TimeSpan.FromTicks(span.Ticks + System.TimeSpan.TicksPerDay);

                    // Drops the hour, minute and second parts, leaving midnight of the next day.
                    // Example: server time of day 14:30:05 plus one day, less 14:30:05, then plus
                    // 9h, gives next day 09:00:00.
                    span = nextDayTime.Subtract
                        (new System.TimeSpan(nextDayTime.Hours, nextDayTime.Minutes, nextDayTime.Seconds));

                    span = span.Add(new System.TimeSpan(9, 0, 0));

                    GameInfo.localUser.randomShopResetTime = System.DateTime.FromFileTimeUtc(GameInfo.localUser.LocalToUtcTime(span.Ticks));
                    
                    Param param = new Param();
                    param.Add(GDE_CountInfo.count_type, Shop_CountDivType.RandomShop);
                    // The end time goes to the server as total seconds in decimal text.
                    param.Add(GDE_UserData.end_time, span.TotalSeconds.ToString());

                    PacketMaker.instance.BeginPacket(MessageProtocol.ChangeCount).SetParam(param).SendPacket();
                }
                else
                {
                    // Outside those hours the reset time is simply the server time plus one day.
                    GameInfo.localUser.randomShopResetTime = System.DateTime.FromFileTimeUtc(GameInfo.localUser.LocalToUtcTime(span.Ticks + lib.IntDef._1DAY_TICKS));
                    
                    // Advances span the same amount so the value sent to the server matches the
                    // stored reset time.
                    span = span.Add(System.TimeSpan.FromTicks(lib.IntDef._1DAY_TICKS));

                    Param param = new Param();
                    param.Add(GDE_CountInfo.count_type, Shop_CountDivType.RandomShop);
                    param.Add(GDE_UserData.end_time, span.TotalSeconds.ToString());

                    PacketMaker.instance.BeginPacket(MessageProtocol.ChangeCount).SetParam(param).SendPacket();
                }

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
