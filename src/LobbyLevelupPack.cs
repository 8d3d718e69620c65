/*
 * Shows the level-up package from the lobby shop: its description, a scroll list of level rewards,
 * the buy button with a price or bought text, and a discount badge. SetData stores the shop entry,
 * wires the scroll list on first use and refreshes. Each refresh re-reads the reward list and
 * bought state, so a reward event or a purchase redraws the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class LobbyLevelupPack : MonoBehaviour
{
    public LocalizeString levelupPackage_Disc;
    public ScrollRect levelupPackageScrollRect;

    public Button btnBuy;
    public LocalizeString btnText;
    public GameObject discountObject;
    public Text discountText;
    public GameObject refundObj;

    /// <summary>
    /// Found once under the scroll rect's content and kept for later calls.
    /// </summary>
    ScrollContent_LevelupPackage _levelupPackageScrollContent;

    List<GDS_ClientDefine.GDS_ShopLevelUpPackage> _levelUpPackageList;

    GDS_ClientDefine.GDS_Shop _levelupPackage;
    bool _isAlreadyApply = false;

    private void OnEnable()
    {
        GameEventMgr.eventLevelupPackageReward += UpdateLevelupPackage;
    }

    private void OnDisable()
    {
        GameEventMgr.eventLevelupPackageReward -= UpdateLevelupPackage;
    }

    void OnScrollUpdateLevelupPackage(int _item_index, LevelupPackageItem _instance)
    {
        // Indices outside the list are ignored.
        if(null != _levelUpPackageList && 0 < _levelUpPackageList.Count && _item_index <= _levelUpPackageList.Count - 1 && 0 <= _item_index)
        {
            _instance.Init(_levelUpPackageList[_item_index]);
        }
    }

    public void UpdateLevelupPackage()
    {
        // Reads the list and bought state before the visible rows are redrawn.
        UpdateBtnState();

        if(null != _levelupPackageScrollContent)
        {
            _levelupPackageScrollContent.TryListUpdate();
        }
    }

    /// <summary>
    /// Shows the level-up package of the lobby shop; the list is set up on first use.
    /// </summary>
    public void SetData(GDS_ClientDefine.GDS_Shop _script)
    {
        _levelupPackage = _script;

        if (null != levelupPackage_Disc && null != _script)
            levelupPackage_Disc.SetLocaleKey(_script.InName + "_desc");

        if (null != levelupPackageScrollRect && null == _levelupPackageScrollContent)
        {
            _levelupPackageScrollContent = levelupPackageScrollRect.content.GetComponent<ScrollContent_LevelupPackage>();
            if (null != _levelupPackageScrollContent)
                _levelupPackageScrollContent.eventItemUpdate = OnScrollUpdateLevelupPackage;
        }

        UpdateLevelupPackage();
    }

    /// <summary>
    /// A bought package can't be bought again; its button says so.
    /// </summary>
    void UpdateBtnState()
    {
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
            // The badge shows only above 0%; a rate of 15 reads "15%".
            UIMgr.SetActive(discountObject, 0 < _levelupPackage.DiscountRate);
            if (null != discountText)
                discountText.text = string.Format("{0}%", _levelupPackage.DiscountRate);
        }

        if (null != _levelupPackageScrollContent)
            _levelupPackageScrollContent.TryListUpdate(_levelUpPackageList.Count, false);
    }

    public void OnClickBuy()
    {
        // Bought packages are not sent to the shop manager.
        if (!_isAlreadyApply)
            ShopMgr.Instance.TryBuy(_levelupPackage);
    }
}
