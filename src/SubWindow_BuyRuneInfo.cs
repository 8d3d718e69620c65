/*
 * Sub-window showing a rune offered by the random shop. The caller sets the static buyInfo.
 * Opening passes its shop info to the rune panel, and any random shop change while open closes the
 * window.
 */
using UnityEngine;
using System.Collections;

public class SubWindow_BuyRuneInfo : SubWindow
{
	public struct BuyRuneData
	{
		public WindowType winType;			//밀리스토어 랜덤 연계!! 윈도우 타입에 따라
		public RandomShopItemInfo shopDataInfo;		//호출된 윈도우 타입이 밀리스토어일때!
		
		public void SetData(WindowType _win_type, RandomShopItemInfo _shop_info)
		{
			// Nothing is cleared here because both fields are always overwritten.
			winType = _win_type;
			shopDataInfo = _shop_info;
		}
	}

	public static BuyRuneData buyInfo;

	public RandomShopRuneInfoUI buyRuneInfo;
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.buyRuneInfo;
	}
	
	protected override void InitWindow()
	{
	}
	
	protected override IEnumerator OnProcess_Open()
	{
		if(null != buyRuneInfo)
		{
			buyRuneInfo.Init(buyInfo.shopDataInfo);
		}
		
		ShopMgr.eventChangedRandomShopItem += ChangedRandomShopItem;
		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close()
	{
		ShopMgr.eventChangedRandomShopItem -= ChangedRandomShopItem;

		yield return null;
	}
	
	void ChangedRandomShopItem(int _index)
	{
		CloseWindow();
	}
}
