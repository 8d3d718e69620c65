/*
 * Maps a shop category to the window type that shows it.
 */
using UnityEngine;

public class UIControl_ShopWindow : MonoBehaviour
{
    public GDE_ShopCategoryType categoryType;

    WindowType GetShopTypeByCategoryType(GDE_ShopCategoryType _categoryType)
    {
        // Arena, SpecialDungeon and Guild map to specialShop; every other category, whether listed
        // or not, maps to shop.
        switch (_categoryType)
        {
            case GDE_ShopCategoryType.Special:
            case GDE_ShopCategoryType.Gem:
            case GDE_ShopCategoryType.Gold:
            case GDE_ShopCategoryType.RunePack:
            case GDE_ShopCategoryType.Contract:
            case GDE_ShopCategoryType.Growth:
                return WindowType.shop;
            case GDE_ShopCategoryType.Arena:
            case GDE_ShopCategoryType.SpecialDungeon:
            case GDE_ShopCategoryType.Guild:
                return WindowType.specialShop;
            default:
                return WindowType.shop;
        }
    }
}
