/*
 * Sub-window showing a hero purchase or a hero item purchase. The caller fills the static buyInfo
 * through one of the SetData overloads. Opening picks one of three panels (hero, hero item, summon
 * fragment) and sets it up from the random shop info or from the price and sheet row, depending on
 * the calling window. While open, it closes itself on a purchase reply, a limited-item change or a
 * random shop change.
 */
using UnityEngine;
using System.Collections;

public partial class SubWindow_BuyActorInfo : SubWindow
{
	public struct BuyActorData
	{
		public WindowType winType;							//밀리스토어 랜덤 연계!! 윈도우 타입에 따라
		public RandomShopItemInfo shopDataInfo;				//호출된 윈도우 타입이 밀리스토어일때!
		public GDE_PriceType priceType;
		public int price;
		public GDS_ClientDefine.GDS_Actor actorScript;
		public GDS_ClientDefine.GDS_Item itemScript;

		public void SetData(WindowType _win_type, RandomShopItemInfo _shop_info)
		{
			// Every overload clears first, so fields from an earlier purchase do not carry into
			// this one.
			Clear();

			winType = _win_type;
			shopDataInfo = _shop_info;
		}
		public void SetData(WindowType _win_type, GDE_PriceType _price_type, int _price, GDS_ClientDefine.GDS_Actor _actor_script)
		{
			Clear();
			
			winType = _win_type;
			priceType = _price_type;
			price = _price;
			actorScript = _actor_script;
		}
		public void SetData(WindowType _win_type, GDE_PriceType _price_type, int _price, GDS_ClientDefine.GDS_Item _item_script)
		{
			Clear();
			
			winType = _win_type;
			priceType = _price_type;
			price = _price;
			itemScript = _item_script;
		}
		public void SetData(WindowType _win_type, GDE_PriceType _price_type, int _price, GDS_ClientDefine.GDS_Item _item_script , RandomShopItemInfo _shop_info)
		{
			Clear();
			
			winType = _win_type;
			priceType = _price_type;
			price = _price;
			itemScript = _item_script;
			shopDataInfo = _shop_info;
		}

		public void Clear()
		{
			winType = WindowType.none;
			shopDataInfo.Clear();
			priceType = GDE_PriceType.None;
			price = 0;
			actorScript = null;
			itemScript = null;
		}
	}

	/// <summary>
	/// Static payload set before opening; whether itemScript is set decides the panel.
	/// </summary>
	public static BuyActorData buyInfo;

	public RandomShopActorInfoUI buyActorInfo;
	public RandomShopActorInfoUI buyActorItemInfo;
	public RandomShopActorInfoUI buyScrollItemInfo;	//액터 소환 서머너 조각

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.buyActorInfo;
	}
	
	protected override void InitWindow()
	{
	}
	
	protected override IEnumerator OnProcess_Open()
	{
		// All three panels must be assigned for any panel to be set up, but the events below are
		// subscribed either way.
		if(null != buyActorInfo && null != buyActorItemInfo && null != buyScrollItemInfo)
		{
			// A set item row means an item purchase; otherwise the hero panel is used.
			bool _IsItem = buyInfo.itemScript == null ? false : true;

			buyActorInfo.gameObject.SetActive(!_IsItem);

			if(_IsItem){
				// Summon fragments use their own panel, and other items use the hero item panel.
				bool _isScrollItem = buyInfo.itemScript.ItemType == GDE_ItemType.ActorSummonFragment;

				buyActorItemInfo.gameObject.SetActive(!_isScrollItem);
				buyScrollItemInfo.gameObject.SetActive(_isScrollItem);
			} else {
				buyActorItemInfo.gameObject.SetActive(false);
				buyScrollItemInfo.gameObject.SetActive(false);
			}
			
			// Any other window type shows the chosen panel without initialising it.
			switch(buyInfo.winType)
			{
				case WindowType.randomShop:
				// In the random shop, every panel takes the shop info, and item panels also get
				// the price and row.
				if(!_IsItem) 
				{
					buyActorInfo.Init(buyInfo.shopDataInfo);
				}
				else if(_IsItem)
				{
					// activeSelf tells which item panel was chosen above.
					if (buyActorItemInfo.gameObject.activeSelf) {
						buyActorItemInfo.Init(buyInfo.shopDataInfo);
						buyActorItemInfo.InitActorPragment(buyInfo.priceType, buyInfo.price, buyInfo.itemScript);
					} else {
						buyScrollItemInfo.Init(buyInfo.shopDataInfo);
						buyScrollItemInfo.InitActorPragment(buyInfo.priceType, buyInfo.price, buyInfo.itemScript);
					}
				}
				break;
				
				// In the regular shop there is no shop info, only the price and the sheet row.
				case WindowType.shop:
				if(!_IsItem)
				{
					buyActorInfo.Init(buyInfo.priceType,buyInfo.price, buyInfo.actorScript);
				}
				else if(_IsItem)
				{
					if (buyActorItemInfo.gameObject.activeSelf) {
						buyActorItemInfo.InitActorPragment(buyInfo.priceType, buyInfo.price, buyInfo.itemScript);
					} else {
						buyScrollItemInfo.InitActorPragment(buyInfo.priceType, buyInfo.price, buyInfo.itemScript);
					}
				}
				break;
			}

        }
		//밀리스토어 제품 구매후 날라오는 이벤트
		ShopMgr.eventRecvShopBuy += OnRecvShopBuy;
		ShopMgr.eventChangedLimitItemInfo += OnChangedLimitItemInfo;
		ShopMgr.eventChangedRandomShopItem += ChangedRandomShopItem;
		yield return null;
	}

	/// <summary>
	/// Removes what OnProcess_Open subscribes.
	/// </summary>
	protected override IEnumerator OnProcess_Close()
	{
		ShopMgr.eventRecvShopBuy -= OnRecvShopBuy;
		ShopMgr.eventChangedLimitItemInfo -= OnChangedLimitItemInfo;
		ShopMgr.eventChangedRandomShopItem -= ChangedRandomShopItem;
		yield return null;
	}
	
	/// <summary>
	/// Each of these events closes the window, whatever its argument.
	/// </summary>
	void ChangedRandomShopItem(int _index)
	{
		CloseWindow();
	}

	void OnRecvShopBuy(int _id)
	{
		CloseWindow();
	}

	void OnChangedLimitItemInfo()
	{
		CloseWindow();
	}

}
