/*
 * Shows minor arena tickets as "count/max" and, while a ticket is still on its way, an mm:ss
 * countdown to it. AccountMgr events push new counts and new refresh seconds. Each refresh value
 * is stamped with real time since startup, so the time left can be recomputed at any moment. A
 * single coroutine then ticks the display down once per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_SingleArenaMinorTicket : MonoBehaviour
{
    public Text ticketCountText;
    public Text timerText;

    /// <summary>
    /// This is the timerText object itself, cached on enable and shown or hidden by SetActiveTimer.
    /// </summary>
    private GameObject _timerObj;

    /// <summary>
    /// The running countdown; while it is non-null, no second countdown is started.
    /// </summary>
    private IEnumerator _refreshTicketProcess;

    void OnDisable()
    {
        AccountMgr.eventChangedArenaMTicket -= notifyChangedSingleArenaTicket;
        AccountMgr.eventChangedArenaMTicketLastRefreshTime -= notifyChangedArenaTicketLastRefreshTime;

        // Deactivating the GameObject stops its coroutines, so the reference is cleared to let the
        // next enable start a fresh countdown.
        _refreshTicketProcess = null;
    }

    void notifyChangedSingleArenaTicket(int _ticket_count)
    {
        SetTicket(_ticket_count);
    }

    void notifyChangedArenaTicketLastRefreshTime(int _refresh_second)
    {
        SetRefreshRemainTime(_refresh_second);
    }

    void SetTicket(int value)
    {
        if (null != ticketCountText)
        {
            // The text shows the count against GameDB's maximum. For example, 2 tickets shows "2/"
            // followed by that maximum.
            ticketCountText.text = string.Format("{0}/{1}", value.ToString(), GameDB.ArenaMinorTicketMax.ToString());
        }

        // A count change can cross the maximum, so timer visibility is re-evaluated here.
        SetActiveTimer();
    }

    void setTimer(int _sec)
    {
        // Nothing is written while the timer object is hidden.
        if (null != _timerObj && true == _timerObj.activeSelf)
        {
            if (null != timerText)
            {
                // For example, 125 seconds gives 2 and 5, shown as "02:05".
                int minute = _sec / 60;
                int second = _sec % 60;

                timerText.text = string.Format("{0}:{1}", minute.ToString("d2"), second.ToString("d2"));
            }
        }
    }

    IEnumerator OnRefreshTicketProcess()
    {
        float checkCurrTime = 0f;
        // The remaining time is taken once at start, and after that the coroutine counts its own
        // copy down.
        int sec = GetRefreshRemainTime();

        setTimer(sec);

        while (true)
        {
            yield return null;

            // Scaled frame time accumulates until it reaches one second.
            checkCurrTime += Time.deltaTime;

            if (1f <= checkCurrTime)
            {
                if (0 < sec)
                {
                    --sec;
                    setTimer(sec);
                }
                else
                {
                    // The coroutine ends once a tick finds zero seconds left.
                    yield break;
                }
                // The accumulator resets to zero, so any fraction past one second is dropped.
                checkCurrTime = 0f;
            }
        }
    }

    private int _refreshRemainTime;
    private float _refreshSetTime;

    void OnEnable()
    {
        if (null == _timerObj && null != timerText)
            _timerObj = timerText.gameObject;

        // The refresh time is set before the count, and both are set after _timerObj is cached, so
        // SetActiveTimer acts on the real object.
        SetRefreshRemainTime(AccountMgr.Instance.arenaMTicketRefreshTime);
        SetTicket(AccountMgr.Instance.arenaMTicket);

        AccountMgr.eventChangedArenaMTicket += notifyChangedSingleArenaTicket;
        AccountMgr.eventChangedArenaMTicketLastRefreshTime += notifyChangedArenaTicketLastRefreshTime;
    }

    /// <summary>
    /// The seconds left until the next ticket, counted from now.
    /// </summary>
    void SetRefreshRemainTime(int _refresh_second)
    {
        _refreshRemainTime = _refresh_second;
        // The moment the value arrived is recorded, so elapsed real time can be subtracted later.
        _refreshSetTime = Time.realtimeSinceStartup;
        SetActiveTimer();
    }

    int GetRefreshRemainTime()
    {
        // Whole elapsed seconds are subtracted, with a floor of 0. For example, 300 seconds set at
        // 100.0 and read at 162.7 gives 238.
        return Mathf.Max(0, _refreshRemainTime - (int)(Time.realtimeSinceStartup - _refreshSetTime));
    }

    /// <summary>
    /// The timer shows while tickets are below the maximum and one is still coming.
    /// </summary>
    void SetActiveTimer()
    {
        bool isActive = AccountMgr.Instance.arenaMTicket < GameDB.ArenaMinorTicketMax && 0 < GetRefreshRemainTime();
        UIMgr.SetActive(_timerObj, isActive);

        // The countdown starts only when none is stored and the object is active in the hierarchy,
        // where StartCoroutine can run it.
        if (isActive && null == _refreshTicketProcess && gameObject.activeInHierarchy)
        {
            _refreshTicketProcess = OnRefreshTicketProcess();
            StartCoroutine(_refreshTicketProcess);
        }
    }
}
