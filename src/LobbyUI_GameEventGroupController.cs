/*
 * Fills a fixed list of LobbyUI_GameEvent slots with everything that raises map rewards: running
 * game events, active daily gem package bonuses and the team's guild buff. Each rebuild runs three
 * steps in order, and only the first step clears the slots, so the other two add to slots it has
 * already typed. A slot is matched by its current EventType, and a slot of type None counts as
 * free; anything that finds neither kind of slot is dropped. Rebuilds happen on enable, after a
 * shop purchase, on a game event change, and when a slot's countdown ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyUI_GameEventGroupController : MonoBehaviour
{
    /// <summary>
    /// Placement follows list order, because the lowest-index matching or free slot wins.
    /// </summary>
    public List<LobbyUI_GameEvent> EventCheckList;
    
    private List<GameEventData> _gameEventList;
    /// <summary>
    /// One past the highest slot index used by a game event. For example, events placed in slots 0
    /// and 1 give 2.
    /// </summary>
    private int _eventIndex;
    private bool _isExpUpEvent;
    private bool _isGoldUpEvent;

    private void OnEnable()
    {
        ShopMgr.eventRecvShopBuy += OnUpdateShopBuy;
        GameEventMgr.eventChangedGameEvent += OnUpdateGameEvent;

        InitGameEvent();
        InitDailyGemBuff();
        InitGuildBuff();
    }

    private void OnDisable()
    {
        ShopMgr.eventRecvShopBuy -= OnUpdateShopBuy;
        GameEventMgr.eventChangedGameEvent -= OnUpdateGameEvent;
    }

    private void OnUpdateShopBuy(int _id)
    {
        OnUpdateGameEvent();
    }

    public void OnUpdateGameEvent()
    {
        // InitGameEvent must run first because it clears every slot; if the other steps ran
        // earlier, their entries would be wiped.
        InitGameEvent();
        InitDailyGemBuff();
        InitGuildBuff();
    }

    /// <summary>
    /// Every slot is cleared, then each running game event goes to the slot of its type or a
    /// free one.
    /// </summary>
    private void InitGameEvent()
    {
        for (int i = 0; i < EventCheckList.Count; i++)
        {
            EventCheckList[i].Clear();
        }

        DateTime now = DateTime.Now;
        // An event is running when its start time is at or before now and its end time is after
        // now.
        _gameEventList = GameEventMgr.Instance.gameEventList.FindAll((GameEventData data) => data.startTime <= now && now < data.endTime);
        _eventIndex = 0;
        for (int i = 0; i < _gameEventList.Count; i++)
        {
            // An event joins a slot of its own type, or otherwise the first free slot. For
            // example, exp, gold and exp events fill slot 0 with exp (count 2) and slot 1 with
            // gold.
            int index = FindEventIndex(_gameEventList[i].eventType);
            if (index < 0)
            {
                index = FindEventIndex(GDE_EventType.None);
            }

            // With no matching slot and no free slot, the event is not shown.
            if (0 <= index)
            {
                EventCheckList[index].SetGameEvent(_gameEventList[i]);
                _eventIndex = Math.Max(_eventIndex, index + 1);
            }
        }

        // These flags are taken after placement, so they reflect which slots ended up exp-up or
        // gold-up.
        _isExpUpEvent = 0 <= FindEventExpIndex();
        _isGoldUpEvent = 0 <= FindEventGoldIndex();
    }

    /// <summary>
    /// Running daily gem packages with an exp or gold bonus join the exp or gold slot.
    /// </summary>
    private void InitDailyGemBuff()
    {
        DateTime now = DateTime.Now;
        List<ItemDurationData> list = ShopMgr.Instance.itemDurationList;
        for (int i = 0; i < list.Count; i++)
        {
            // Items whose end date is now or earlier are skipped.
            if (list[i].endDate <= now)
                continue;

            GDS_ClientDefine.GDS_Shop shop = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(list[i].itemID);
            // Only shop rows of the DailyGemPackage goods type look up a package row by GoodsID;
            // anything else yields null and is skipped.
            GDS_ClientDefine.GDS_ShopDailyGemPackage package = (null != shop && GDE_ShopGoodsType.DailyGemPackage == shop.GoodsType)
                ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ShopDailyGemPackage>(shop.GoodsID) : null;
            if (null == package)
                continue;

            GDE_EventType eventType = GDE_EventType.None;
            // An exp bonus maps to the exp-up slot and a gold bonus to the gold-up slot; any other
            // bonus type is not shown.
            if (GDE_PackageBonusType.BonusExp == package.PackageBonusType)
                eventType = GDE_EventType.EventMapExpUp;
            else if (GDE_PackageBonusType.BonusGold == package.PackageBonusType)
                eventType = GDE_EventType.EventMapGoldUp;
            else
                continue;

            int index = FindEventIndex(eventType);
            // If there is neither a typed slot nor a free slot, -1 is passed on and
            // SetDailyGemBuff ignores it.
            SetDailyGemBuff(0 <= index ? index : FindEventIndex(GDE_EventType.None), eventType, shop, package, list[i]);
        }
    }

    /// <summary>
    /// The guild buff of the team level joins the exp and the gold slot.
    /// </summary>
    private void InitGuildBuff()
    {
        // Without a guild buff row, no guild entries are added.
        GDS_ClientDefine.GDS_GuildBuff buff = GameEventMgr.FindGuildBuff();
        if (null == buff)
            return;

        // Only positive bonuses are shown, so one buff can add an entry to both the exp slot and
        // the gold slot.
        if (0 < buff.BonusExp)
        {
            int index = FindEventExpIndex();
            SetGuildBuff(0 <= index ? index : FindEventIndex(GDE_EventType.None), GDE_EventType.EventMapExpUp, buff.InName, buff.BonusExp);
        }

        if (0 < buff.BonusGold)
        {
            int index = FindEventGoldIndex();
            SetGuildBuff(0 <= index ? index : FindEventIndex(GDE_EventType.None), GDE_EventType.EventMapGoldUp, buff.InName, buff.BonusGold);
        }
    }

    private void SetGuildBuff(int _index, GDE_EventType _event_type, string _local, int _value)
    {
        // The range check absorbs the -1 that FindIndex returns when no slot was found.
        if (0 <= _index && _index < EventCheckList.Count)
        {
            EventCheckList[_index].SetGuildBuff(_event_type, _local, _value);
        }
    }

    private int FindEventExpIndex()
    {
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

    /// <summary>
    /// Returns the first slot whose current type matches, or -1. Passing None finds the first free
    /// slot.
    /// </summary>
    private int FindEventIndex(GDE_EventType _eventType)
    {
        return EventCheckList.FindIndex((LobbyUI_GameEvent data) =>
        {
            return data.EventType == _eventType;
        });
    }
}
