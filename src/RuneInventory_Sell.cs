/*
 * Swaps the button groups for sell mode while this object is enabled and sells the picked runes.
 * Enabling shows the sell group; disabling restores the default group and clears the picks in
 * RuneDataMgr, as leaving sell mode also does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RuneInventory_Sell : MonoBehaviour
{
	public GameObject sellBtnGroup;
	public GameObject defaultBtnGroup;

	public void OnClickCancle()
	{
		Clear();
	}

	private void OnChangedSellMode(bool _is_sell_mode)
	{
		if (false == _is_sell_mode)
		{
			OnClickCancle();
		}
	}

	private void SetActive(bool _is_sell_open)
	{
		if (null != sellBtnGroup)
		{
		    sellBtnGroup.SetActive(_is_sell_open);
		}

		if (null != defaultBtnGroup)
		{
		    defaultBtnGroup.SetActive(!_is_sell_open);
		}
	}

	private void OnEnable()
	{
		SetActive(true);
		RuneDataMgr.eventChangedSellMode += OnChangedSellMode;
	}

	private void OnDisable()
	{
		SetActive(false);
		Clear();
		RuneDataMgr.eventChangedSellMode -= OnChangedSellMode;
	}

	/// <summary>
	/// The picked runes go to the sell list popup with their gold price; it sells them.
	/// </summary>
	public void OnClickSell()
	{
		List<RuneData> runes = RuneDataMgr.Instance.GetCheckRuneList();
		if (0 == runes.Count)
			return;

		// The gold price is the sum of each rune's SellPrice, with a rune lacking its script
		// counted as 0. Example: three runes at 100, 100 and 250 give 450.
		int price = 0;
		runes.ForEach(rune => price += (null != rune.runeScript) ? rune.runeScript.SellPrice : 0);
		// The price data is handed over before the popup opens.
		SubWindow_SellList.InitData(false, true, (int)GDE_PriceType.Gold, price);
		UIMgr.OpenSubWindow(SubWindowType.sellList);
	}

	private void Clear()
	{
		RuneDataMgr.Instance.ClearCheckRune();
	}
}
