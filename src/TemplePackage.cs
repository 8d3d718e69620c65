using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class TemplePackage : SubWindow
{


    /// <summary>
    /// Shop IDs for the two season package products.
    /// </summary>
    private const int SPECIAL_SHOP_1_ID = 26;
    private const int SPECIAL_SHOP_2_ID = 27;

    /// <summary>
    /// Shop IDs for the two monthly products, used with the fragment summon action.
    /// </summary>
    private const int MONTHLY_SHOP_1_ID = 28;
    private const int MONTHLY_SHOP_2_ID = 29;

    /// <summary>
    /// The field is static, so the package type chosen by the last window opened is shared across
    /// all instances.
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

        // The package type is taken from whether a fragment summon action is attached to this
        // window.
        if (gameObject.GetComponent<TempleAction_ActorFragmentSummon>() != null)
        {
            _packageType = PackageType.ActorFragmentSummon;
        }
        else
        {
            _packageType = PackageType.Default;
        }
        GDS_ClientDefine.GDS_ShopSeason data = null;
        switch (_packageType)
        {
            case PackageType.Default:
                packageTitle.text = LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[450].NameStrID);
                packageDesc.text = LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[450].DescStrID);
                btnSpecialSummonActorList.SetActive(false);
                refundGroup.SetActive(false);

                //첫번째 상품 아이콘.
                _shop_1 = GameInfo.instance.GetShopData(SPECIAL_SHOP_1_ID);
                _shop_2 = GameInfo.instance.GetShopData(SPECIAL_SHOP_2_ID);
                data = GameInfo.instance.Shop_Season;
                // The sale period is shown only when at least one product and its season record
                // exist. Its format receives start month, start day, end month and end day.
                if((_shop_1 != null || _shop_2 != null) && data != null)
                {
                    packageLimite.text = string.Format(LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[482].NameStrID)
                    ,data.StartTime.Month,data.StartTime.Day, data.EndTime.Month, data.EndTime.Day);
                }
                break;
            case PackageType.ActorFragmentSummon:
                packageTitle.text = LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[451].NameStrID);
                packageDesc.text = LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[451].DescStrID);
                btnSpecialSummonActorList.SetActive(true);

                //첫번쨰 상품 파편 소개 아이콘.
                _shop_1 = GameInfo.instance.GetShopData(MONTHLY_SHOP_1_ID);
                _shop_2 = GameInfo.instance.GetShopData(MONTHLY_SHOP_2_ID);
                data = GameInfo.instance.Shop_Monthly;
                if((_shop_1 != null || _shop_2 != null) && data != null)
                {
                    packageLimite.text = string.Format(LocalizeTable.instance.GetLocalizeData(ChunkType.ProductText, GameInfo.instance.GameTable.EffectDatas[482].NameStrID)
                        , data.StartTime.Month, data.StartTime.Day, data.EndTime.Month, data.EndTime.Day);
                }
                break;
            default:
                break;
        }
        // A missing product disables its buy button and shows a dimmed icon at 20% alpha with
        // replacement text.
        if(_shop_1 != null)
        {
            StartCoroutine(UIHelper.ImageSpriteLoad(imgShop_1, _shop_1.Resource));
        }
        else
        {
            // In the fragment package the first button stays interactable even without product
            // data.
            if (_packageType != PackageType.ActorFragmentSummon)
            {
                buyButton1.interactable = false;
            }
            CommonTools.SetSpriteColor(imgShop_1.gameObject, new Color(1, 1, 1, 0.2f));
            packageLimite1.text = LocalizeTable.instance.GetLocalizeData(1107);
        }

        //두번째 상품 아이콘.
        if (_shop_2 != null)
        {
            StartCoroutine(UIHelper.ImageSpriteLoad(imgShop_2, _shop_2.Resource));
        }
        else
        {
            buyButton2.interactable = false;
            CommonTools.SetSpriteColor(imgShop_2.gameObject, new Color(1, 1, 1, 0.2f));
            packageLimite2.text = LocalizeTable.instance.GetLocalizeData(1107);
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    /// <summary>
    /// Buy counts refresh whenever the temple manager reports a summon-list change.
    /// </summary>
    private void OnEnable()
    {
        TempleMgr.eventUpdateActorSummonList += UpdateBuyCount;
    }

    private void OnDisable()
    {
        TempleMgr.eventUpdateActorSummonList -= UpdateBuyCount;
    }
}
