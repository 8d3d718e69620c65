/*
 * Sell-mode tooltip for the accessory picked to sell. While open it follows three sell events from
 * AccessoryDataMgr: it redraws on a new pick and closes when an accessory is sold, the pick
 * becomes null, or sell mode turns off.
 */
using System.Collections;

public class Subwindow_AccessorySellTooltip : SubWindow
{
	public AccessorySetUI runeSetUI;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.sellaccessorytooltip;
	}

	protected override void InitWindow()
	{
		//empty function
	}

	/// <summary>
	/// Subscribes what OnProcess_Close removes.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		AccessoryDataMgr.eventChangedSelectSellAccessoryData += OnChangedSelectSellAccessoryData;
		AccessoryDataMgr.eventSellAccessory += OnSellAccessory;
		AccessoryDataMgr.eventChangedSellMode += OnChangedSellMode;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		AccessoryDataMgr.eventChangedSelectSellAccessoryData -= OnChangedSelectSellAccessoryData;
		AccessoryDataMgr.eventSellAccessory -= OnSellAccessory;
		AccessoryDataMgr.eventChangedSellMode -= OnChangedSellMode;
		yield return null;
	}
    
	void OnSellAccessory(int _accessory_set_id)
	{
		CloseWindow();
	}

	void OnChangedSellMode(bool _is_sell_mode)
	{
		// Turning sell mode on leaves the tooltip open.
		if (false == _is_sell_mode)
		{
			CloseWindow();
		}
	}

	void OnChangedSelectSellAccessoryData(AccessoryData _accessory_data)
	{
		// A null pick means nothing is selected, so the tooltip closes instead of drawing.
		if (null == _accessory_data)
		{
			CloseWindow();
		}
		else if (null != runeSetUI)
		{
			runeSetUI.Init(_accessory_data, 0, false);
		}
	}
}
