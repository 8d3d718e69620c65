/*
 * Builds the promotion panel from the hero currently selected in ActorDataMgr. Init clears the
 * previews and ingredient slots, then reads the selected hero and looks up its next-grade actor
 * script. The Set steps then draw the card, cost, button, ability previews, slots, awaken bar and
 * texts from those fields. SetPromotionGoldText must run before SetPromotionButton, because it
 * stores the _promotionGold that the button check reads. While enabled, ActorDataMgr and
 * TouchSlotUI events rebuild the panel or refill the slots as the selection, ingredient list or
 * animations change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ActorPromotionWindow_Promotion : MonoBehaviour
{
	public GameObject blindImageObj;
	public ActorCardSlotUI promotionCardSlot;
	public LocalizeString curMaxLevelText;
	public LocalizeString nextMaxLevelText;
	public LocalizeString curLevelText;
	public ExpBarUI awakeLevelBar;
	public LocalizeString promotionGoldText;
	public GameObject disableTextObj;
	public AbilityPreviewUI[] abilityPreviewArray;
	public PromotionIngredientSlot[] ingredientSlotArray;

	/// <summary>
	/// Upper bound handed to the awaken bar, so the bar always spans 0 to 100 here.
	/// </summary>
	private const int _limitExp = 100;

	/// <summary>
	/// Found lazily in SetPromotionButton: the button is disableTextObj's parent and the able label
	/// is promotionGoldText's parent.
	/// </summary>
	GameObject _ableTextObj;
	Button _promotionButton;

	ActorData _promotionActorData;
	GDS_ClientDefine.GDS_Actor _nextActorScript;
	/// <summary>
	/// Stored by SetPromotionGoldText, then read by IsPromotionBtnState and passed to
	/// TryActorPromote on click; it is 0 when there is no hero or no script.
	/// </summary>
	int _promotionGold;

	public void Init()
	{
		// Clearing first matters because SetIngredientArray and SetAbilityPreviewGroup return
		// early with no hero, so without this a previous hero's slots and values would stay on
		// screen.
		Clear();

		UpdatePromotionData();
	}
	
	void UpdatePromotionData()
	{
		InitData();
		SetPromotionCardSlot();
		SetPromotionGoldText();
		SetPromotionButton();
		SetAbilityPreviewGroup();
		SetIngredientArray();
		SetAwakeLevelData();
		SetText();
	}

    /// <summary>
    /// Each label falls back to "0" when its source is missing; the next max level comes from the
    /// next-grade script, not from the hero.
    /// </summary>
    void SetText()
    {
        int maxLevel = 0;

        if (null != curMaxLevelText)
        {
            maxLevel = (_promotionActorData != null) ? _promotionActorData.actorMaxLevel : 0;
            curMaxLevelText.SetLocaleKey(maxLevel.ToString());
        }

        if (null != nextMaxLevelText)
        {
            maxLevel = (_nextActorScript != null) ? _nextActorScript.LevelMax : 0;
            nextMaxLevelText.SetLocaleKey(maxLevel.ToString());
        }

        if (null != curLevelText)
        {
            int level = (_promotionActorData != null) ? _promotionActorData.actorLevel : 0;
            curLevelText.SetLocaleKey(level.ToString());
        }
    }

	void SetPromotionCardSlot()
	{
		if (null != promotionCardSlot)
		{
            promotionCardSlot.Init(_promotionActorData, false, false, 0.0f);
			promotionCardSlot.SetMark(_promotionActorData);
		}
	}

	void SetAwakeLevelData()
	{
		if (null != awakeLevelBar)
		{
			if (_promotionActorData != null)
			{
				// Animates from the hero's awaken point within the fixed 0.._limitExp range; with
				// no hero the bar is instead reset with all-zero values.
				awakeLevelBar.PlayNextState(_promotionActorData.actorNextLevel
										   , _promotionActorData.awakenPoint
										   , 0
										   , _limitExp
										   , 0.5f);
			}
			else
			{
				awakeLevelBar.Init(0, 0, 0, 0, false);
			}
		}
	}

	void SetPromotionGoldText()
	{
		if (null != promotionGoldText)
		{
			// Reset before reading, so a hero without an actor script costs 0 and shows 0.
			_promotionGold = 0;

			if (_promotionActorData != null &&
				_promotionActorData.actorScript != null)
			{
				_promotionGold = _promotionActorData.actorScript.PromotePrice;
			}

			promotionGoldText.SetLocaleKey(Helper_Account.ConvertGoodsNumber(_promotionGold));

            Text t = promotionGoldText.GetComponent<Text>();

            // Rich text is turned on only when the shown text contains "color", so colour markup
            // in the cost string takes effect and other text is left unparsed.
            if (t.text.Contains("color"))
            {
                t.supportRichText = true;
            }
            else
            {
                t.supportRichText = false;
            }
		}
	}

	void SetPromotionButton()
	{
		if (null != disableTextObj)
		{
			if (null == _promotionButton)
			{
				_promotionButton = disableTextObj.transform.parent.GetComponent<Button>();
			}

			if (null == _ableTextObj)
			{
				_ableTextObj = promotionGoldText.transform.parent.gameObject;
			}

			if (null != _promotionButton)
			{
				// The gold label and the disabled label are driven by the same flag as opposites,
				// so one of them shows at a time.
				bool isInteractable = IsPromotionBtnState();

				_promotionButton.interactable = isInteractable;

				_ableTextObj.SetActive(isInteractable);
				disableTextObj.SetActive(!isInteractable);
			}
		}
	}

	void SetIngredientArray()
	{
		if (_promotionActorData == null)
		{
			return;
		}
		
		if (0 < ingredientSlotArray.Length)
		{
			bool isActive = false;
			for (int i = 0, max_i = ingredientSlotArray.Length; i < max_i; ++i)
			{
				// A slot is active when its index is below the hero's grade; for grade 3 with five
				// slots, slots 0 to 2 are active and 3 and 4 are hidden, and every slot is told
				// grade 3 as the required grade.
				isActive = (i < _promotionActorData.actorGrade);

				ingredientSlotArray[i].Init(_promotionActorData.actorGrade
										   , isActive);
			}
		}
	}

	void SetAbilityPreviewGroup()
	{
		if (_promotionActorData == null ||
			_promotionActorData.actorScript == null)
		{
			return;
		}
        
        // The simulator is started on the hero's current state. Each preview then reads two
        // values: one from the current script at the current level, and one from the next-grade
        // script at level 1.
        bool isBegin = LobbyActorSimulator.Begin(_promotionActorData.actorScript
		                                         , _promotionActorData.actorLevel
                                                 , _promotionActorData.transLevel
                                                 , _promotionActorData.transCount
                                                 , _promotionActorData.awakeInven.awakeSlots
                                                 , _promotionActorData.RuneInven.EquipSlots);

		if (isBegin)
		{
			for (int i = 0, max_i = abilityPreviewArray.Length; i < max_i; ++i)
			{
				if (null == abilityPreviewArray[i])
				{
					continue;
				}

				// Set again on every pass, because the previous pass left the simulator on the
				// next-grade script at level 1.
				LobbyActorSimulator.ActorScript = _promotionActorData.actorScript;
				LobbyActorSimulator.Level = _promotionActorData.actorLevel;

                float prevValue = LobbyActorSimulator.GetPrevAbility(abilityPreviewArray[i].prevAbilType, false);
				
				LobbyActorSimulator.ActorScript = _nextActorScript;
				LobbyActorSimulator.Level = 1;
                float nextValue = LobbyActorSimulator.GetPrevAbility(abilityPreviewArray[i].prevAbilType, false);
				
				abilityPreviewArray[i].SetAbility(prevValue, nextValue);
			}
		}

		// End runs whether or not Begin succeeded.
		LobbyActorSimulator.End();
	}

	private void OnSelectedActorData(ActorData _data)
	{
		// The argument is ignored; Init reads the selection from ActorDataMgr itself.
		Init();
	}

	private void OnChangedIngredientList()
	{
		TryIngredientArray();
	}

	private void Clear()
	{
		for (int i = 0, max_i = abilityPreviewArray.Length; i < max_i; ++i)
		{
			if (null != abilityPreviewArray[i])
			{
				abilityPreviewArray[i].SetAbility(0.0f, 0.0f);
			}
		}

		ClearIngredientArray();
	}

	private void ClearIngredientArray()
	{
		if (0 < ingredientSlotArray.Length)
		{
			for (int i = 0, max_i = ingredientSlotArray.Length; i < max_i; ++i)
			{
				ingredientSlotArray[i].Clear();
			}
		}
	}

	/// <summary>
	/// Turns off every slot's Animator; it runs when all ingredient animations have ended, just
	/// before the panel is rebuilt.
	/// </summary>
	private void ClearAniEnable()
	{
		if (0 < ingredientSlotArray.Length)
		{
			for (int i = 0, max_i = ingredientSlotArray.Length; i < max_i; ++i)
			{
				ingredientSlotArray[i].SetAniEnable(false);
			}
		}
	}

	private void OnAniStartIngredient(int _index, float _anim_length)
	{
		StartCoroutine(OnProcess_ClearIngredientSlot(_index, _anim_length));
	}

	IEnumerator OnProcess_ClearIngredientSlot(int _index, float _anim_length)
	{
		// The slot empties 0.2 seconds before the animation ends; a 1.0 second animation clears it
		// after 0.8 seconds. The index is checked after the wait, and an out-of-range index is
		// ignored.
		yield return new WaitForSeconds(_anim_length - 0.2f);

		if (0 <= _index && _index < ingredientSlotArray.Length && null != ingredientSlotArray[_index])
		{
			ingredientSlotArray[_index].Clear();
		}
	}

	void OnEnable()
	{		
		// Handlers are added here and removed in OnDisable as a matched set; a handler left off
		// OnDisable would stay on the static event after the panel is hidden.
		TouchSlotUI.eventClick += OnClickTouchSlot;

		ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
		ActorDataMgr.eventChangedIngredientList += OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData += OnChangedActorData;
		ActorDataMgr.eventAniAllEndIngredient += OnAniEndIngredient;
		ActorDataMgr.eventAniStartIngredient += OnAniStartIngredient;
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnClickTouchSlot;

		ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
		ActorDataMgr.eventChangedIngredientList -= OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData -= OnChangedActorData;
		ActorDataMgr.eventAniAllEndIngredient -= OnAniEndIngredient;
		ActorDataMgr.eventAniStartIngredient -= OnAniStartIngredient;
	}


	/// <summary>
	/// The selected hero and the grade it promotes into.
	/// </summary>
	void InitData()
	{
		_promotionActorData = ActorDataMgr.Instance.selectedActorData;
		// Null when there is no hero, no actor script, or no sheet entry for NextGradeActor; a
		// null here keeps the button disabled.
		_nextActorScript = (_promotionActorData != null && _promotionActorData.actorScript != null)
			? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_promotionActorData.actorScript.NextGradeActor)
			: null;
	}

	/// <summary>
	/// Promotion needs a next grade, as many ingredients as the hero's grade, enough gold and no
	/// animation playing.
	/// </summary>
	bool IsPromotionBtnState()
	{
		// The hero's grade is the ingredient count needed: a grade-4 hero needs at least 4 picked.
		// The stored price must not exceed the gold owned.
		return _promotionActorData != null && _nextActorScript != null
			&& _promotionActorData.actorGrade <= ActorDataMgr.Instance.ingredientList.Count
			&& _promotionGold <= CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
	}

	/// <summary>
	/// Fills the open slots with the picked ingredients in the order picked.
	/// </summary>
	void TryIngredientArray()
	{
		if (_promotionActorData == null)
		{
			return;
		}

		List<ActorData> ingredient_list = ActorDataMgr.Instance.ingredientList;
		for (int i = 0, max_i = ingredientSlotArray.Length; i < max_i; ++i)
		{
			// Every slot is emptied first, so slots past the list's count go back to empty; picks
			// beyond the number of slots are not drawn.
			ingredientSlotArray[i].Clear();

			if (i < ingredient_list.Count && null != ingredientSlotArray[i].actorSlot)
			{
				ingredientSlotArray[i].actorSlot.Init(ingredient_list[i], false, false, 0.0f);
			}
		}

		// The picked count changed, so the button state is worked out again.
		SetPromotionButton();
	}

	/// <summary>
	/// Button: promotes the hero, using up the picked ingredients.
	/// </summary>
	public void OnClickPromotion()
	{
		// Checked again on click, because gold or the picks may have changed since the button
		// state was last set.
		if (IsPromotionBtnState())
		{
			ActorDataMgr.Instance.TryActorPromote(_promotionActorData, ActorDataMgr.Instance.ingredientList, _nextActorScript.ID, _promotionGold);
		}
	}

	/// <summary>
	/// A touched ingredient slot gives its hero back to the list.
	/// </summary>
	private void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (null == _slot_ui)
		{
			return;
		}

		for (int i = 0, max_i = ingredientSlotArray.Length; i < max_i; ++i)
		{
			ActorSlotUI slot = ingredientSlotArray[i].actorSlot;
			// The touched slot is matched by GameObject; the slot count is handed to
			// ToggleIngredient as its limit.
			if (null != slot && slot.gameObject == _slot_ui.gameObject && null != slot.slotData.actorData)
			{
				ActorDataMgr.Instance.ToggleIngredient(slot.slotData.actorData, ingredientSlotArray.Length);
				return;
			}
		}
	}

	/// <summary>
	/// The promoted hero is shown in the result window and the panel starts over for it.
	/// </summary>
	private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		// Only a promotion of the hero this panel shows is handled; the check compares references.
		if (_type != HeroInfoType.Promote || _actor_data != _promotionActorData)
		{
			return;
		}

		// The panel is rebuilt before the result sub-window is filled with the promoted hero and
		// opened.
		Init();

		subwindow_promote.info.SetData(_actor_data);
		UIMgr.OpenSubWindow(SubWindowType.promote);
	}

	private void OnAniEndIngredient()
	{
		ClearAniEnable();
		Init();
	}
}
