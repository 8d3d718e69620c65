/*
 * Sub window for the temple's two packages, each offering two shop products. On open it picks the
 * shop rows and season type from the static _packageType and sets the localized title and text. It
 * shows the running season's period, loads the product images or greys out a missing product, then
 * writes each product's remaining buy count. The counts are refreshed whenever TempleMgr raises
 * its summon list update while the window is enabled. The buy buttons pass the loaded shop rows to
 * ShopMgr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class TemplePackage : SubWindow
{


    /// <summary>
    /// Shop sheet rows loaded as the two products of the special package.
    /// </summary>
    private const int SPECIAL_SHOP_1_ID = 26;
    private const int SPECIAL_SHOP_2_ID = 27;

    /// <summary>
    /// Shop sheet rows loaded as the two products of the monthly package.
    /// </summary>
    private const int MONTHLY_SHOP_1_ID = 28;
    private const int MONTHLY_SHOP_2_ID = 29;

    /// <summary>
    /// Static, so it keeps its value between openings and can be set before the open process runs.
    /// </summary>
    public static PackageType _packageType;

    public Text packageTitle;
    public Text packageDesc;

    public Text packageLimite;
    public Text packageLimite1;
    public Text packageLimite2;

    public Image imgShop_1;
    public Image imgShop_2;
    public Button buyButton1;
    public Button buyButton2;

    public GameObject btnSpecialSummonActorList;
    public GameObject refundGroup;

    private GDS_ClientDefine.GDS_Shop _shop_1;
    private GDS_ClientDefine.GDS_Shop _shop_2;

    protected override SubWindowType GetWindowType() { return SubWindowType.templePackage; }

    protected override void InitWindow()
    {

    }

    //--------------------------------------
    // virtual function.
    //--------------------------------------

    protected override IEnumerator OnProcess_Open()
    {
        // The package type is the one the opener set: the monthly package comes with the fragment
        // summon hero list, any other is the season package.
        if (_packageType != PackageType.Monthly)
        {
            // Every value other than Monthly becomes Special, so the switch below always takes one
            // of its two cases and the localize keys are built from one of two names.
            _packageType = PackageType.Special;
        }
        GDS_ClientDefine.GDS_ShopSeason data = null;
        switch (_packageType)
        {
            case PackageType.Special:
                // The special package hides the hero list button and the refund group; the monthly
                // case shows the button and leaves the refund group as it was.
                btnSpecialSummonActorList.SetActive(false);
                refundGroup.SetActive(false);

                //첫번째 상품 아이콘.
                _shop_1 = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(SPECIAL_SHOP_1_ID);
                _shop_2 = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(SPECIAL_SHOP_2_ID);
                data = FindSeason(GDE_ShopSeasonType.SpecialPack);
                break;
            case PackageType.Monthly:
                btnSpecialSummonActorList.SetActive(true);

                //첫번쨰 상품 파편 소개 아이콘.
                _shop_1 = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(MONTHLY_SHOP_1_ID);
                _shop_2 = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(MONTHLY_SHOP_2_ID);
                data = FindSeason(GDE_ShopSeasonType.MonthlyPack);
                break;
            default:
                break;
        }

        // Keys are built from the enum name, e.g. "ui_temple_package_Monthly" and
        // "ui_temple_package_Monthly_desc".
        packageTitle.text = LocalizeMgr.GetLocalizeString("ui_temple_package_" + _packageType);
        packageDesc.text = LocalizeMgr.GetLocalizeString("ui_temple_package_" + _packageType + "_desc");

        System.DateTime startTime, endTime;
        // The period is written only when at least one product exists, a season is running and
        // both times parse; otherwise the text keeps what it held before.
        if ((_shop_1 != null || _shop_2 != null) && data != null && System.DateTime.TryParse(data.StartTime, out startTime) && System.DateTime.TryParse(data.EndTime, out endTime))
        {
            // Only month and day are passed to the localized format, so the year is not shown.
            packageLimite.text = LocalizeMgr.GetLocalizeString("ui_temple_package_period", startTime.Month.ToString(), startTime.Day.ToString(), endTime.Month.ToString(), endTime.Day.ToString());
        }

        if(_shop_1 != null)
        {
            LoadShopImage(imgShop_1, _shop_1.Icon);
        }
        else
        {
            // A missing first product disables its button only in the special package; in the
            // monthly package the button keeps its state.
            if (_packageType != PackageType.Monthly)
            {
                buyButton1.interactable = false;
            }
            // A missing product is drawn at 20% opacity, with a fixed localized text in place of
            // its count.
            imgShop_1.color = new Color(1, 1, 1, 0.2f);
            packageLimite1.text = LocalizeMgr.GetLocalizeString("1107");
        }

        //두번째 상품 아이콘.
        if (_shop_2 != null)
        {
            LoadShopImage(imgShop_2, _shop_2.Icon);
        }
        else
        {
            buyButton2.interactable = false;
            imgShop_2.color = new Color(1, 1, 1, 0.2f);
            packageLimite2.text = LocalizeMgr.GetLocalizeString("1107");
        }

        // Runs after the grey-out. SetBuyCount returns at once for a missing product, so only
        // loaded products get their text and button state from the buy count.
        UpdateBuyCount();
        yield return null;
    }

    /// <summary>
    /// The season row of the type running now; null when none is.
    /// </summary>
    private static GDS_ClientDefine.GDS_ShopSeason FindSeason(GDE_ShopSeasonType _season_type)
    {
        // Local time, compared against times parsed with the current culture. Start is inclusive
        // and end exclusive, so a season ending at 00:00 on a day is over at that moment.
        System.DateTime now = System.DateTime.Now;
        // Returns the first match in the reader's value order, so overlapping seasons of one type
        // give whichever comes first there.
        foreach (GDS_ClientDefine.GDS_ShopSeason season in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopSeasonMgr>().DataList.Values)
        {
            System.DateTime startTime, endTime;
            if (season.SeasonType == _season_type && System.DateTime.TryParse(season.StartTime, out startTime) && System.DateTime.TryParse(season.EndTime, out endTime)
                && startTime <= now && now < endTime)
                return season;
        }
        return null;
    }

    private static void LoadShopImage(Image _image, string _icon)
    {
        // Images without a UIAssetIcon are left as they are.
        UIAssetIcon icon = _image.GetComponent<UIAssetIcon>();
        if (null != icon)
        {
            icon.iconType = UIAssetIcon.IconType.Shop;
            icon.LoadImage(_icon);
        }
    }

    /// <summary>
    /// Each product shows what is left of its limit; a sold out one can't be bought.
    /// </summary>
    private void UpdateBuyCount()
    {
        SetBuyCount(_shop_1, packageLimite1, buyButton1);
        SetBuyCount(_shop_2, packageLimite2, buyButton2);
    }

    private static void SetBuyCount(GDS_ClientDefine.GDS_Shop _shop, Text _limit_text, Button _buy_button)
    {
        if (null == _shop)
            return;

        int limitCount = ShopMgr.GetLimitCount(_shop);
        if (null != _limit_text)
            _limit_text.text = (0 < limitCount) ? string.Format("{0}/{1}", Mathf.Max(0, limitCount - ShopMgr.Instance.GetBuyCount(_shop.ID)), limitCount) : string.Empty;
        if (null != _buy_button)
            _buy_button.interactable = !ShopMgr.Instance.IsSoldOut(_shop.ID, limitCount);
    }

    public void OnClickBuy1()
    {
        ShopMgr.Instance.TryBuy(_shop_1);
    }

    public void OnClickBuy2()
    {
        ShopMgr.Instance.TryBuy(_shop_2);
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    private void OnEnable()
    {
        // Lets the counts refresh while the window is open; removed in OnDisable because the event
        // is static.
        TempleMgr.eventUpdateActorSummonList += UpdateBuyCount;
    }

    private void OnDisable()
    {
        TempleMgr.eventUpdateActorSummonList -= UpdateBuyCount;
    }
}
