/*
 * Shows the transcendence cost panel: the selected hero, the picked ingredient, the gold price and
 * the material count. Gold and count turn red when short. The transcend button is interactable
 * only with an ingredient picked, enough gold and enough material. Ingredient changes arrive
 * through ActorDataMgr while enabled, and touching the ingredient slot clears the pick.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ActorTranscendence_Info : MonoBehaviour
{
	public ActorCardSlotUI transcendSlot;
	public ActorCardSlotUI ingredientSlot;

	public Text goldText;
	public UIAssetIcon itemIcon;
	public Text itemCount;

	/// <summary>
	/// redColor marks a gold price or material count the player cannot cover; defaultColor is used
	/// otherwise.
	/// </summary>
	public Color defaultColor;
	public Color redColor;

	Button _transBtn;

	private void OnChangedIngredientData(ActorData _ingredient_data)
	{
		if (null != ingredientSlot)
		{
			ingredientSlot.Init(_ingredient_data, false, false, 0.0f);
		}

		SetInteractable();
    }

	private void ClearIngredient()
	{
		if (null != ingredientSlot)
		{
			ingredientSlot.Clear();
		}
    }

	void OnEnable()
	{
		TouchSlotUI.eventClick += OnClickTouchSlot;

		ActorDataMgr.eventChangedIngredientData += OnChangedIngredientData;
	}

	void OnDisable()
	{
		// The ingredient slot is emptied before unhooking, so a reopened window starts without a
		// stale pick.
		ClearIngredient();

		TouchSlotUI.eventClick -= OnClickTouchSlot;

		ActorDataMgr.eventChangedIngredientData -= OnChangedIngredientData;
	}

	/// <summary>
	/// Shows the hero to transcend, the gold and the transcendence item it takes.
	/// </summary>
	public void Init()
	{
		ActorData actor_data = ActorDataMgr.Instance.selectedActorData;

		if (null != transcendSlot)
			transcendSlot.Init(actor_data, false, false, 0.0f);

		ClearIngredient();

		if (null != goldText)
		{
			goldText.text = Helper_Account.ConvertGoodsNumber(GetTransPrice(actor_data));
			// The colour check reads the selected hero's price, the same hero this label shows.
			goldText.color = IsUnableGold() ? redColor : defaultColor;
		}

		GDS_ClientDefine.GDS_Item item_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(GameDB.TransMaterialID);
		if (null != itemIcon && null != item_script)
			itemIcon.LoadImage(item_script.IconPath, true);

		if (null != itemCount)
		{
			itemCount.text = string.Format("{0}/{1}", ItemInfoMgr.Instance.GetItemCount(GameDB.TransMaterialID), TRANS_ITEM_COUNT);
			// Shown as owned over needed; owning 0 shows "0/1" in red.
			itemCount.color = IsUnableItem() ? redColor : defaultColor;
		}

		SetInteractable();
	}

	/// <summary>
	/// One transcendence item is used up per transcendence.
	/// </summary>
	const int TRANS_ITEM_COUNT = 1;

	/// <summary>
	/// A grade-6 hero cannot promote any more; its promote price is what transcending costs.
	/// </summary>
	public int GetTransPrice(ActorData _actor_data)
	{
		return (_actor_data != null && _actor_data.actorScript != null) ? _actor_data.actorScript.PromotePrice : 0;
	}

	public bool IsUnableGold()
	{
		// With no selected hero the price is 0, so this reports false.
		return CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < GetTransPrice(ActorDataMgr.Instance.selectedActorData);
	}

	public bool IsUnableItem()
	{
		return ItemInfoMgr.Instance.GetItemCount(GameDB.TransMaterialID) < TRANS_ITEM_COUNT;
	}

	void SetInteractable()
	{
		// The button is found from goldText's parent; without goldText no button state is set.
		if (null == _transBtn && null != goldText)
			_transBtn = goldText.transform.parent.GetComponent<Button>();

		if (null != _transBtn)
			_transBtn.interactable = (null != ActorDataMgr.Instance.ingredientData) && !IsUnableGold() && !IsUnableItem();
	}

	/// <summary>
	/// Touching the picked hero gives it back to the list.
	/// </summary>
	void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		// Fires only for a touch on the ingredient slot while an ingredient is picked.
		if (null != _slot_ui && null != ingredientSlot && _slot_ui.gameObject == ingredientSlot.gameObject && null != ActorDataMgr.Instance.ingredientData)
			ActorDataMgr.Instance.SetIngredientData(null);
	}
}
