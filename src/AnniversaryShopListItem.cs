/*
 * One slot of the event shop. It shows the goods' name, price, price-type icon and a sold mark,
 * and turns a click on its own object into a purchase request. While enabled it listens to
 * ShopMgr's event-shop purchase result and to the global button-click event. Init has to run
 * before either arrives, since both handlers read the stored item info.
 */
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public partial class AnniversaryShopListItem : MonoBehaviour
{
    public Text nameText;
    public RewardItem randomItem;

    public Text priceText;
    public Image priceTypeImage;
    public GameObject lockImageObj;
    public GameObject neverLockImageObj;
    public GameObject soldImageObj;
    public Text lockPriceText;
    public Image lockPriceTypeImage;

    public SpriteList priceTypePrefab;

    private int _slotIndex;
    private EventShopItemInfo _eventItemInfo;
    private GDS_ClientDefine.GDS_Shop _eventShopItem;
    /// <summary>
    /// Packages of this goods, fetched from ShopMgr by GoodsID in Init.
    /// </summary>
    private List<GDS_ClientDefine.GDS_ShopPackage> _eventShopPackage;

    /// <summary>
    /// Shows one event goods of the slot: its name, price and whether it is sold.
    /// </summary>
    public void Init(int _slot_index, EventShopItemInfo _event_item_info)
    {
        _slotIndex = _slot_index;
        _eventItemInfo = _event_item_info;
        _eventShopItem = _event_item_info.script;
        _eventShopPackage = ShopMgr.GetPackageList(_eventShopItem.GoodsID);

        if (null != nameText)
            nameText.text = LocalizeMgr.GetLocalizeString(_eventShopItem.InName);
        if (null != priceText)
            priceText.text = Helper_Account.ConvertGoodsNumber(_eventShopItem.Price);
        if (null != priceTypeImage && null != priceTypePrefab)
            priceTypeImage.sprite = priceTypePrefab.GetSprite((int)_eventShopItem.PriceType);
        UIMgr.SetActive(soldImageObj, _event_item_info.isBuy);
    }

    private void OnEnable()
    {
        ShopMgr.eventRecvEvnetShopBuy += OnEventShopBuy;
       
        // eventButtonClick is raised for every button, so OnButtonClick keeps only clicks on this
        // slot's own gameObject.
        ButtonClickEvent.eventButtonClick += OnButtonClick;
    }

    private void OnDisable()
    {
        ShopMgr.eventRecvEvnetShopBuy -= OnEventShopBuy;
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
    }

    /// <summary>
    /// Reacts only when the bought ID is this slot's item ID; every other slot ignores the event.
    /// </summary>
    private void OnEventShopBuy(int _id)
    {
        if(_id == _eventItemInfo.id)
        {
            if (null != soldImageObj)
            {
                UIMgr.SetActive(soldImageObj, true);
            }
        }
    }

    /// <summary>
    /// A click on this item buys its event goods, unless they are sold.
    /// </summary>
    private void OnButtonClick(GameObject _obj)
    {
        if (_obj != gameObject || null == _eventItemInfo || _eventItemInfo.isBuy)
            return;

        // Falls back to the info's script when the cached shop row is null; Init takes both from
        // the same argument.
        ShopMgr.Instance.TryBuy(null != _eventShopItem ? _eventShopItem : _eventItemInfo.script);
    }
}
