/*
 * Tooltip sub-window for a reward. Callers fill the static data before opening; the open step
 * reads it to set the title, icon and description, and the close step clears it. A first-clear
 * tooltip moves to a set position, shows a notice and ignores close taps until a delay passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubWindow_ItemTooltip : SubWindow
{
    /// <summary>
    /// Holds either an item script or a reward type and value; an item script wins when both are
    /// set.
    /// </summary>
    public struct ItemInfoData
    {
        public GDS_ClientDefine.GDS_Item itemScript;
        public GDE_RewardType rewardType;
        public int value;
        public bool isFirstClear;
        public string inName;

        public void SetData(GDS_ClientDefine.GDS_Item _item_script
            , string _inName
            , bool _is_first_clear = false)
        {

            // This overload leaves rewardType and value untouched and the other leaves itemScript,
            // so Clear on close keeps one tooltip's fields out of the next.
            itemScript = _item_script;
            isFirstClear = _is_first_clear;
            inName = _inName;
        }

        public void SetData(GDE_RewardType _reward_type
            , int _value
            , string _inName
            , bool _is_first_clear = false)
        {

            rewardType = _reward_type;
            value = _value;
            isFirstClear = _is_first_clear;
            inName = _inName;
        }

        public void Clear()
        {
            itemScript = null;
            rewardType = GDE_RewardType.None;
            value = 0;
            isFirstClear = false;
            inName = string.Empty;
        }
    }

    /// <summary>
    /// Static, so it must be filled before the window opens and is shared by every instance.
    /// </summary>
    public static ItemInfoData data;

    public RewardItem rewardItem;
    public LocalizeString titleText;
    public LocalizeString descText;
    public LocalizeString noticeText;

    RectTransform _tooltipTransform;
    public Vector2 firstClearUIPos = Vector2.zero;

    /// <summary>
    /// Seconds a first-clear tooltip stays before a tap can close it.
    /// </summary>
    public float delayTime = 3f;
    /// <summary>
    /// Gates OnCloseWindow; false from the opening of a first-clear tooltip until the delay ends.
    /// </summary>
    bool _isTouch = true;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.itemTooltip;
    }

    protected override void InitWindow()
    {

    }

    /// <summary>
    /// An item script shows the item and its tooltip text; otherwise the reward type and value are
    /// shown. A first-clear tooltip moves to firstClearUIPos and can be closed only after delayTime.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        SetTitle(data.inName);

        if (null != data.itemScript)
        {
            SetRewardIcon(GDE_RewardType.Item, data.itemScript.ID);
            // Only item tooltips set the description; reward-type tooltips keep what descText
            // already holds.
            SetDesc(data.itemScript.Localize_Tooltip_Key);
        }
        else
        {
            SetRewardIcon(data.rewardType, data.value);
        }

        if (null != noticeText)
        {
            UIMgr.SetActive(noticeText.gameObject, data.isFirstClear);
        }

        _isTouch = !data.isFirstClear;
        if (data.isFirstClear)
        {
            // The RectTransform is looked up once and cached.
            _tooltipTransform = null != _tooltipTransform ? _tooltipTransform : GetComponent<RectTransform>();
            // Only first-clear tooltips are moved; others keep their current position.
            _tooltipTransform.anchoredPosition = firstClearUIPos;

            StartCoroutine(OnProcess_Delay());
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Resets the shared data so the next caller starts empty.
        data.Clear();
        yield return null;
    }

    public void OnCloseWindow()
    {
        if (_isTouch)
        {
            CloseWindow();
        }
    }

    IEnumerator OnProcess_Delay()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 holds the lock.
        yield return new WaitForSeconds(delayTime);

        _isTouch = true;
    }

    void SetTitle(string _inName)
    {
        if(null != titleText)
        {
            titleText.SetLocaleKey(_inName);
        }
    }

    void SetRewardIcon(GDE_RewardType _reward_type, int _value)
    {
        if ( null != rewardItem)
        {
            if (_reward_type == GDE_RewardType.Item)
            {
                rewardItem.SetRewardItem(_value);
            }
            else
            {
                rewardItem.SetRewardImage(_reward_type, _value);
            }
        }
    }

    void SetDesc(string _tooltip)
    {
        if(null != descText)
        {
            descText.SetLocaleKey(_tooltip);
        }
    }
}
