/*
 * Shows one lobby shop pack: title, description, price, a limit counter and a row of reward slots.
 * SetData clears every slot, then takes one of two paths by goods type: a daily gem pack reads its
 * gem, three reward and bonus fields and its bought period, while any other pack reads its package
 * list. The limit text shows remaining buys out of the limit, and for a daily gem pack Update
 * rewrites it every frame with the time left while a bought period is running. A purchase event
 * for this pack recounts the limit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyShopPack : MonoBehaviour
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

    public Text limitText;

    public List<ShopPackageRewardItem> packageRewardList;

    /// <summary>
    /// The shop entry being shown; its InName builds the reward description keys.
    /// </summary>
    GDS_ClientDefine.GDS_Shop _packScript;
    GDS_ClientDefine.GDS_ShopDailyGemPackage _shopScript_DailyGem;
    List<GDS_ClientDefine.GDS_ShopPackage> _shopScript_Package;

    //현재 패키지 구매할 수 있는 횟수
    int _buyCount;

    //최대 구매할 수 있는 횟수
    int _limitCount;

    /// <summary>
    /// Bought period of a daily gem pack, read again after each limit recount.
    /// </summary>
    ItemDurationData _itemDurationData;
    /// <summary>
    /// True for daily gem packs; turns on the per-frame timer in Update.
    /// </summary>
    bool _dailyGem;

    void SetReward()
    {
        // The daily gem path fills slots from the front and skips empty fields, so slot numbers
        // and key suffixes follow the filled order.
        if (null != _shopScript_DailyGem)
        {
            // Next free slot, also used for the key suffix: with no gem and only rewards 1 and 3
            // set, they land in slots 0 and 1 with keys ending _1 and _2.
            int index = 0;
            if (_shopScript_DailyGem.Gem > 0)
            {
                // packageRewardList must hold a slot for every filled field, up to five.
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)GDE_RewardType.CashGem);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _packScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(_shopScript_DailyGem.Gem.ToString());
                index++;
            }

            if (_shopScript_DailyGem.RewardType1 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType1);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _packScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(_shopScript_DailyGem.Reward1.ToString());
                index++;
            }

            if (_shopScript_DailyGem.RewardType2 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType2);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _packScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(_shopScript_DailyGem.Reward2.ToString());
                index++;
            }

            if (_shopScript_DailyGem.RewardType3 != GDE_RewardType.None)
            {
                packageRewardList[index].gameObject.SetActive(true);
                packageRewardList[index].ItemIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_shopScript_DailyGem.RewardType3);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _packScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(_shopScript_DailyGem.Reward3.ToString());
                index++;
            }

            if (_shopScript_DailyGem.PackageBonusType != GDE_PackageBonusType.None)
            {
                // Only the exp and gold bonus types map to a boost sprite; any other bonus type
                // keeps None.
                GDE_RewardType _bonusType = GDE_RewardType.None;
                if(_shopScript_DailyGem.PackageBonusType == GDE_PackageBonusType.BonusExp)
                {
                    _bonusType = GDE_RewardType.ExpUp_Boost;
                }
                else if (_shopScript_DailyGem.PackageBonusType == GDE_PackageBonusType.BonusGold)
                {
                    _bonusType = GDE_RewardType.GoldUp_Boost;
                }

                packageRewardList[index].gameObject.SetActive(true);
                // The bonus slot switches to its boost layout, hiding the item and hero parts.
                packageRewardList[index].itemReward.SetActive(false);
                packageRewardList[index].actorReward.SetActive(false);
                packageRewardList[index].boostReward.SetActive(true);
                packageRewardList[index].boostIcon.imageTarget.sprite = rewardSpriteList.GetSprite((int)_bonusType);
                packageRewardList[index].descStr.SetLocaleKey(string.Format("{0}_{1}", _packScript.InName, index + 1));
                packageRewardList[index].descStr.SetParam(_shopScript_DailyGem.PackageBonus.ToString());
                
                index++;
            }
        }
        else if (null != _shopScript_Package && 0 < _shopScript_Package.Count)
        {
            // Other packs take one slot per package entry in list order, and the slot draws the
            // entry itself.
            for (int i = 0; i < _shopScript_Package.Count; i++)
            {
                packageRewardList[i].gameObject.SetActive(true);
                packageRewardList[i].Init(_shopScript_Package[i]);
            }
        }
    }

    void ClearData()
    {
        _shopScript_DailyGem = null;
        _shopScript_Package = null;
        _dailyGem = false;
        // Every slot is cleared and hidden, so a pack with fewer rewards than the last one shows
        // no leftovers.
        for (int i = 0; i < packageRewardList.Count; i++)
        {
            packageRewardList[i].Clear();
            packageRewardList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a lobby pack: a daily gem pack lists its daily rewards and counts down its period,
    /// any other pack lists its entries.
    /// </summary>
    public void SetData(GDS_ClientDefine.GDS_Shop _script)
    {
        ClearData();

        _packScript = _script;
        if (null == _script)
            return;

        if (null != pacakageTitle)
            pacakageTitle.SetLocaleKey(_script.InName);
        if (null != packaageDisc)
            packaageDisc.SetLocaleKey(_script.InName + "_desc");

        _dailyGem = GDE_ShopGoodsType.DailyGemPackage == _script.GoodsType;
        if (_dailyGem)
        {
            _shopScript_DailyGem = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ShopDailyGemPackage>(_script.GoodsID);
            // The period is looked up by the shop entry id, not the goods id.
            _itemDurationData = ShopMgr.Instance.GetItemDurationData(_script.ID);
        }
        else
        {
            _shopScript_Package = ShopMgr.GetPackageList(_script.GoodsID);
        }

        // Price and discount widgets are filled by the shared shop helper.
        Helper_Shop.SetPackagePrice(_script, priceTextOnly, priceText, priceImage, discountObject, discountText);
        SetLimitCountText();
        SetReward();
    }

    public void OnClickBuy()
    {
        ShopMgr.Instance.TryBuy(_packScript);
    }

    /// <summary>
    /// What is left of the pack's limit; a pack without one shows no count.
    /// </summary>
    void SetLimitCountText()
    {
        // Remaining buys are the limit less those bought, never below 0: limit 5 with 2 bought
        // shows "3/5", with 7 bought "0/5"; a limit of 0 hides the text.
        _limitCount = (null != _packScript) ? ShopMgr.GetLimitCount(_packScript) : 0;
        _buyCount = (null != _packScript) ? Mathf.Max(0, _limitCount - ShopMgr.Instance.GetBuyCount(_packScript.ID)) : 0;

        if (null != limitText)
        {
            UIMgr.SetActive(limitText.gameObject, 0 < _limitCount);
            limitText.text = string.Format("{0}/{1}", _buyCount, _limitCount);
        }

        // Read again so a purchase of this pack gives the timer its new period.
        if (_dailyGem && null != _packScript)
            _itemDurationData = ShopMgr.Instance.GetItemDurationData(_packScript.ID);
    }

    /// <summary>
    /// The days and time left of a bought daily gem pack; the limit text shows it while it lasts.
    /// </summary>
    void SetDailyTimer()
    {
        if (null == _itemDurationData || null == limitText)
            return;

        // Local time is compared with endDate; once the end has passed the text is left as it was.
        System.TimeSpan remain = _itemDurationData.endDate - System.DateTime.Now;
        if (remain.Ticks <= 0)
            return;

        // 1 day, 2 h, 3 min and 4 s left reads "1d 02:03:04".
        limitText.text = string.Format("{0}d {1:00}:{2:00}:{3:00}", remain.Days, remain.Hours, remain.Minutes, remain.Seconds);
    }

    void Update()
    {
        // Runs every frame while a daily gem pack is shown.
        if(_dailyGem)
            SetDailyTimer();
    }

    void OnShopBuy(int _id)
    {
        // Events for other packs are ignored.
        if(null != _packScript && _packScript.ID == _id)
        {
            SetLimitCountText();
        }
    }

    private void OnEnable()
    {
        // Hooked only while enabled, so a hidden panel does not recount.
        ShopMgr.eventRecvShopBuy += OnShopBuy;
    }

    private void OnDisable()
    {
        ShopMgr.eventRecvShopBuy -= OnShopBuy;
    }
}
