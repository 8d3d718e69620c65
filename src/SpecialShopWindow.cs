/*
 * Special shop window with three toggles for arena, special dungeon and guild goods. Toggle clicks
 * go to ShopMgr.ChangeCategory, and the category event redraws the toggle, the point display and
 * the ShopItemGroup list. SetActiveBtn shows one of three point objects for the drawn category.
 * Subscriptions made on open are removed on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class SpecialShopWindow : MainWindow
{
    public ToggleGroupUI toggleGroup;
    public ShopItemGroup shopItemGroup; //상용구매 상품 리스트
    public GameObject refundObj;
    public GameObject valorPointObj;
    public GameObject specialDungeonPointObj;
    public GameObject guildSiegeObj;

    protected override WindowType GetWindowType()
    {
        return WindowType.specialShop;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }

    protected override void InitWindow()
	{
		// Wires the list's scroll callback before any category is drawn.
		if (null != shopItemGroup)
		{
			shopItemGroup.Init();
		}
	}

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        ShopMgr.eventChangedCategory += UpdateCaregory;
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        // Draws ShopMgr's current category right away; a category without a toggle here falls back
        // to arena.
        UpdateCaregory(ShopMgr.Instance.curCategoryType);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ShopMgr.eventChangedCategory -= UpdateCaregory;
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        yield return null;
    }

    public void OnClickRefund()
    {
        // Opens a fixed policy page through Application.OpenURL.
        Application.OpenURL("http://terms.example/terms/policy/view/M31");
    }

    private void SetActiveBtn(GDE_ShopCategoryType _category_type)
    {
        // All three point objects are hidden first, so only the one picked below shows.
        CloseBtnGoup();
        switch(_category_type)
        {
            case GDE_ShopCategoryType.Arena:
                UIMgr.SetActive(valorPointObj, true);
                break;

            case GDE_ShopCategoryType.SpecialDungeon:
            // Any category other than arena or guild, None included, shows the special dungeon
            // points.
            default:
                UIMgr.SetActive(specialDungeonPointObj, true);
                break;

            case GDE_ShopCategoryType.Guild:
                UIMgr.SetActive(guildSiegeObj, true);
                break;
        }
    }

    private void CloseBtnGoup()
    {
        UIMgr.SetActive(valorPointObj, false);
        UIMgr.SetActive(specialDungeonPointObj, false);
        UIMgr.SetActive(guildSiegeObj, false);
    }

    #region 토글

    private bool IsValidCategoryType(GDE_ShopCategoryType categoryType)
    {
        return 
              categoryType == GDE_ShopCategoryType.Arena
           || categoryType == GDE_ShopCategoryType.SpecialDungeon
            || categoryType == GDE_ShopCategoryType.Guild
            ;
    }

    private GDE_ShopCategoryType GetToggleCategoryType(int toggleIndex)
    {
        // Toggle indexes 0 to 2 are in on-screen order; GetToggleCategoryTypeIndex is the inverse,
        // and any other index gives None.
        switch (toggleIndex)
        {
            case 0:
                return GDE_ShopCategoryType.Arena;
            case 1:
                return GDE_ShopCategoryType.SpecialDungeon;
            case 2:
                return GDE_ShopCategoryType.Guild;
            default:
                return GDE_ShopCategoryType.None;
        }
    }

    private int GetToggleCategoryTypeIndex(GDE_ShopCategoryType curShopCategoryType)
    {
        switch (curShopCategoryType)
        {
            case GDE_ShopCategoryType.Arena:
                return 0;
            case GDE_ShopCategoryType.SpecialDungeon:
                return 1;
            case GDE_ShopCategoryType.Guild:
                return 2;
            default:
                return -1;
        }
    }

    /// <summary>
    /// A toggle of this window's group picks the category; the list follows through the category
    /// event.
    /// </summary>
    private void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _group)
    {
        // The click event is static and shared by every ToggleGroupUI, so clicks from other groups
        // are ignored.
        if (_group != toggleGroup)
            return;

        GDE_ShopCategoryType categoryType = GetToggleCategoryType(_index);
        // None or the category already shown changes nothing.
        if (categoryType != GDE_ShopCategoryType.None && categoryType != ShopMgr.Instance.curCategoryType)
            ShopMgr.Instance.ChangeCategory(categoryType);
    }

    /// <summary>
    /// A category this window has no toggle for shows its first toggle's category instead.
    /// </summary>
    private void UpdateCaregory(GDE_ShopCategoryType _category_type)
    {
        // Example: Guild maps to toggle 2, while Gold is not valid here and falls back to toggle
        // 0, Arena.
        int toggleIndex = IsValidCategoryType(_category_type) ? GetToggleCategoryTypeIndex(_category_type) : -1;
        if (toggleIndex < 0)
        {
            toggleIndex = 0;
            _category_type = GetToggleCategoryType(toggleIndex);
        }

        if (null != toggleGroup)
            toggleGroup.SetToggleOnIndex(toggleIndex);

        // The point display uses the category after the fallback, so it matches the toggle shown.
        SetActiveBtn(_category_type);

        // Not forced, so the same category is not relisted.
        if (null != shopItemGroup)
            shopItemGroup.UpdateShopItemList(_category_type, false);
    }
    #endregion
}
