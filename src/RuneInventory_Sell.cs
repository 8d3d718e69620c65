using UnityEngine;
using UnityEngine.UI;

public partial class RuneInventory_Sell : MonoBehaviour
{
	public GameObject sellBtnGroup;
	public GameObject defaultBtnGroup;

	public void OnClickCancle()
	{
		// Leaving sell mode clears the same state as pressing cancel.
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
		// Hides the sell buttons and restores the default group before clearing, so the next open
		// starts from the default layout.
		SetActive(false);
		Clear();
		RuneDataMgr.eventChangedSellMode -= OnChangedSellMode;
	}

	/// <summary>
	/// Sells the picked runes.
	/// </summary>
	public void OnClickSell()
	{
		RuneDataMgr.Instance.TrySellRune(RuneDataMgr.Instance.GetCheckRuneList());
	}

	private void Clear()
	{
		RuneDataMgr.Instance.ClearCheckRune();
	}
}
