using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends shop purchases and relays their results to static events.
/// </summary>
public class ShopMgr
{
	private static ShopMgr _instance = null;
	public static ShopMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ShopMgr();
			return _instance;
		}
	}

	public static event Action<int>	eventRecvShopBuy;
	public static event Action<int>	eventRecvEvnetShopBuy;
	public static event Action	eventChangedLimitItemInfo;
	public static event Action<int>	eventChangedRandomShopItem;
	public static event Action<bool>	eventAnniversoryEventShop;
	public static event Action<GDE_ShopCategoryType>	eventChangedCategory;

	public void TryShopBuy(int _shop_id, int _count)
	{
		C2S_ShopBuy req = new C2S_ShopBuy();
		req.shopId = _shop_id;
		req.count = _count;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The account's new balances and item counts come with the reply and are applied before the
	/// purchase is announced.
	/// </summary>
	public void Recv_ShopBuy(S2C_ShopBuy _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);

		if (eventRecvShopBuy != null)
			eventRecvShopBuy(_res.shopId);
	}
}
