/*
 * One slot in the random shop list. Init stores the slot's info, fills in name, price and reward
 * preview from its random shop sheet row, then toggles the sold, lock and not-locked marks. While
 * enabled, it listens to the global button click event. When a click lands on its own GameObject
 * and the slot is neither sold nor locked, it fills the shared buy info of a rune or hero sub
 * window and opens it.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RandomShopListItem : MonoBehaviour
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
    private RandomShopItemInfo _itemInfo;

    private void OnEnable()
    {
        ButtonClickEvent.eventButtonClick += OnButtonClick;
    }

    private void OnDisable()
    {
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
    }

    /// <summary>
    /// One slot: its goods, price and whether it is sold or locked.
    /// </summary>
    public void Init(int _slot_index, RandomShopItemInfo _item_info)
    {
        _slotIndex = _slot_index;
        _itemInfo = _item_info;

        GDS_ClientDefine.GDS_RandomShop script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RandomShop>(_item_info.scriptID);
        if (null != script)
        {
            if (null != nameText) nameText.text = LocalizeMgr.GetLocalizeString(script.InName);
            // The normal and lock price texts get the same price and type sprite, so both views
            // are filled whichever mark is shown.
            if (null != priceText) priceText.text = Helper_Account.ConvertGoodsNumber(script.Price);
            if (null != lockPriceText) lockPriceText.text = Helper_Account.ConvertGoodsNumber(script.Price);
            if (null != priceTypeImage && null != priceTypePrefab) priceTypeImage.sprite = priceTypePrefab.GetSprite((int)script.PriceType);
            if (null != lockPriceTypeImage && null != priceTypePrefab) lockPriceTypeImage.sprite = priceTypePrefab.GetSprite((int)script.PriceType);

            if (null != randomItem)
            {
                // Rune slots preview the drawn rune with the abilities stored in the slot info.
                // Actor goods go through Helper_Item.SetReward, and any other goods type is shown
                // as an item with its count.
                if (GDE_ShopGoodsType.Rune == script.GoodsType)
                    randomItem.SetRewardRune(_item_info.runeId, new RuneAbilityInfo(_item_info.runeId, _item_info.abilList));
                else if (GDE_ShopGoodsType.Actor == script.GoodsType)
                    Helper_Item.SetReward(randomItem, GDE_RewardType.Actor, script.GoodsID, script.Count);
                else
                    randomItem.SetRewardItem(script.GoodsID, script.Count, true);
            }
        }

        // These marks are set even when the sheet row is missing.
        UIMgr.SetActive(soldImageObj, _item_info.isBuy);
        UIMgr.SetActive(lockImageObj, _item_info.islock);
        // Exactly one of the lock and not-locked marks is active.
        UIMgr.SetActive(neverLockImageObj, !_item_info.islock);
    }

    /// <summary>
    /// A click on this slot opens the buy box of its rune or hero (piece).
    /// </summary>
    private void OnButtonClick(GameObject _obj)
    {
        // Every slot receives every click, so it first checks that the clicked object is its own.
        if (_obj != gameObject || _itemInfo.isBuy || _itemInfo.islock)
            return;

        GDS_ClientDefine.GDS_RandomShop script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RandomShop>(_itemInfo.scriptID);
        if (null == script)
            return;

        if (GDE_ShopGoodsType.Rune == script.GoodsType)
        {
            SubWindow_BuyRuneInfo.buyInfo.SetData(WindowType.randomShop, _itemInfo);
            UIMgr.OpenSubWindow(SubWindowType.buyRuneInfo);
        }
        else if (GDE_ShopGoodsType.Item == script.GoodsType)
        {
            // Item goods open the hero buy box with an explicit price and item script. Any other
            // type, Actor included, passes only the slot info.
            SubWindow_BuyActorInfo.buyInfo.SetData(WindowType.randomShop, script.PriceType, script.Price, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(script.GoodsID), _itemInfo);
            UIMgr.OpenSubWindow(SubWindowType.buyActorInfo);
        }
        else
        {
            SubWindow_BuyActorInfo.buyInfo.SetData(WindowType.randomShop, _itemInfo);
            UIMgr.OpenSubWindow(SubWindowType.buyActorInfo);
        }
    }
}
