/*
 * Shows one shop package before purchase, with its title, description, price and one row per
 * reward. The window closes after a buy result for this package or on cancel. The static
 * openShopScript is read on open. A daily gem package takes its rewards from its daily gem sheet
 * row, and every other package takes them from ShopMgr's package list. The reward rows are hidden
 * in InitWindow and again on close after being cleared, and only the rows that SetReward fills are
 * shown.
 */
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class SubWindow_ShopPackage : SubWindow
{
    public LocalizeString pacakageTitle;
    public LocalizeString packaageDisc;
    public Image packageImage;
    public SpriteList rewardSpriteList;
    public Text priceTextOnly;
    public Text priceText;
    public Image priceImage;
    public GameObject discountObject;
    public Text discountText;
    public List<ShopPackageRewardItem> packageRewardList;

    /// <summary>
    /// The package on show, used both for the buy request and to match buy results by ID.
    /// </summary>
    private GDS_ClientDefine.
    GDS_Shop _shopScript;
    /// <summary>
    /// SetData assigns only one of these two fields, depending on the goods type, and both are
    /// cleared on close.
    /// </summary>
    private GDS_ClientDefine.GDS_ShopDailyGemPackage _shopScript_DailyGem;
    private List<GDS_ClientDefine.GDS_ShopPackage> _shopScript_Package;

    /// <summary>
    /// The package goods the window shows; set before it opens.
    /// </summary>
    public static GDS_ClientDefine.GDS_Shop openShopScript;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.production;
    }

    protected override void InitWindow()
    {
        for (int i = 0; i < packageRewardList.Count; i++)
        {
            packageRewardList[i].gameObject.SetActive(false);
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        // Read from the static field each time the window opens, and not cleared here.
        SetData(openShopScript);
        // Subscribed on open and removed in OnProcess_Close.
        ShopMgr.eventRecvShopBuy += OnRecvShopBuy;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        for (int i = 0; i < packageRewardList.Count;i++)
        {
            packageRewardList[i].Clear();
            packageRewardList[i].gameObject.SetActive(false);
        }
        _shopScript_DailyGem = null;
        _shopScript_Package = null;
        ShopMgr.eventRecvShopBuy -= OnRecvShopBuy;
        yield return null;
    }

    private void SetReward()
    {
        if (null != _shopScript_DailyGem)
        {
            // index counts the rows filled so far, so each reward takes the next free row and its
            // locale key ends in index+1. For example, with gem 0 and reward types 1 and 2 set,
            // rows 0 and 1 are filled with keys InName_1 and InName_2.
            int index = 0;
            // Gems are shown only when the amount is positive, and they use the CashGem sprite.
            if (_shopScript_DailyGem.Gem > 0)
            {
                packageRewardList[index].gameObject.SetActive(true);
                // The sprite list is indexed by the reward type's numeric value.
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)GDE_RewardType.CashGem);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _shopScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(new string[] { _shopScript_DailyGem.Gem.ToString() });

                index++;
            }

            if (_shopScript_DailyGem.RewardType1 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType1);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _shopScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(new string[] { _shopScript_DailyGem.Reward1.ToString() });

                index++;
            }

            if (_shopScript_DailyGem.RewardType2 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType2);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _shopScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(new string[] { _shopScript_DailyGem.Reward2.ToString() });

                index++;
            }

            if (_shopScript_DailyGem.RewardType3 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType3);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _shopScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(new string[] { _shopScript_DailyGem.Reward3.ToString() });

                index++;
            }

            // packageRewardList needs one row for each reward shown, which is at most five in this
            // branch.
            if (_shopScript_DailyGem.PackageBonusType != GDE_PackageBonusType.None)
            {
                // Any bonus type other than exp or gold keeps None as the sprite index.
                GDE_RewardType bonusType = GDE_RewardType.None;
                if (_shopScript_DailyGem.PackageBonusType == GDE_PackageBonusType.BonusExp)
                {
                    bonusType = GDE_RewardType.ExpUp_Boost;
                }
                else if (_shopScript_DailyGem.PackageBonusType == GDE_PackageBonusType.BonusGold)
                {
                    bonusType = GDE_RewardType.GoldUp_Boost;
                }


                packageRewardList[index].gameObject.SetActive(true);
                // The bonus row uses the boost layout, so its item and actor parts are hidden.
                packageRewardList[index].itemReward.SetActive(false);
                packageRewardList[index].actorReward.SetActive(false);
                packageRewardList[index].boostReward.SetActive(true);
                packageRewardList[index].boostIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)bonusType);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _shopScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(new string[] { _shopScript_DailyGem.PackageBonus.ToString() });

                index++;
            }
        }
        else if (null != _shopScript_Package && _shopScript_Package.Count > 0)
        {
            for (int i = 0; i < _shopScript_Package.Count; i++)
            {
                packageRewardList[i].gameObject.SetActive(true);
                packageRewardList[i].Init(_shopScript_Package[i]);
            }
        }
    }

    /// <summary>
    /// A daily gem package lists its daily rewards, any other package its entries.
    /// </summary>
    private void SetData(GDS_ClientDefine.GDS_Shop _script)
    {
        _shopScript = _script;
        // A null script leaves the title, price and rows untouched, and because _shopScript is
        // then null, buy results never close the window.
        if (null == _script)
            return;

        if (null != pacakageTitle)
            pacakageTitle.SetLocaleKey(_script.InName);
        if (null != packaageDisc)
            packaageDisc.SetLocaleKey(_script.InName + "_desc");

        if (GDE_ShopGoodsType.DailyGemPackage == _script.GoodsType)
            _shopScript_DailyGem = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ShopDailyGemPackage>(_script.GoodsID);
        else
            _shopScript_Package = ShopMgr.GetPackageList(_script.GoodsID);

        // Price and discount display come from the shop row through Helper_Shop.
        Helper_Shop.SetPackagePrice(_script, priceTextOnly, priceText, priceImage, discountObject, discountText);
        SetReward();
    }

    public void OnClickBuy()
    {
        // Sends the buy request, and the window stays open until OnRecvShopBuy sees this package's
        // ID.
        ShopMgr.Instance.TryBuy(_shopScript);
    }

    public void OnClickCancel()
    {
        CloseWindow();
    }

    private void OnRecvShopBuy(int _id)
    {
        // Buy results for other goods are ignored.
        if (null != _shopScript && _shopScript.ID == _id)
            CloseWindow();
    }

    protected override void OnEscapeProcess()
    {
        // Pressing escape acts the same as Cancel.
        OnClickCancel();
    }
}
