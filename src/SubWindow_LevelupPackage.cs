/*
 * Window listing level-up package rewards with a buy button for the level-up package shop entry.
 * InitWindow links the scroll content's item callback and reads the shop entry. Opening subscribes
 * to the reward event and refreshes, and closing unsubscribes. Each refresh fetches the reward
 * list and the bought state again, updates the buy button, price and discount, then asks the
 * scroll content to rebuild its rows, which calls OnScrollUpdateLevelupPackage to fill each row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_LevelupPackage : SubWindow
{
    public LocalizeString levelupPackage_Disc;
    public ScrollRect levelupPackageScrollRect;
    public Button btnBuy;
    public LocalizeString btnText;

    public GameObject discountObject;
    public Text discountText;
    public GameObject refundObj = null;

    private ScrollContent_LevelupPackage _levelupPackageScrollContent = null;

    private List<GDS_ClientDefine.GDS_ShopLevelUpPackage> _levelUpPackageList;
    private GDS_ClientDefine.GDS_Shop _levelupPackage;

    private bool _isAlreadyApply = false;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.levelupPack;
    }

    protected override void InitWindow()
    {
        // Looked up only once; later InitWindow calls keep the existing content and callback.
        if (null != levelupPackageScrollRect && null == _levelupPackageScrollContent)
        {
            _levelupPackageScrollContent = levelupPackageScrollRect.content.GetComponent<ScrollContent_LevelupPackage>();
            if (null != _levelupPackageScrollContent)
            {
                _levelupPackageScrollContent.eventItemUpdate = OnScrollUpdateLevelupPackage;
            }
        }

        _levelupPackage = GameEventMgr.GetLevelupPackageShop();
        if (null != levelupPackage_Disc && null != _levelupPackage)
            levelupPackage_Disc.SetLocaleKey(_levelupPackage.InName + "_desc");
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes, then shows the packages.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        GameEventMgr.eventLevelupPackageReward += UpdateLevelupPackage;
        UpdateLevelupPackage();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        GameEventMgr.eventLevelupPackageReward -= UpdateLevelupPackage;
        yield return null;

    }

    private void OnScrollUpdateLevelupPackage(int _item_index, LevelupPackageItem _instance)
    {
        // Skips indexes outside the list, e.g. with 5 packages only indexes 0 to 4 reach Init.
        if(_levelUpPackageList != null 
            && _levelUpPackageList.Count > 0 
            && _item_index <= _levelUpPackageList.Count -1
            && 0 <= _item_index)
            _instance.Init(_levelUpPackageList[_item_index]);
    }

    public void OnClickRefund()
    {
        Application.OpenURL("http://terms.withhive.com/terms/policy/view/M31");
    }

    /// <summary>
    /// Called on open and on every level-up package reward event while the window is open.
    /// </summary>
    public void UpdateLevelupPackage()
    {
        UpdateBtnState();

        if (null != _levelupPackageScrollContent)
            _levelupPackageScrollContent.TryListUpdate();
    }

    /// <summary>
    /// A bought package can't be bought again; its button says so.
    /// </summary>
    private void UpdateBtnState()
    {
        // Fetched again on every update so row callbacks read the list as it stands after a reward
        // event.
        _levelUpPackageList = GameEventMgr.Instance.GetLevelupPackageList();
        _isAlreadyApply = GameEventMgr.IsLevelupPackageBought();

        if (null != btnBuy)
            btnBuy.interactable = !_isAlreadyApply && null != _levelupPackage;

        if (null != btnText)
        {
            if (_isAlreadyApply || null == _levelupPackage)
                btnText.SetLocaleKey("ui_levelup_package_apply");
            else
                btnText.SetCustomText(GDE_PriceType.RealCash == _levelupPackage.PriceType
                    ? HiveSDKMgr.Instance.GetAmount(_levelupPackage.BillingCode, _levelupPackage.Price.ToString())
                    : Helper_Account.ConvertGoodsNumber(_levelupPackage.Price));
        }

        if (null != _levelupPackage)
        {
            // The badge appears only when the rate is above 0; the text shows a rate of 15 as
            // "15%".
            UIMgr.SetActive(discountObject, 0 < _levelupPackage.DiscountRate);
            if (null != discountText)
                discountText.text = string.Format("{0}%", _levelupPackage.DiscountRate);
        }

        if (null != _levelupPackageScrollContent)
            _levelupPackageScrollContent.TryListUpdate(_levelUpPackageList.Count, false);
    }

    public void OnClickBuy()
    {
        // Uses the bought flag stored by the last UpdateBtnState.
        if (!_isAlreadyApply)
            ShopMgr.Instance.TryBuy(_levelupPackage);
    }
}
