using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base detail panel for a random shop item: shows the price with its currency icon and toggles the
/// cancel and buy buttons.
/// </summary>
public class RandomShopInfoUI : MonoBehaviour
{
    public Image priceTypeImage;
    public Text priceText;
    public Button cancleBtn;

    public SpriteList priceTypePrefab;

    private Button _buyBtn;

    public void SetText(GDE_PriceType _price_type, int _price)
    {
        if (null != priceTypeImage)
        {
            // The price type is cast to an int index into the sprite list.
            priceTypeImage.sprite = priceTypePrefab.GetSprite((int)_price_type);
        }
        
        if (null != priceText)
        {
            priceText.text = Helper_Account.ConvertGoodsNumber(_price);
            // Rich text is enabled only when the formatted price contains a colour tag, so plain
            // numbers render as typed.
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

    /// <summary>
    /// The buy button is looked up lazily as the Button on the price text's parent, so the price
    /// text must sit under that button.
    /// </summary>
    private void OnEnable()
    {
        if (null == _buyBtn)
        {
            _buyBtn = priceText.transform.parent.GetComponent<Button>();
        }

        // Buttons are re-enabled on every enable so a panel reopened after a purchase is usable
        // again.
        SetInteractable(true);
    }
}
