/*
 * Shows the boss portrait of the hero dungeon that ends first, as reported by the hero dungeon
 * battle handler, and runs a once-per-second countdown in timerText. When the countdown reaches
 * the end time, it hides the parent object, or this object when there is no parent. The lookup
 * runs on enable, from Init, and whenever a friend's hero dungeon is opened.
 */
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
        // A countdown is only ever started when timerText is set, so coroutines are stopped only
        // in that case.
        if (null != timerText)
        {
            StopAllCoroutines();
        }

        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon -= OnOpenFriendHeroDungeon;
    }

    public void Init()
    {
        OnOpenFriendHeroDungeon();
    }

    /// <summary>
    /// 가장 먼저 끝나는 영웅 던전(내 것 또는 친구 것)의 보스와 남은 시간을 보인다. 없으면 숨긴다.
    /// </summary>
    void OnOpenFriendHeroDungeon()
    {
        // The object to hide is cached once: the parent if there is one, otherwise this object.
        if (null == _parentObject)
            _parentObject = (null != transform.parent) ? transform.parent.gameObject : gameObject;

        // The handler registered for the HeroDungeon map type must be a BattleHandle_HeroDungeon,
        // or this cast throws.
        BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
        _dungeonData = handle.GetEndTimeHeroDungeonData();

        // The hero icon is shown only while a dungeon exists.
        UIMgr.SetActive(heroIcon, null != _dungeonData);
        if (null == _dungeonData)
            return;

        GDS_ClientDefine.GDS_MapMobInfo mob = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_dungeonData.iMapID);
        if (null != actorSlot && null != actorSlot.actorImage && null != mob)
            actorSlot.actorImage.LoadActorIcon(mob.BossActor, false);

        // Unity cannot start a coroutine on an inactive object, so the timer starts only while
        // this object is active in the hierarchy.
        if (null != timerText && gameObject.activeInHierarchy)
        {
            // Any earlier countdown is stopped first, so only one timer writes to timerText.
            StopAllCoroutines();
            StartCoroutine(OnProcess_EndTimer(_dungeonData));
        }
    }

    /// <summary>
    /// 아이콘을 누르면 로비가 영웅 던전 쪽으로 움직인다.
    /// </summary>
    public void OnClickIcon()
    {
        LobbyMgr.Instance.MoveHeroDungeon();
    }

    IEnumerator OnProcess_EndTimer(DungeonData _data)
    {
        // The end time is in the game's seconds (GameTime).
        long lEnd = _data.lEndTime;

        StringBuilder sb = new StringBuilder();

        while (true)
        {
            // FUNC : set timer
            TimeSpan ts = Helper_Guild.ConvertToTimeSpan(lEnd - GameTime.Time);
            // The remaining time is formatted as hh:mm:ss and passed as the argument of localized
            // string "1005".
            string timerStr = LocalizeMgr.GetLocalizeString("1005", ts.ToString(@"hh\:mm\:ss"));

            // The text is assigned only when it differs, so an unchanged second does not touch the
            // Text component.
            if (timerText.text != timerStr)
            {
                timerText.text = timerStr;
            }

            // FUNC : if time is end break;
            if (lEnd <= GameTime.Time)
            {
                _dungeonData = null;
                break;
            }

            // FUNC : time check
            yield return new WaitForSeconds(1f);
        }

        // Hides the cached parent object, which removes the icon once the dungeon has ended.
        UIMgr.SetActive(_parentObject, false);
    }
}
