using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyUI_GameEventGroupController : MonoBehaviour
{
    public List<LobbyUI_GameEvent> EventCheckList;
    
    private List<GameEventData> _gameEventList;
    private int _eventIndex;
    private bool _isExpUpEvent;
    private bool _isGoldUpEvent;

    /// <summary>
    /// Every slot is rebuilt on enable and again after any shop purchase, since a purchase can
    /// change buffs.
    /// </summary>
    private void OnEnable()
    {
        ShopMgr.eventRecvShopBuy += OnUpdateShopBuy;

        InitGameEvent();
        InitDailyGemBuff();
        InitGuildBuff();
    }

    private void OnDisable()
    {
        ShopMgr.eventRecvShopBuy -= OnUpdateShopBuy;
    }

    private void OnUpdateShopBuy(int _id)
    {
        OnUpdateGameEvent();
    }

    public void OnUpdateGameEvent()
    {
        InitGameEvent();
        InitDailyGemBuff();
        InitGuildBuff();
    }

    private void SetGuildBuff(int _index, GDE_EventType _event_type, string _local, int _value)
    {
        // Out-of-range indexes, including -1 from FindIndex, are ignored silently.
        if (0 <= _index && _index < EventCheckList.Count)
        {
            EventCheckList[_index].SetGuildBuff(_event_type, _local, _value);
        }
    }

    private int FindEventExpIndex()
    {
        // Returns -1 when no slot currently shows the map experience event.
        return EventCheckList.FindIndex((LobbyUI_GameEvent data) =>
        {
            return data.EventType == GDE_EventType.EventMapExpUp;
        });
    }

    private int FindEventGoldIndex()
    {
        return EventCheckList.FindIndex((LobbyUI_GameEvent data) =>
        {
            return data.EventType == GDE_EventType.EventMapGoldUp;
        });
    }

    private void SetDailyGemBuff(int _index, GDE_EventType _event_type, GDS_ClientDefine.GDS_Shop _script, GDS_ClientDefine.GDS_ShopDailyGemPackage _dailyGem_script, ItemDurationData _data)
    {
        if (0 <= _index && _index < EventCheckList.Count)
        {
            EventCheckList[_index].SetDailyGemBuff(_event_type, _script, _dailyGem_script, _data);
        }
    }

    private int FindEventIndex(GDE_EventType _eventType)
    {
        return EventCheckList.FindIndex((LobbyUI_GameEvent data) =>
        {
            return data.EventType == _eventType;
        });
    }
}
