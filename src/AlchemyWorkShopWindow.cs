/*
 * Runs a window that transmutes one material item into another. Touching a combine slot picks the
 * material, and SelectTransmute finds the first transmute row whose MaterialID matches it, then
 * fills the material, result and cost texts. The transmute button hands that row to
 * RuneDataMgr.TryTransmute. When RuneDataMgr raises eventUpdateTransmuteItem, OnProcess_Transmute
 * plays the effect, waits a second, rebuilds both combine groups and reads the counts again.
 * _isProcess is false for the whole of that coroutine, and while it is false, slot picks, the
 * transmute button and escape are ignored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class AlchemyWorkShopWindow : MainWindow
{
	private const int RUNE_ID = 1001;

	public Image materialImage;
	public Text materialCount;
	public Text materialName;
	public Image resultImage;
	public Text resultCount;
	public Text resultName;

	public Button btnTransmute;
	public GameObject DisableBtn;
	public GameObject EnableBtn;
	public Text btnCostText;

	public Animator transmuteAni;
	public ScrollRect alchemyScrollRect;
	ScrollContent_TransmuteGroupUI _alchemyScrollContent;

	public AlchemyCombineGroup alchemyCombineGroup_Rune;
	public AlchemyCombineGroup alchemyCombineGroup_Essence;

	ItemInfo _select_iteminfo;
	ItemInfo _previous_iteminfo;

	GDS_ClientDefine.GDS_Transmute _select_transmute_script;
	/// <summary>
	/// Starts true, so input works from the first frame; only OnProcess_Transmute clears it, and
	/// that coroutine sets it back at its end.
	/// </summary>
	bool _isProcess = true;
	public bool IsProcess		{ get { return _isProcess; } }

	string title = string.Empty;
	string desc = string.Empty;

	/***************************************************************
	function region
	***************************************************************/
	protected override WindowType GetWindowType()
	{
		return WindowType.alchemyWorkShop;
	}

	protected override void InitWindow()
	{
		// The transmute button shows its disabled look until a slot is touched.
		OnButtonActive(false);
	}

	protected override IEnumerator OnProcess_Open()
	{
		Init();
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}
	
	private void Init()
	{
		// Runes and essences are refilled separately from item data; if either group reference is
		// missing, neither is refilled.
		if(null != alchemyCombineGroup_Rune && null != alchemyCombineGroup_Essence)
		{
			alchemyCombineGroup_Rune.InitData(GDE_ItemType.RuneJewel);
			alchemyCombineGroup_Essence.InitData(GDE_ItemType.Essence);
		}
	}

	private void OnButtonActive(bool _active)
	{
		if(null != DisableBtn && null != EnableBtn)
		{
			DisableBtn.SetActive(!_active);
			EnableBtn.SetActive(_active);
		}
	}

	void SetCombineGroupSelect(ItemInfo _iteminfo)
	{
		if(_iteminfo == null)
			return;

		if(null != alchemyCombineGroup_Rune && null != alchemyCombineGroup_Essence && _iteminfo != null)
		{
			alchemyCombineGroup_Rune.SelectSlot(_iteminfo);
			alchemyCombineGroup_Essence.SelectSlot(_iteminfo);
		}
	}

	void UpdateTransmuteItem()
	{
		// Any running coroutine is stopped first, so a second update during the one-second wait
		// restarts the effect rather than running two coroutines that each reset _isProcess.
		StopAllCoroutines();
		StartCoroutine(OnProcess_Transmute());
	}

	void OnScrollUpdateTempleListItem(int _item_index, AlchemyCombineGroup _instance)
	{
		if(null != _instance && _item_index >= 0 && _item_index < 4)
		{
		}
	}

	void OnTouchSlot( TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _eventData )
	{
		if(_slot_ui.touchSlotType == GameSlotType.CombineSlot && _isProcess)
		{
			TransmuteSlot transmuteSlot = _slot_ui.GetComponent<TransmuteSlot>();
			if(null != transmuteSlot)
			{
				// Touching the slot that is already selected keeps the current transmute and skips
				// the lookup; _previous_iteminfo holds the earlier pick.
				if(_select_iteminfo == null || _select_iteminfo != transmuteSlot.ItemInfo)
				{
					_previous_iteminfo = _select_iteminfo;
					_select_iteminfo = transmuteSlot.ItemInfo;
					SelectTransmute();
				}
			}
		}
		// These lines run for every touch, even one on another slot type or during a transmute, so
		// the current selection is highlighted again and the button is enabled.
		SetCombineGroupSelect(_select_iteminfo);
		OnButtonActive(true);
	}

	void OnEnable()
	{
		TouchSlotUI.eventClick += this.OnTouchSlot;

		RuneDataMgr.eventUpdateTransmuteItem += this.UpdateTransmuteItem;
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= this.OnTouchSlot;

		RuneDataMgr.eventUpdateTransmuteItem -= this.UpdateTransmuteItem;
	}

	protected override void OnEscapeProcess()
	{
		if(_isProcess)
			base.OnEscapeProcess();
	}

	/// <summary>
	/// The transmute of the picked material: what it takes and gives, and its gold.
	/// </summary>
	void SelectTransmute()
	{
		// Cleared first, so a material with no matching row leaves this null and returns before
		// any label is changed; the labels keep their previous values.
		_select_transmute_script = null;
		if (null != _select_iteminfo && null != _select_iteminfo.item_script)
		{
			// Scans every transmute row in order; the first row with the material's ID wins, and
			// later rows for the same material are not reached.
			foreach (GDS_ClientDefine.GDS_Transmute script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TransmuteMgr>().DataList.Values)
			{
				if (script.MaterialID == _select_iteminfo.item_script.ID)
				{
					_select_transmute_script = script;
					break;
				}
			}
		}

		if (null == _select_transmute_script)
			return;

		GDS_ClientDefine.GDS_Item result = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_select_transmute_script.ResultItem);
		if (null != materialName) materialName.text = LocalizeMgr.GetLocalizeString(_select_iteminfo.item_script.InName);
		// Shows held over required, e.g. 7 held against a MaterialCount of 10 reads "7/10".
		if (null != materialCount) materialCount.text = string.Format("{0}/{1}", _select_iteminfo.ItemCount, _select_transmute_script.MaterialCount);
		if (null != resultName && null != result) resultName.text = LocalizeMgr.GetLocalizeString(result.InName);
		// The result side shows how many of the result item are already owned, not how many one
		// transmute gives.
		if (null != resultCount) resultCount.text = Helper_Account.ConvertGoodsNumber(ItemInfoMgr.Instance.GetItemCount(_select_transmute_script.ResultItem));
		if (null != btnCostText) btnCostText.text = Helper_Account.ConvertGoodsNumber(_select_transmute_script.ReqCost);
	}

	public void OnClickTransmute()
	{
		// Ignored while the effect coroutine is running.
		if (_isProcess)
			RuneDataMgr.Instance.TryTransmute(_select_transmute_script);
	}

	/// <summary>
	/// The transmute's effect plays on the material, then the counts are read again.
	/// </summary>
	IEnumerator OnProcess_Transmute()
	{
		_isProcess = false;

		if (null != transmuteAni)
			transmuteAni.SetTrigger("PlayAni");
		// Both groups get the same item, as SetCombineGroupSelect does when a slot is picked.
		if (null != _select_iteminfo)
		{
			if (null != alchemyCombineGroup_Rune) alchemyCombineGroup_Rune.TransmuteItemSlot(_select_iteminfo);
			if (null != alchemyCombineGroup_Essence) alchemyCombineGroup_Essence.TransmuteItemSlot(_select_iteminfo);
		}

		yield return new WaitForSeconds(1.0f);

		// After the wait, the groups are rebuilt, and the selected item's count is replaced with
		// the owned count from ItemInfoMgr before the texts are refilled, so materialCount shows
		// the new amount.
		Init();
		if (null != _select_iteminfo && null != _select_iteminfo.item_script)
		{
			_select_iteminfo.SetFinalCount(ItemInfoMgr.Instance.GetItemCount(_select_iteminfo.item_script.ID));
			SelectTransmute();
		}
		_isProcess = true;
	}
}
