/*
 * One lobby slot that gathers same-type reward bonuses: running game events, daily gem package
 * bonuses and guild buffs all pass through Append. Append builds a localized title, a
 * newline-joined description for the tooltip, an icon and a count badge. Update counts down to the
 * stored game event's end time, or else to the package's end date, and writes it to EndtimeText.
 * When that time passes, the slot asks its parent group controller to rebuild every slot and then
 * clears itself. Clear resets the state and hides the object, and the group controller calls it on
 * every slot before refilling them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_GameEvent : MonoBehaviour
{
    public Image EventImage;
    public Text EndtimeText;
    public SpriteList EventSpriteList;
    public GameObject EventCountObejct;
    public Text EventCountText;

    private TimeSpan _reaminDateTime;
    private TimeSpan _itemDurationTimeSpan;
    private TooltipData_TitleDesc _tooltipData;
    private GameEventData _curData;
    /// <summary>
    /// Game events added since the slot last changed type. It is created on first use.
    /// </summary>
    private List<GameEventData> _dataList;
    private GDS_ClientDefine.GDS_ShopDailyGemPackage _shopDailyGem;
    private ItemDurationData _curDurationData;

    private string _title = string.Empty;
    private StringBuilder _strBuilderDesc = new StringBuilder();
    private GDE_EventType _eventType = GDE_EventType.None; 
    private int _eventCount = 0;

    public GDE_EventType EventType => _eventType;
    public GameEventData GameEventData => _curData;

    /// <summary>
    /// Adds one running game event to the slot; events of one type share a slot and count up.
    /// </summary>
    public void SetGameEvent(GameEventData _data)
    {
        if (null == _dataList)
        {
            _dataList = new List<GameEventData>();
        }

        // This compares against the type the slot holds before Append overwrites it, so an event
        // of a new type starts a fresh list.
        if (_eventType != _data.eventType)
        {
            _dataList.Clear();
        }

        _dataList.Add(_data);
        // The slot counts down to the event that ends first.
        if (null == _curData || _data.endTime < _curData.endTime)
        {
            _curData = _data;
            _reaminDateTime = _curData.endTime - DateTime.Now;
        }

        // The description key is "ui_event_" plus the enum name, with eventValue as its argument;
        // for example, EventMapExpUp gives "ui_event_EventMapExpUp".
        Append(_data.eventType, "ui_event_" + _data.eventType, _data.eventValue);
    }

    public void SetGuildBuff(GDE_EventType _event_type, string _local, int _value)
    {
        Append(_event_type, _local, _value);
    }

    /// <summary>
    /// A bought daily gem package's bonus, shown while the package lasts.
    /// </summary>
    public void SetDailyGemBuff(GDE_EventType _event_type, GDS_ClientDefine.GDS_Shop _script, GDS_ClientDefine.GDS_ShopDailyGemPackage _dailyGem_script, ItemDurationData _data)
    {
        _shopDailyGem = _dailyGem_script;
        // Update falls back to this item's endDate when no game event is stored in _curData.
        _curDurationData = _data;
        _itemDurationTimeSpan = _data.endDate - DateTime.Now;

        // The description line is localized from the shop row's InName, with PackageBonus as its
        // argument.
        Append(_event_type, _script.InName, _dailyGem_script.PackageBonus);
    }

    private void Append(GDE_EventType _event_type, string _local, int _value)
    {
        // A different type wipes the description and count, while the same type appends. For
        // example, two exp events followed by a guild exp buff give a count of 3 and three
        // description lines.
        if (_eventType != _event_type)
        {
            _strBuilderDesc.Remove(0, _strBuilderDesc.Length);
            _eventCount = 0;
        }

        _eventType = _event_type;
        // The title key follows the latest type, so it is recomputed on every call.
        _title = LocalizeMgr.GetLocalizeString("ui_event_title_" + _event_type);

        // A newline is added only when the description already has text, so lines are separated
        // but never led by a blank line.
        AppendLineFeed();
        _strBuilderDesc.Append(LocalizeMgr.GetLocalizeString(_local, _value.ToString()));
        ++_eventCount;

        SetAcitve(true);
        SetEventIconImage((int)_event_type);
        SetEventCount(_eventCount);

        // The tooltip component is fetched once and cached. If there is none, the field stays
        // null, the lookup repeats on the next call, and no tooltip data is set.
        if (null == _tooltipData)
        {
            _tooltipData = GetComponent<TooltipData_TitleDesc>();
        }

        if (null != _tooltipData)
        {
            _tooltipData.SetData(_title, _strBuilderDesc.ToString(), false);
        }
    }

    /// <summary>
    /// Counts down the event (or the package) that ends first; when it ends, the group rebuilds.
    /// </summary>
    private void Update()
    {
        DateTime endTime;
        // A stored game event takes precedence over a package end date; with neither, the slot
        // shows no timer.
        if (null != _curData)
            endTime = _curData.endTime;
        else if (null != _curDurationData)
            endTime = _curDurationData.endDate;
        else
            return;

        TimeSpan remain = endTime - DateTime.Now;
        // Zero ticks also counts as ended, so the slot never shows "00:00:00".
        if (remain.Ticks <= 0)
        {
            EventEnd();
            return;
        }

        // More than a day shows days plus hours and minutes, for example 1 day 2 h 5 min gives "1d
        // 02:05". Otherwise it shows hours, minutes and seconds, for example "03:04:09".
        SetEventTime(0 < remain.Days
            ? string.Format("{0}d {1:00}:{2:00}", remain.Days, remain.Hours, remain.Minutes)
            : string.Format("{0:00}:{1:00}:{2:00}", remain.Hours, remain.Minutes, remain.Seconds));
    }

    private void SetAcitve(bool _active)
    {
        gameObject.SetActive(_active);
    }

    private void SetEventIconImage(int _index)
    {
        if (null != EventImage)
        {
            // The event type's integer value is used directly as the sprite index in
            // EventSpriteList.
            EventImage.sprite = EventSpriteList.GetSprite(_index);
        }
    }

    private void SetEventCount(int _count)
    {
        if (null != EventCountObejct)
        {
            // A count of zero hides the badge; Append always passes 1 or more.
            bool bActive = (0 < _count);
            EventCountObejct.SetActive(bActive);

            if (bActive)
            {
                if (null != EventCountText)
                {
                    EventCountText.text = _count.ToString();
                }
            }
        }
    }

    private void SetEventTime(string _time)
    {
        if (null != EndtimeText)
        {
            EndtimeText.text = _time;
        }
    }

    private void AppendLineFeed()
    {
        if (false == string.IsNullOrEmpty(_strBuilderDesc.ToString()))
        {
            _strBuilderDesc.Append("\n");
        }
    }

    private void EventEnd()
    {
        // The controller is looked up on the parent transform, so this slot must sit directly
        // under the group object.
        LobbyUI_GameEventGroupController eventGroup = gameObject.transform.parent.GetComponent<LobbyUI_GameEventGroupController>();
        if (null != eventGroup)
        {
            eventGroup.OnUpdateGameEvent();
        }

        // The slot is cleared after the group rebuild returns.
        Clear();
    }

    /// <summary>
    /// _dataList is left untouched here, but because the type returns to None, the next
    /// SetGameEvent with any real type clears it.
    /// </summary>
    public void Clear()
    {
        _curData = null;
        _curDurationData = null;
        _shopDailyGem = null;
        _eventType = GDE_EventType.None;
        _strBuilderDesc.Remove(0, _strBuilderDesc.Length);
        _title = string.Empty;
        _eventCount = 0;

        SetAcitve(false);
    }
}
