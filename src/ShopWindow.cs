/*
 * Main shop window whose toggles pick the shop category and whose ShopItemGroup lists that
 * category's goods. Clicks go to ShopMgr.ChangeCategory, and the toggle and list follow through
 * ShopMgr.eventChangedCategory, so the window shows whatever category ShopMgr reports. On open it
 * subscribes and draws the manager's current category; on close it unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public partial class ShopWindow : MainWindow
{
    public ToggleGroupUI toggleGroup;
    public ShopItemGroup shopItemGroup; //상용구매 상품 리스트
    public GameObject refundObj;

    protected override WindowType GetWindowType()
    {
        return WindowType.shop;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }

    protected override void InitWindow()
	{
		if (null != shopItemGroup)
		{
			// Wires the list's scroll callback once, before any category is shown.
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
        // Draws the current category at once instead of waiting for the event.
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

    #region 토글

    private bool IsValidCategoryType(GDE_ShopCategoryType categoryType)
    {
        // None passes this check but maps to -1, and Special does not pass. UpdateCaregory sends
        // both to toggle 0.
        return categoryType == GDE_ShopCategoryType.None
            || categoryType == GDE_ShopCategoryType.Contract
            || categoryType == GDE_ShopCategoryType.Growth
            || categoryType == GDE_ShopCategoryType.Gem
            || categoryType == GDE_ShopCategoryType.Gold
            || categoryType == GDE_ShopCategoryType.RunePack;
    }

    private GDE_ShopCategoryType GetToggleCategoryType(int toggleIndex)
    {
        // Toggle indexes 0 to 5 are in on-screen order; GetToggleCategoryTypeIndex is the inverse,
        // and any other index gives None.
        switch (toggleIndex)
        {
            case 0:
                return GDE_ShopCategoryType.Special;
            case 1:
                return GDE_ShopCategoryType.Contract;
            case 2:
                return GDE_ShopCategoryType.Growth;
            case 3:
                return GDE_ShopCategoryType.Gem;
            case 4:
                return GDE_ShopCategoryType.Gold;
            case 5:
                return GDE_ShopCategoryType.RunePack;
            default:
                return GDE_ShopCategoryType.None;
        }
    }

    private int GetToggleCategoryTypeIndex(GDE_ShopCategoryType curShopCategoryType)
    {
        switch (curShopCategoryType)
        {
            case GDE_ShopCategoryType.Special:
                return 0;
            case GDE_ShopCategoryType.Contract:
                return 1;
            case GDE_ShopCategoryType.Growth:
                return 2;
            case GDE_ShopCategoryType.Gem:
                return 3;
            case GDE_ShopCategoryType.Gold:
                return 4;
            case GDE_ShopCategoryType.RunePack:
                return 5;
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
        // are ignored here.
        if (_group != toggleGroup)
            return;

        GDE_ShopCategoryType categoryType = GetToggleCategoryType(_index);
        // Clicking the category already shown changes nothing.
        if (categoryType != GDE_ShopCategoryType.None && categoryType != ShopMgr.Instance.curCategoryType)
            ShopMgr.Instance.ChangeCategory(categoryType);
    }

    /// <summary>
    /// A category this window has no toggle for shows its first toggle's category instead.
    /// </summary>
    private void UpdateCaregory(GDE_ShopCategoryType _category_type)
    {
        // Example: Gold passes and maps to toggle 4, while a category without a toggle falls back
        // to toggle 0, Special.
        int toggleIndex = IsValidCategoryType(_category_type) ? GetToggleCategoryTypeIndex(_category_type) : -1;
        if (toggleIndex < 0)
        {
            toggleIndex = 0;
            _category_type = GetToggleCategoryType(toggleIndex);
        }

        if (null != toggleGroup)
            toggleGroup.SetToggleOnIndex(toggleIndex);

        // Not forced, so showing the same category again leaves the list as it is.
        if (null != shopItemGroup)
            shopItemGroup.UpdateShopItemList(_category_type, false);
    }
    #endregion
}
