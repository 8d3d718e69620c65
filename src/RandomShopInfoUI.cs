/*
 * Base panel for a random shop slot. It shows the price type sprite and the price, and sends a buy
 * request for the slot it was given. On first enable, the buy button is found as the Button on the
 * price text's parent. Each enable turns buy and cancel back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomShopInfoUI : MonoBehaviour
{
    public Image priceTypeImage;
    public Text priceText;
    public Button cancleBtn;

    public SpriteList priceTypePrefab;

    private Button _buyBtn;

    protected RandomShopItemInfo _itemInfo;

    /// <summary>
    /// A random shop slot: its price comes from its row of the random shop sheet.
    /// </summary>
    public virtual void Init(RandomShopItemInfo _item_info)
    {
        _itemInfo = _item_info;

        GDS_ClientDefine.GDS_RandomShop script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RandomShop>(_item_info.scriptID);
        if (null != script)
        {
            SetText(script.PriceType, script.Price);
        }
    }

    /// <summary>
    /// Buys the slot shown; the buttons wait for the answer.
    /// </summary>
    public void OnClickBuy()
    {
        // Init must have run first so that _itemInfo is set. The buttons turn off only when the
        // request was sent, and they stay off until the panel is enabled again.
        if (ShopMgr.Instance.TryRandomShopBuy(_itemInfo.seqID))
        {
            SetInteractable(false);
        }
    }

    public void SetText(GDE_PriceType _price_type, int _price)
    {
        if (null != priceTypeImage)
        {
            // The price type's enum value is used as the index into the sprite list.
            priceTypeImage.sprite = priceTypePrefab.GetSprite((int)_price_type);
        }
        
        if (null != priceText)
        {
            priceText.text = Helper_Account.ConvertGoodsNumber(_price);
            // Rich text is turned on only when the formatted price contains a color tag.
            priceText.supportRichText = priceText.text.Contains("color");
        }
    }

    public void SetInteractable(bool _interactable)
    {
        if (null != cancleBtn)
        {
            cancleBtn.interactable = _interactable;
        }

        if (null != _buyBtn)
        {
            _buyBtn.interactable = _interactable;
        }
    }

    private void OnEnable()
    {
        if (null == _buyBtn)
        {
            // priceText must be assigned for this lookup, and the Button is taken from its parent.
            _buyBtn = priceText.transform.parent.GetComponent<Button>();
        }

        SetInteractable(true);
    }
}
