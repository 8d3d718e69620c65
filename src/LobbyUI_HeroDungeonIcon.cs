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
        // End time is open time plus duration, in the same seconds unit that SPSDateTime returns.
        long lEnd = _data.OpenTime + _data.OpenDuration;
        TimeSpan ts = new TimeSpan(lEnd - SPSDateTime.GetCurrentTimeSec());

        StringBuilder sb = new StringBuilder();

        while (true)
        {
            // FUNC : set timer
            string timerStr = JSonLocalization.Get("1005");

            // The text is written only when it changes, to avoid rebuilding the UI every second.
            if (timerText.text != timerStr)
            {
                timerText.text = timerStr;
            }

            // FUNC : if time is end break;
            if (lEnd <= SPSDateTime.GetCurrentTimeSec())
            {
                _dungeonData = null;
                break;
            }

            // FUNC : time check
            yield return new WaitForSeconds(1f);
        }

        UIMgr.SetActive(_parentObject, false);
    }
}
