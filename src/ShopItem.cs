/*
 * Fills one shop row from either a regular shop entry or a special dungeon entry, and keeps its
 * purchase-limit count and reset timer current. Init clears the row, then sets name, bonus, price,
 * image, limit and badge in a fixed order, because the later setters read the stored script and
 * limit fields. When ShopMgr.eventRecvShopBuy reports a buy of this row's ID, the limit (and for
 * gem goods the bonus) is redrawn. While the row has a limit, Update keeps the timer current. The
 * limit texts go to the row's own labels and to one of two ShopItem_TimeLimitGroup panels, the
 * cash one for cash gem goods.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using GDS_ClientDefine;

public partial class ShopItem : MonoBehaviour
{
	/// <summary>
	/// Used by SetTimer as the period length in minutes for weekly limits, beside 1440 for daily
	/// ones.
	/// </summary>
	private const float _maxWeeklyDay = 10080f;

	public int shopItemID { get; private set; }

	public Text textItemName;						//상품 이름

	public Text textItemBonus;                    //보너스

	public Text textItemValue;					//수량

	public Image imgItem;							//첫 번째 상품
	public Image imgItem1;						//두 번째 상품

	public Text textPrice;						//가격

	public Text textCash;							//캐시

	public Text textTitle;						//타이틀

	public Text textDailyCount;					//누적 횟수

	public Text textDesc;							//판매

	public Text textTimer;						//타이머

	public Image imgTimerBar;						//타이머

    public ShopItem_TimeLimitGroup timeLimit_Normal;    //구매 제한 (보석 외 상품 / 50 개 구매)

    public ShopItem_TimeLimitGroup timeLimit_Cash ;      //캐시 보석 상품 구매 제한 (50/100 개 구매)

    public Image imgPriceIcon;
	public GameObject actorSummonPieceImage;
	public SpriteList prefabsPriceList;

	public ItemSlotUI ItemSlotUI;

    public GameObject itemEffect;					//상품 효과

	public GameObject newImage;

	public GameObject hotImage;

	public GameObject limitImage;

	private GDE_ShopCategoryType categoryType;
	private Image _itemBGImage;
	private GameObject _limitObject;
	private GameObject _ItemParentObject;
	private GameObject _Item1ParentObject;
	private GameObject _bonusObject;

	/// <summary>
	/// True while the row has a positive limit count; only then does Update call SetTimer.
	/// </summary>
	private bool _limitItemBuy;

	private GDS_Shop _shopScript;
	private GDS_ShopSpecialDungeon _shopSpecialScript;

	private GDS_ShopDailyGemPackage _package_script;
	private ItemDurationData _itemDurationData;

	private int dailyLimit { get; set; }
	private int weeklyLimit { get; set; }

	private int monthlyLimit { get; set; }

	/// <summary>
	/// 만료 날짜
	/// </summary>
	private int _tempDay = -1, _tempMinute = -1;

	private List<GDS_Shop> _scriptList = new List<GDS_Shop>();
    // Use this for initialization

    public void Init(GDS_Shop _shop_script)
	{
		// Init runs again for other entries on the same row, so the previous entry's script, ID
		// and limits are reset first. A null script leaves the row reset but its visuals
		// unchanged.
		Clear();

		if(_shop_script == null)
		{
			return;
		}

		// The script and limit fields must be set before the setters below. SetBonus,
		// SetPriceType, SetPrice and SetLimitItem read _shopScript, and the limit key and timer
		// read dailyLimit, weeklyLimit and monthlyLimit.
		_shopScript = _shop_script;
		shopItemID = _shopScript.ID;
		categoryType = _shopScript.Category;
		dailyLimit = _shop_script.DailyLimit;
		weeklyLimit = _shopScript.WeeklyLimit;
		monthlyLimit = _shopScript.MonthlyLimit;

		SetItemName(_shopScript.InName);				//상품명
		SetBonus(_shopScript.GoodsID, _shopScript.BonusValue );					//보너스
		SetPriceType(_shopScript.PriceType);			//value type
        SetPrice(_shopScript.Price);                   //가격

		// SetItemImage hides the limit box through CloseShopImage, so it has to run before
		// SetLimitItem, which shows the box again.
		SetItemImage(_shopScript.GoodsType, _shopScript.GoodsID, _shopScript.Icon);									//상품
		SetLimitItem(_shopScript.ID, _shopScript.Category, _shopScript.GoodsType, _shopScript.WeeklyLimit);
		SetSaleType(_shopScript.SaleType);							//타입 
	}

	public void Init(GDS_ShopSpecialDungeon _shop_special_script)
	{
		Clear();

		if(_shop_special_script == null)
		{
			return;
		}

		_shopSpecialScript = _shop_special_script;
		shopItemID = _shopSpecialScript.ID;
		categoryType = _shopSpecialScript.Category;
		// Only the weekly limit is taken here, and it is also the limit count SetLimitItem uses. A
		// limited special entry is therefore always keyed and timed as weekly.
		weeklyLimit = _shopSpecialScript.WeeklyLimit;
		SetItemName(_shopSpecialScript.InName);				//상품명
		// With _shopScript null, the amount text is emptied and the bonus is hidden; SetPrice
		// likewise shows the plain price number.
		SetBonus(0, 0);										//보너스
        SetPriceType(_shopSpecialScript.PriceType);			//value type
        SetPrice(_shopSpecialScript.Price);                  //가격
		SetItemImage(_shopSpecialScript.GoodsType, _shopSpecialScript.GoodsID, _shopSpecialScript.Icon);				//상품
		SetLimitItem(_shopSpecialScript.ID, _shopSpecialScript.Category, _shopSpecialScript.GoodsType, _shopSpecialScript.WeeklyLimit);
		// Special entries get no sale badge, so all badges and the row effect are turned off.
		CloseSaleType();                                            //타입 
	}

	private void Clear()
	{
		_shopSpecialScript = null;
		_shopScript = null;
        shopItemID = 0;
		categoryType = GDE_ShopCategoryType.None;
		dailyLimit = 0;
		weeklyLimit = 0;
		monthlyLimit = 0;
	}

	/// <summary>
	/// Hides every part of the goods image: background, both item image parents, the limit box and
	/// the item slot. SetItemImage then shows only what it needs.
	/// </summary>
	private void CloseShopImage()
	{
		SetEnableItem(false);
		UIMgr.SetActive(_ItemParentObject, false);
        UIMgr.SetActive(_Item1ParentObject, false);
        UIMgr.SetActive(_limitObject, false);
		if (null != imgItem)
		{
			UIMgr.SetActive(imgItem.gameObject, false);
		}

		if(null != ItemSlotUI)
		{
			UIMgr.SetActive(ItemSlotUI.gameObject, false);
		}
	}

	//활성화
	private void SetEnableItem(bool _enable)
	{
		if (null != _itemBGImage)
		{
			_itemBGImage.enabled = _enable;
		}
	}

    private void SetPriceType(GDE_PriceType _price_type)
    {
        // Values outside the open range None..End are ignored and leave the icon as it was, so
        // GetSprite is never called with an out-of-range index.
        if (null != imgPriceIcon && null != prefabsPriceList && GDE_PriceType.None < _price_type && _price_type < GDE_PriceType.End)
        {
            if(GDE_PriceType.RealCash == _price_type)
            {
                imgPriceIcon.gameObject.SetActive(false);
            }
            else
            {
                imgPriceIcon.gameObject.SetActive(true);
                imgPriceIcon.sprite = prefabsPriceList.GetSprite((int)_price_type);
            }

            // Offer wall goods show no price icon whatever the price type. Special entries never
            // reach this check, since _shopScript is null for them.
            if(_shopScript != null && _shopScript.GoodsType.Equals(GDE_ShopGoodsType.OfferWall))
            {
                imgPriceIcon.gameObject.SetActive(false);
            }                
        }
    }

    private void SetSaleType( GDE_ShopSaleType _sale_type)
	{
		// Badges and the row effect are cleared first, so at most one badge shows and other sale
		// types show none. ShopItemGroup sets the effect after Init, so clearing it here does not
		// lose it.
		CloseSaleType();
		switch (_sale_type)
		{
			case GDE_ShopSaleType.Hot:
				UIMgr.SetActive(hotImage, true);
				break;
			case GDE_ShopSaleType.New:
				UIMgr.SetActive(newImage, true);
				break;
			case GDE_ShopSaleType.Limit:
				UIMgr.SetActive(limitImage, true);
				break;
			default:
				break;
		}
	}

	public void SetItemEffect(bool _active)
	{
		if (null != itemEffect)
		{
			UIMgr.SetActive(itemEffect, _active);
		}
	}
	private void CloseSaleType()
	{
		SetItemEffect(false);
		UIMgr.SetActive(newImage, false);
		UIMgr.SetActive(hotImage, false);
		UIMgr.SetActive(limitImage, false);
	}

	private void OnRecvShopBuy(int _id)
	{
		// Regular entries are checked first; an ID that matches neither leaves the row as it is.
		if(_shopScript != null && _shopScript.ID == _id )
		{
			SetLimitItem(_shopScript.ID, _shopScript.Category , _shopScript.GoodsType , _shopScript.WeeklyLimit );
			// Only gem goods redraw the bonus, which SetBonus hides for first-pay goods once they
			// have been bought.
			if(_shopScript.GoodsType == GDE_ShopGoodsType.Gem)
			{
				SetBonus(_shopScript.GoodsID, _shopScript.BonusValue);
			}
		}
		else if(_shopSpecialScript != null &&  _shopSpecialScript.ID == _id )
		{
			SetLimitItem(_shopSpecialScript.ID, _shopSpecialScript.Category, _shopSpecialScript.GoodsType, _shopSpecialScript.WeeklyLimit);
		}

	}

	void Update()
	{
		if(_limitItemBuy)
		{
			SetTimer();
		}
	}

    void Awake()
    {
        if (null != imgItem)
            _ItemParentObject = imgItem.transform.parent.gameObject;
        if (null != imgItem1)
            _Item1ParentObject = imgItem1.transform.parent.gameObject;
        if (null != textDailyCount)
            _limitObject = textDailyCount.transform.parent.gameObject;
        // The background is the Image on the same parent that _ItemParentObject holds;
        // SetEnableItem toggles it.
        if (null != imgItem)
            _itemBGImage = imgItem.transform.parent.GetComponent<Image>();

        if (null != textItemBonus)
            _bonusObject = textItemBonus.transform.parent.gameObject;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled row receives no buy updates.
        ShopMgr.eventRecvShopBuy += OnRecvShopBuy;
    }

    void OnDisable()
    {
        ShopMgr.eventRecvShopBuy -= OnRecvShopBuy;
    }

    private void SetLimitGroupText(string _limit , string _limit_count)
    {
        if (null == timeLimit_Normal || null == timeLimit_Cash)
            return;

        // 제한 횟수가 없으면
        if( string.IsNullOrEmpty(_limit) && string.IsNullOrEmpty(_limit_count) )
        {
            /// 일반 보상 및 현금 보상 모두 끄고 , 일반으로 설정해준다. 
            UIMgr.SetActive(timeLimit_Normal.gameObject, true);
            UIMgr.SetActive(timeLimit_Cash.gameObject, false);

            // Both panels are emptied but the normal one stays active, so a row without a limit
            // shows an empty normal panel and no limit box.
            timeLimit_Normal.Clear();
            timeLimit_Cash.Clear();
            UIMgr.SetActive(_limitObject, false);
            return;
        }

        // 해당 상품이 유료 보석 상품이면 
        if(_shopScript != null && _shopScript.GoodsType == GDE_ShopGoodsType.CashGem)
        {
            // Only one panel carries the texts while the other is emptied. SetLimitTimerText picks
            // the panel by the same goods type test.
            UIMgr.SetActive(timeLimit_Normal.gameObject, false);
            UIMgr.SetActive(timeLimit_Cash.gameObject, true);
            timeLimit_Normal.Clear();
            timeLimit_Cash.Init(_limit, _limit_count);
        }
        else
        {
            UIMgr.SetActive(timeLimit_Normal.gameObject, true);
            UIMgr.SetActive(timeLimit_Cash.gameObject, false);

            timeLimit_Normal.Init(_limit, _limit_count);
            timeLimit_Cash.Clear();
        }

         
        
    }

    private void SetLimitTimerText(string _timer)
    {
        if (null == timeLimit_Normal || null == timeLimit_Cash)
            return;

        // 해당 상품이 유료 보석 상품이면 
        if (_shopScript != null && _shopScript.GoodsType == GDE_ShopGoodsType.CashGem)
        {
            timeLimit_Cash.SetTimer(_timer);
        }
        else
        {
            timeLimit_Normal.SetTimer(_timer);
        }
    }

	/// <summary>
	/// 구매 버튼 : 게임 재화 상품은 서버에, 현금 상품은 스토어에 요청한다
	/// </summary>
	public void OnClickBuy()
	{
		if (null != _shopScript)
		{
			// 패키지 상품은 구성품 창에서 구매한다
			if (GDE_ShopGoodsType.ShopPackage == _shopScript.GoodsType || GDE_ShopGoodsType.DailyGemPackage == _shopScript.GoodsType)
			{
				// The package window reads the entry from this static field, so it is set before
				// the window opens.
				SubWindow_ShopPackage.openShopScript = _shopScript;
				UIMgr.OpenSubWindow(SubWindowType.production);
				return;
			}

			// Other regular goods, and all special dungeon goods below, go straight to
			// ShopMgr.TryBuy.
			ShopMgr.Instance.TryBuy(_shopScript);
		}
		else if (null != _shopSpecialScript)
		{
			ShopMgr.Instance.TryBuy(_shopSpecialScript);
		}
	}

	private void SetItemName(string _in_name)
	{
		if (null != textItemName)
		{
			textItemName.text = LocalizeMgr.GetLocalizeString(_in_name);
		}
	}

	/// <summary>
	/// Currency goods show their amount; a bonus shows only while it is given, so a first-pay bonus
	/// is gone once the goods were bought.
	/// </summary>
	private void SetBonus(int _goods_id, int _bonus_value)
	{
		if (null != textItemValue)
		{
			// Only gold, gem and cash gem goods of a regular entry show an amount, formatted from
			// the goods ID argument; all others get an empty text.
			bool isCurrency = null != _shopScript && (_shopScript.GoodsType == GDE_ShopGoodsType.Gold || _shopScript.GoodsType == GDE_ShopGoodsType.Gem || _shopScript.GoodsType == GDE_ShopGoodsType.CashGem);
			textItemValue.text = isCurrency ? Helper_Account.ConvertGoodsNumber(_goods_id) : string.Empty;
		}

		bool isBonus = 0 < _bonus_value;
		// Example: a bonus of 100 on a first-pay entry shows "+" and the formatted 100 until the
		// buy count for its ID rises above 0, after which it is hidden.
		if (isBonus && null != _shopScript && _shopScript.FirstPay && 0 < ShopMgr.Instance.GetBuyCount(_shopScript.ID))
		{
			isBonus = false;
		}

		UIMgr.SetActive(_bonusObject, isBonus);
		if (isBonus && null != textItemBonus)
		{
			textItemBonus.text = "+" + Helper_Account.ConvertGoodsNumber(_bonus_value);
		}
	}

	/// <summary>
	/// Real cash goods show the store's price for their billing code, the others the price number.
	/// </summary>
	private void SetPrice(int _price)
	{
		// Both texts are always written and just one is shown: the store amount for real cash,
		// otherwise the plain number. Special entries count as non-cash.
		bool isCash = null != _shopScript && GDE_PriceType.RealCash == _shopScript.PriceType;

		if (null != textPrice)
		{
			UIMgr.SetActive(textPrice.gameObject, !isCash);
			textPrice.text = Helper_Account.ConvertGoodsNumber(_price);
		}

		if (null != textCash)
		{
			UIMgr.SetActive(textCash.gameObject, isCash);
			textCash.text = isCash ? HiveSDKMgr.Instance.GetAmount(_shopScript.BillingCode, _price.ToString()) : string.Empty;
		}
	}

	private void SetItemImage(GDE_ShopGoodsType _goods_type, int _goods_id, string _icon)
	{
		// Everything is hidden first, then the background, the first image parent and the first
		// image are shown, so the second image and the item slot stay hidden.
		CloseShopImage();
		SetEnableItem(true);
		UIMgr.SetActive(_ItemParentObject, true);

		if (null != imgItem)
		{
			UIMgr.SetActive(imgItem.gameObject, true);

			UIAssetIcon icon = imgItem.GetComponent<UIAssetIcon>();
			if (null != icon)
			{
				icon.iconType = UIAssetIcon.IconType.Shop;
				icon.LoadImage(_icon);
			}
		}

		// 소환사 조각 상품 표시
		GDS_Item itemScript = (GDE_ShopGoodsType.Item == _goods_type) ? GameDataSheetManager.GetData<GDS_Item>(_goods_id) : null;
		// The summon piece mark shows only for Item goods whose item data exists and has the
		// summon fragment item type.
		UIMgr.SetActive(actorSummonPieceImage, null != itemScript && GDE_ItemType.ActorSummonFragment == itemScript.ItemType);
	}

	/// <summary>
	/// Limited goods show what is left of their limit and the time to its reset; the timer then
	/// runs every frame (Update).
	/// </summary>
	private void SetLimitItem(int _shop_id, GDE_ShopCategoryType _category_type, GDE_ShopGoodsType _goods_type, int _weekly_limit)
	{
		// Regular entries take the count from ShopMgr.GetLimitCount, and special ones their weekly
		// limit.
		int limitCount = (null != _shopScript) ? ShopMgr.GetLimitCount(_shopScript) : _weekly_limit;

		// Resetting the cached day and minute makes the SetTimer call below redraw even when the
		// remaining time matches the last drawn one.
		_tempDay = -1;
		_tempMinute = -1;
		_limitItemBuy = 0 < limitCount;

		if (!_limitItemBuy)
		{
			SetLimitGroupText(null, null);
			SetLimitTimerText(string.Empty);
			return;
		}

		// Remaining buys never go below 0. Example: limit 3 with 1 bought gives "2/3"; with 5
		// bought it gives "0/3".
		int remainCount = Mathf.Max(0, limitCount - ShopMgr.Instance.GetBuyCount(_shop_id));
		string countText = string.Format("{0}/{1}", remainCount, limitCount);

		UIMgr.SetActive(_limitObject, true);
		if (null != textDailyCount)
		{
			textDailyCount.text = countText;
		}

		SetLimitGroupText(LocalizeMgr.GetLocalizeString(GetLimitLocaleKey()), countText);
		SetTimer();
	}

	private string GetLimitLocaleKey()
	{
		// The first positive limit wins, daily before weekly before monthly; with none positive
		// the plain limit key is used.
		if (0 < dailyLimit) return "ui_shop_limit_daily";
		if (0 < weeklyLimit) return "ui_shop_limit_weekly";
		if (0 < monthlyLimit) return "ui_shop_limit_monthly";
		return "ui_shop_limit";
	}

	/// <summary>
	/// The time to the limit's reset, redrawn when its minute changes; the bar shows how much of
	/// the limit's period is left.
	/// </summary>
	private void SetTimer()
	{
		DateTime now = DateTime.Now;
		DateTime resetTime = ShopMgr.GetLimitResetTime(dailyLimit, weeklyLimit, monthlyLimit, now);
		// ShopMgr returns MaxValue when there is no reset time, so the timer text is emptied.
		if (DateTime.MaxValue == resetTime)
		{
			SetLimitTimerText(string.Empty);
			return;
		}

		TimeSpan remain = resetTime - now;
		// Only the day and minute parts are compared. The minute part changes every minute, so on
		// most Update frames the method returns here.
		if (_tempDay == remain.Days && _tempMinute == remain.Minutes)
		{
			return;
		}

		_tempDay = remain.Days;
		_tempMinute = remain.Minutes;

		// Example: 2 days 3 hours 5 minutes left gives "2d 03:05", and 3 hours 5 minutes gives
		// "03:05".
		string timer = (0 < remain.Days)
			? string.Format("{0}d {1:00}:{2:00}", remain.Days, remain.Hours, remain.Minutes)
			: string.Format("{0:00}:{1:00}", remain.Hours, remain.Minutes);

		SetLimitTimerText(timer);
		if (null != textTimer)
		{
			textTimer.text = timer;
		}

		if (null != imgTimerBar)
		{
			// The period is 1440 minutes for daily limits, the weekly constant for weekly ones,
			// and otherwise the days of the current month times 1440 (43200 for a 30-day month).
			// Example: a daily limit with 6 hours left fills 360/1440 = 0.25.
			float periodMinutes = (0 < dailyLimit) ? 1440f : (0 < weeklyLimit) ? _maxWeeklyDay : DateTime.DaysInMonth(now.Year, now.Month) * 1440f;
			imgTimerBar.fillAmount = Mathf.Clamp01((float)remain.TotalMinutes / periodMinutes);
		}
	}
}
