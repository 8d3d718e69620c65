using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_HeroDungeonIcon : MonoBehaviour
{
    public ActorSlotUI actorSlot;
    public Text timerText;
    public GameObject arrowObject;

    private GameObject _parentObject;
    private DungeonData _dungeonData;
    public GameObject heroIcon;
    public GameObject ancientIcon;

    void OnEnable()
    {
        OnOpenFriendHeroDungeon();

        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon += OnOpenFriendHeroDungeon;
    }


    void OnDisable()
    {
        // Stops the end timer coroutine; it is only started when a timer text exists.
        if (null != timerText)
        {
            StopAllCoroutines();
        }

        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon -= OnOpenFriendHeroDungeon;
    }

    IEnumerator OnProcess_EndTimer(DungeonData _data)
    {
        // The end time is in unix seconds, as the server sends it.
        long lEnd = _data.lEndTime;

        while (true)
        {
            // FUNC : set timer
            TimeSpan ts = TimeSpan.FromSeconds(Math.Max(0, lEnd - DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
            string timerStr = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);

            // The text is written only when it changes, to avoid rebuilding the UI every second.
            if (timerText.text != timerStr)
            {
                timerText.text = timerStr;
            }

            // FUNC : if time is end break;
            if (lEnd <= DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                _dungeonData = null;
                break;
            }

            // FUNC : time check
            yield return new WaitForSeconds(1f);
        }

        UIMgr.SetActive(_parentObject, false);
    }

    /// <summary>
    /// Called by the lobby UI when the icon is shown.
    /// </summary>
    public void Init()
    {
        OnOpenFriendHeroDungeon();
    }

    /// <summary>
    /// Shows the hero dungeon that ends first (the icon of an event dungeon differs) with its end
    /// timer, or hides the icon when there is none.
    /// </summary>
    void OnOpenFriendHeroDungeon()
    {
        if (null == _parentObject)
        {
            _parentObject = gameObject;
        }

        BattleHandle_HeroDungeon handle = BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon) as BattleHandle_HeroDungeon;
        _dungeonData = (null != handle) ? handle.GetEndTimeHeroDungeonData() : null;

        if (null == _dungeonData)
        {
            UIMgr.SetActive(_parentObject, false);
            return;
        }

        UIMgr.SetActive(heroIcon, !_dungeonData.isEventDungeon);
        UIMgr.SetActive(ancientIcon, _dungeonData.isEventDungeon);

        if (null != actorSlot)
        {
            actorSlot.SetActorName(_dungeonData.strHeroName);
        }

        if (null != timerText && gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(OnProcess_EndTimer(_dungeonData));
        }
    }
}
