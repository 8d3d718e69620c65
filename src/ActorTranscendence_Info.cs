using UnityEngine;
using UnityEngine.UI;

public partial class ActorTranscendence_Info : MonoBehaviour
{
	public ActorCardSlotUI transcendSlot;
	public ActorCardSlotUI ingredientSlot;

	public Text goldText;
	public UIAssetIcon itemIcon;
	public Text itemCount;

	public Color defaultColor;
	public Color redColor;

	Button _transBtn;

	/// <summary>
	/// The slot shows the picked ingredient and the button state is recomputed, whether the data
	/// was set or cleared.
	/// </summary>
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
		// The ingredient slot is emptied on disable so reopening never shows a stale pick.
		ClearIngredient();

		TouchSlotUI.eventClick -= OnClickTouchSlot;

		ActorDataMgr.eventChangedIngredientData -= OnChangedIngredientData;
	}
}
