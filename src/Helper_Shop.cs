/*
 * Maps a price currency to its shop tab, and fills the price, discount and currency widgets of a
 * package window from a GDS_Shop row.
 */
using UnityEngine;
using GDS_ClientDefine;
using ProtoDefine;
using ProtoDefine.GameProtocol;

public class Helper_Shop
{
    public Helper_Shop()
    {
    }

    public static GDE_ShopCategoryType GetPriceTypeToShopCategory(GDE_PriceType _price_type)
    {
        switch (_price_type)
        {
            case GDE_PriceType.Gold:
                return GDE_ShopCategoryType.Gold;
            case GDE_PriceType.Gem:
                return GDE_ShopCategoryType.Gem;
            // Honor and valor points both map to the arena tab; any unlisted currency gives None.
            case GDE_PriceType.HonorPoint:
            case GDE_PriceType.ValorPoint:
                return GDE_ShopCategoryType.Arena;
            case GDE_PriceType.GuildPoint:
                return GDE_ShopCategoryType.Guild;
        }

        return GDE_ShopCategoryType.None;
    }

    /// <summary>
    /// Price of a package window: the store's price for real cash goods, the number otherwise. A
    /// discount shows its rate beside the price; without one the price stands alone.
    /// </summary>
    public static void SetPackagePrice(GDS_Shop _script, UnityEngine.UI.Text _price_text_only, UnityEngine.UI.Text _price_text, UnityEngine.UI.Image _price_image, GameObject _discount_object, UnityEngine.UI.Text _discount_text)
    {
        bool isCash = GDE_PriceType.RealCash == _script.PriceType;
        // Real-cash prices come from HiveSDKMgr by billing code, with the sheet price as text in
        // the second argument. Other prices are formatted by ConvertGoodsNumber.
        string price = isCash ? HiveSDKMgr.Instance.GetAmount(_script.BillingCode, _script.Price.ToString()) : Helper_Account.ConvertGoodsNumber(_script.Price);
        // A DiscountRate above 0 shows the discount object and _price_text, and hides
        // _price_text_only. Both texts always receive the same price. A rate of 20 shows as "20%".
        bool isDiscount = 0 < _script.DiscountRate;

        UIMgr.SetActive(_discount_object, isDiscount);
        if (null != _discount_text)
            _discount_text.text = string.Format("{0}%", _script.DiscountRate);

        if (null != _price_text_only)
        {
            UIMgr.SetActive(_price_text_only.gameObject, !isDiscount);
            _price_text_only.text = price;
        }

        if (null != _price_text)
        {
            UIMgr.SetActive(_price_text.gameObject, isDiscount);
            _price_text.text = price;
        }

        // The currency icon is hidden for real-cash goods, since the store price text already
        // carries its currency.
        if (null != _price_image)
            UIMgr.SetActive(_price_image.gameObject, !isCash);
    }
}
