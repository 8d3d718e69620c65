/*
 * Drives one row of the temple lists: a summon row built from either a shop goods or a held item,
 * or a selector item row that also shows the hero it gives. SetData first clears the slots and the
 * selection mark, then fills name, count and icon from whichever source is present. It then
 * toggles the price parts, the probability button and the lock marks. The stored row data is what
 * TryActorSummon hands to TempleMgr, and the getters expose it to the info panels and list
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public partial class TempleItem : MonoBehaviour
{
    public ActorSlot actorSlot;
    public AccessorySlotUI accessorySlot;
    public Text actorNameText;
    public Text actorItemCountText;
    public Image priceIcon;
    public Text itemCountText;
    public Text summonItemCountText;
    public SpriteList prefabsPriceList;
    public SpriteList prefabsItemList;
    public GameObject selectImage;
    public UIAssetIcon ItemIcon;
    public GameObject newItem;
    public GameObject btnProbablity;
    public List<GameObject> lockObject;
    public List<GameObject> priceObject;

    public Transform itemEffectParent;
    private GameObject itemEffect;


    private GDS_ClientDefine.GDS_Shop shopData;
    private ItemInfo itemData;
    private TempleSummonData _data;


    public GDS_ClientDefine.GDS_Shop curShopData { get { return shopData; } }
    public ItemInfo curItemData { get { return itemData; } }

    public TempleSummonData curData { get { return _data; } }

    /// <summary>
    /// Skips null objects and objects already in the wanted state, so SetData can call it for every
    /// part on every redraw.
    /// </summary>
    protected void SetActive(GameObject _obj, bool _active)
    {
        if (null != _obj && _obj.activeSelf != _active)
            _obj.SetActive(_active);
    }

    /// <summary>
    /// Recycled rows keep what the last data put in them. The slots are hidden and emptied and any
    /// spawned effect is destroyed before new data is shown.
    /// </summary>
    private void AllSlotClear()
    {
        if (accessorySlot != null)
        {
            SetActive(accessorySlot.gameObject, false);
            accessorySlot.Clear();
        }
        if (actorSlot != null)
        {
            SetActive(actorSlot.gameObject, false);
            actorSlot.Clear();
        }

        EffectClear();
    }
    public void SetSelect(bool _active)
    {

        if (null != selectImage)
        {
            SetActive(selectImage, _active);
        }
    }
    public void OnClick()
    {
        // Rows with neither shop nor item data ignore the click.
        if(_data != null)
        {
            if (_data.summon_ShopScript != null || _data.summon_Iteminfo != null)
            {
                TryActorSummon();
            }
        }
    }

    /// <summary>
    /// A summon row: a shop goods shows its price, a summon item the count held.
    /// </summary>
    public void SetData(TempleSummonData _summon_data)
    {
        _data = _summon_data;
        shopData = _summon_data.summon_ShopScript;
        itemData = _summon_data.summon_Iteminfo;

        AllSlotClear();
        SetSelect(false);

        // When both sources are set, the shop goods wins for display, and IsAbleSummon also checks
        // the goods first.
        if (null != shopData)
        {
            if (null != actorNameText) actorNameText.text = LocalizeMgr.GetLocalizeString(shopData.InName);
            if (null != itemCountText) itemCountText.text = Helper_Account.ConvertGoodsNumber(shopData.Price);
            if (null != priceIcon && null != prefabsPriceList) priceIcon.sprite = prefabsPriceList.GetSprite((int)shopData.PriceType);
            if (null != ItemIcon) ItemIcon.LoadImage(shopData.Icon);
        }
        else if (null != itemData)
        {
            if (null != actorNameText) actorNameText.text = LocalizeMgr.GetLocalizeString(itemData.item_script.InName);
            if (null != actorItemCountText) actorItemCountText.text = Helper_Account.ConvertGoodsNumber(itemData.ItemCount);
            // Shows the same count IsAbleSummon requires, never less than 1.
            if (null != summonItemCountText) summonItemCountText.text = Helper_Account.ConvertGoodsNumber(Mathf.Max(1, itemData.item_script.Param2));
            if (null != ItemIcon) ItemIcon.LoadImage(itemData.item_script.IconPath);
        }

        bool isPrice = null != shopData;
        // Price parts and the probability button show only for shop goods rows. Lock marks show
        // whenever IsAbleSummon returns false.
        for (int i = 0; null != priceObject && i < priceObject.Count; ++i) SetActive(priceObject[i], isPrice);
        for (int i = 0; null != lockObject && i < lockObject.Count; ++i) SetActive(lockObject[i], !IsAbleSummon());
        SetActive(btnProbablity, isPrice);
    }

    /// <summary>
    /// A selector item: the hero it gives (its Param) and how many pieces it takes (Param2).
    /// </summary>
    public void SetData(ItemInfo _item_info)
    {
        TempleSummonData data = new TempleSummonData();
        data.summon_Iteminfo = _item_info;
        // The summon row setup runs first and hides the actor slot. The slot is shown again only
        // when the Param hero exists in the actor sheet.
        SetData(data);

        GDS_ClientDefine.GDS_Actor actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_item_info.item_script.Param);
        if (null != actorSlot && null != actorScript)
        {
            SetActive(actorSlot.gameObject, true);
            actorSlot.Init(actorScript, 1, 1);
        }
    }

    private bool IsAbleSummon()
    {
        if (null != shopData)
            return shopData.Price <= CurrencyMgr.Instance.GetCurrency(shopData.PriceType);
        if (null != itemData)
            return Mathf.Max(1, itemData.item_script.Param2) <= itemData.ItemCount;
        // A row with no data is always locked.
        return false;
    }

    /// <summary>
    /// Asks the temple for a summon with this row's goods or item.
    /// </summary>
    public void TryActorSummon()
    {
        TempleMgr.Instance.TrySummon(_data);
    }

    private void EffectClear()
    {
        if (null != itemEffect)
        {
            Destroy(itemEffect);
            itemEffect = null;
        }
    }
}
