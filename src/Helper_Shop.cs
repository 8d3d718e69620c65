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
            case GDE_PriceType.HonorPoint:
            // Both honor and valor points open the arena shop.
            case GDE_PriceType.ValorPoint:
                return GDE_ShopCategoryType.Arena;
            case GDE_PriceType.GuildPoint:
                return GDE_ShopCategoryType.Guild;
        }

        return GDE_ShopCategoryType.None;
    }
}
