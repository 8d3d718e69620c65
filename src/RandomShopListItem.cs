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
    private RandomShopItemInfo _itemInfo = null;

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps hidden list items from reacting to
    /// button clicks.
    /// </summary>
    private void OnEnable()
    {
        ButtonClickEvent.eventButtonClick += OnButtonClick;
    }

    private void OnDisable()
    {
        ButtonClickEvent.eventButtonClick -= OnButtonClick;
    }
}
