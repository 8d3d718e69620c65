/*
 * Random shop info panel for heroes and hero pieces. The override fills in the base price from the
 * random shop row, then shows the hero of that row's goods id in the tooltip. The other two entry
 * points take the price and script directly: one for a hero, and one for an item, which fills in
 * name, description, held count and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomShopActorInfoUI : RandomShopInfoUI
{
    public ActorInfoTooltipUI               actorInfoTooltipUI;
    
    public LocalizeString                   _itemTitle;
    public LocalizeString                   _itemName;
    public LocalizeString                   _ItemDesc;
    public LocalizeString                   _itemCount;
    public Image                            itemImage;

    public override void Init(RandomShopItemInfo _item_info)
    {
        // Base Init stores the slot and sets the price, so this override only adds the hero
        // tooltip, which needs both the shop row and its actor row.
        base.Init(_item_info);

        GDS_ClientDefine.GDS_RandomShop script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_RandomShop>(_item_info.scriptID);
        GDS_ClientDefine.GDS_Actor actorScript = (null != script) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(script.GoodsID) : null;
        if (null != actorInfoTooltipUI && null != actorScript)
        {
            actorInfoTooltipUI.Init(actorScript, 1, 0);
        }
    }

    /// <summary>
    /// A hero sold in the shop, shown at level 1.
    /// </summary>
    public void Init(GDE_PriceType _price_type, int _price, GDS_ClientDefine.GDS_Actor _actor_script)
    {
        SetText(_price_type, _price);

        if (null != actorInfoTooltipUI && null != _actor_script)
        {
            actorInfoTooltipUI.Init(_actor_script, 1, 0);
        }
    }

    /// <summary>
    /// A hero piece (or summon piece) item: its name, description and count held.
    /// </summary>
    public void InitActorPragment(GDE_PriceType _price_type, int _price, GDS_ClientDefine.GDS_Item _item_script)
    {
        // The price is shown even when the item script is null; in that case the rest of the panel
        // keeps its previous content.
        SetText(_price_type, _price);

        if (null == _item_script)
            return;

        // Title and name both take the item's name key.
        if (null != _itemTitle) _itemTitle.SetLocaleKey(_item_script.InName);
        if (null != _itemName) _itemName.SetLocaleKey(_item_script.InName);
        if (null != _ItemDesc) _ItemDesc.SetLocaleKey(_item_script.Localize_Tooltip_Key);
        // The count is the number currently held, formatted by Helper_Account.
        if (null != _itemCount) _itemCount.SetCustomText(Helper_Account.ConvertGoodsNumber(ItemInfoMgr.Instance.GetItemCount(_item_script.ID)));

        if (null != itemImage)
        {
            // The icon loader sits on the image's own GameObject; without one, the image is left
            // as it is.
            UIAssetIcon icon = itemImage.GetComponent<UIAssetIcon>();
            if (null != icon)
            {
                icon.iconType = UIAssetIcon.IconType.Item;
                icon.LoadImage(_item_script.IconPath);
            }
        }
    }
}
