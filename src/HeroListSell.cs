/*
 * Opens and closes the sell panel over the hero list. Opening narrows the scroll from the right
 * (left is false), shows the panel and blind cover, and turns Sell mode on; closing reverses all
 * three. A finished sale reported by eventSellHero closes the panel, and so does disabling the
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 팀 버튼, 일괄 팀 버튼, 판매 버튼
/// </summary>
public partial class HeroListSell : MonoBehaviour
{
    public RectTransform openType;

    public GameObject blindObject;

    private ScrollSizeAlign _scrollSizeAlign;

    private Transform _heroListSellParentTransform;

    public void SetScrollSizeAlign(ScrollSizeAlign _scroll_align)
    {
        _scrollSizeAlign = _scroll_align;
    }

    private void SetActiveUI(bool _active)
    {
        // openType is used without a check; both callers test it first.
        UIMgr.SetActive(openType.gameObject, _active);
        UIMgr.SetActive(blindObject, _active);
    }

    private void ChangeScrollSize(bool _is_open, float _width)
    {
        if (null != _scrollSizeAlign)
        {
            _scrollSizeAlign.ChangeScrollSize(_is_open, _width, false);
        }
    }

    private void OnSellHero(List<ulong> _sell_list)
    {
        CloseSellUI();
    }

    private void OnEnable()
    {
        ActorDataMgr.eventSellHero += OnSellHero;
    }

    private void OnDisable()
    {
        // Closes before unsubscribing, so hiding the list never leaves Sell mode on or the scroll
        // narrowed.
        OnClickCloseSell();
        ActorDataMgr.eventSellHero -= OnSellHero;
    }

    private void Awake()
    {
        // Needs a grandparent; without one, Awake throws.
        _heroListSellParentTransform = transform.parent.parent.transform;
    }

    /// <summary>
    /// Opens the sell panel and puts the hero list into sell mode.
    /// </summary>
    public void OnClickOpenSell()
    {
        // A repeat open does nothing, so the scroll is not narrowed twice or the mode sent again.
        if (null != openType && false == openType.gameObject.activeSelf)
        {
            ChangeScrollSize(true, openType.sizeDelta.x);
            SetActiveUI(true);
            ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Sell, true);
        }
    }

    public void OnClickCloseSell()
    {
        CloseSellUI();
    }

    private void CloseSellUI()
    {
        if (null != openType && openType.gameObject.activeSelf)
        {
            ChangeScrollSize(false, openType.sizeDelta.x);
            SetActiveUI(false);
            ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Sell, false);
        }
    }
}
