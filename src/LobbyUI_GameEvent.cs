using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One lobby notice slot for a game event or buff; the group controller finds slots by EventType,
/// so a cleared slot reads as None.
/// </summary>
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
    private List<GameEventData> _dataList;
    private GDS_ClientDefine.GDS_ShopDailyGemPackage _shopDailyGem;
    private ItemDurationData _curDurationData;

    private string _title = string.Empty;
    private StringBuilder _strBuilderDesc = new StringBuilder();
    private GDE_EventType _eventType = GDE_EventType.None; 
    private int _eventCount = 0;

    public GDE_EventType EventType => _eventType;
    public GameEventData GameEventData => _curData;

    private void SetAcitve(bool _active)
    {
        gameObject.SetActive(_active);
    }

    private void SetEventIconImage(int _index)
    {
        if (null != EventImage)
        {
            EventImage.sprite = EventSpriteList.GetSprite(_index);
        }
    }

    private void SetEventCount(int _count)
    {
        if (null != EventCountObejct)
        {
            // Zero or negative counts hide the badge instead of showing "0".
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
        // Adds a separator only between entries, so the first line of the description has no
        // leading newline.
        if (false == string.IsNullOrEmpty(_strBuilderDesc.ToString()))
        {
            _strBuilderDesc.Append("\n");
        }
    }

    private void EventEnd()
    {
        // Assumes the slot sits directly under the group controller; the group is asked to rebuild
        // before this slot is cleared.
        LobbyUI_GameEventGroupController eventGroup = gameObject.transform.parent.GetComponent<LobbyUI_GameEventGroupController>();
        if (null != eventGroup)
        {
            eventGroup.OnUpdateGameEvent();
        }

        Clear();
    }

    public void Clear()
    {
        _curData = null;
        _eventType = GDE_EventType.None;
        // Empties the builder in place so AppendLineFeed sees an empty description for the next
        // event.
        _strBuilderDesc.Remove(0, _strBuilderDesc.Length);
        _title = string.Empty;
        _eventCount = 0;

        SetAcitve(false);
    }
}
