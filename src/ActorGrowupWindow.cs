/*
 * Runs the hero growth panel, where picked heroes are fed as ingredients to the selected hero for
 * exp and awake points. ActorGrowupWindow opens and closes the panel, clearing ActorDataMgr's
 * ingredient list both times and sending the Growup mode event, and it registers its close with
 * the escape stack while enabled. ActorGrowupWindow_Growup listens to ActorDataMgr events. Each
 * change of the ingredient list refills the slot array in pick order, then recomputes the preview
 * from those slots: exp bar, awake bar, combat power, gold cost and button state. A feed starts
 * slot animations that lock the button until the all-end event rebuilds the panel from the updated
 * hero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ActorGrowupWindow : MonoBehaviour {

	public ActorGrowupWindow_Growup		growupInfo		= null;
	public ActorGrowupWindow_SelectList selectList		= null;

	
	/// <summary>
	/// Registers CloseWindow with the escape stack while the panel is active; OnDisable pops the
	/// same delegate, so the stack stays balanced.
	/// </summary>
	private void OnEnable()
	{
		GameMgr.PushEscapeFunc(CloseWindow);
	}

	private void OnDisable()
	{
		GameMgr.PopEscapeFunc(CloseWindow);
	}

	/// <summary>
	/// Opens the panel for the selected hero with no ingredients picked; the hero list gives way to the
	/// ingredient list.
	/// </summary>
	public void OpenWindow()
	{
		gameObject.SetActive(true);
		// The ingredient list is emptied before Init, so the slots and the cost start from
		// nothing.
		ActorDataMgr.Instance.ClearIngredientList();

		if( null != growupInfo )
			growupInfo.Init();

		if( null != selectList )
			selectList.Init();

		ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Growup, true);
	}

	public void CloseWindow()
	{
		// The guard keeps a second close from clearing the list and sending the mode event again.
		if( false == gameObject.activeSelf )
			return;

		ActorDataMgr.Instance.ClearIngredientList();
		gameObject.SetActive(false);
		ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Growup, false);
	}
}


public partial class ActorGrowupWindow_Growup : MonoBehaviour {

	/// <summary>
	/// Awake points per awake level. The awake bar runs from 0 to this value, and
	/// GetIngredientAwakePoint caps its sum at it.
	/// </summary>
	private const int _awake_limit_exp = 100;

	public GameObject   blindImageObj	= null;
	public ActorCardSlotUI growupCardSlot   = null;
	public ExpBarUI nextExpBar				= null;
	public ExpBarUI awakeLevelBar			= null;

	public LocalizeString   curCombatText		= null;
	public LocalizeString   nextCombatText		= null;
	public LocalizeString   nextLevelExpText	= null;
	public LocalizeString   growupGoldText		= null;

	public GameObject		disableTextObj		= null;

	public GrowupIngredientSlot[]   ingredientSlotArray = null;

	private GameObject	_ableTextObj		= null;
	private Button		_growupButton		= null;

	private ActorData	_growupActorData	= null;
	private int			_addExp				= 0;
	private int			_growupGold			= 0;
	private bool		_isAniStart			= false;
	private int			_lastAniIndex		= -1;

	public void Init()
	{
		_growupActorData = ActorDataMgr.Instance.selectedActorData;
		// The awake bar starts from the hero's awake level, the top awake level its limit.
		if( null != awakeLevelBar && null != _growupActorData )
		{
			awakeLevelBar.SetLimit(GameConst.PLAYER_MAX_AWAKE_LEVEL, 0, 0);
			awakeLevelBar.Init(_growupActorData.awakenLevel, _growupActorData.awakenPoint, 0, _awake_limit_exp, true);
		}
		ClearIngredientArray();
		UpdateGrowupData();
	}

	/// <summary>
	/// SetGrowupGoldText must run before SetGrowupButton, whose check compares the freshly summed
	/// _growupGold with the player's gold. SetExpData stores _addExp, which OnClickGrowup sends.
	/// </summary>
	private void UpdateGrowupData()
	{		
		SetGrowupCardSlot();
		SetAwakeLevelData();
		SetExpData();
		SetGrowupGoldText();
		SetGrowupButton();
		SetCombatText();
		SetNextLevelExpText();
	}

	private void SetCombatText()
	{
		int _cur_power = 0;
		int _next_power = 0;
		if( null != _growupActorData && null != _growupActorData.actorScript )
		{
			GDS_ClientDefine.GDS_Actor _actor = _growupActorData.actorScript;
			// Current power uses the hero's real level and transcend level; the next power swaps
			// in the level reached with the picked ingredients.
			_cur_power = (int)GameCalculation.GetCombatPower( _actor, _growupActorData.actorLevel,
				_growupActorData.transLevel, _growupActorData.transCount,
				_growupActorData.awakeInven.awakeSlots,
				_growupActorData.RuneInven.EquipSlots,
				_growupActorData.AccessoryInven.EquipSlots);

			int _calc_level = 0;
			int _calc_exp = 0;
			int _min_exp = 0;
			int _max_exp = 0;
			FindCurGrowupInfo( _growupActorData, out _calc_level, out _calc_exp, out _min_exp, out _max_exp );

			// Levels past GameDB.ActorMaxLevel count as transcend levels. A predicted level three
			// above that limit gives transcend level 3; a level at or below it gives 0.
			int _calc_trans_level = _calc_level > GameDB.ActorMaxLevel ? _calc_level - GameDB.ActorMaxLevel : 0;
			_next_power = (int)GameCalculation.GetCombatPower( _actor, _calc_level, _calc_trans_level,
				_growupActorData.transCount,
				_growupActorData.awakeInven.awakeSlots,
				_growupActorData.RuneInven.EquipSlots,
				_growupActorData.AccessoryInven.EquipSlots);
		}
		

		if( null != curCombatText )
		{
			curCombatText.SetLocaleKey( Helper_Account.ConvertGoodsNumber( _cur_power ) );
			// Rich text is turned on only when the formatted number contains the word "color", so
			// plain numbers show as typed.
			if ( curCombatText.localizeTarget.text.Contains( "color" ) )
				curCombatText.localizeTarget.supportRichText = true;
			else
				curCombatText.localizeTarget.supportRichText = false;
		}

		if( null != nextCombatText )
		{
			nextCombatText.SetLocaleKey( Helper_Account.ConvertGoodsNumber( _next_power ) );
			if ( nextCombatText.localizeTarget.text.Contains( "color" ) )
				nextCombatText.localizeTarget.supportRichText = true;
			else
				nextCombatText.localizeTarget.supportRichText = false;
		}
	}

	/// <summary>
	/// Predicts where the hero ends up after the feed. It returns false, with level 1 and zero exp,
	/// when there is no hero or no actor sheet row.
	/// </summary>
	private bool FindCurGrowupInfo(ActorData _target, 
		out int _level, out int _exp, out int _next_min_exp, out int _next_max_exp)
	{
		if( null != _target && null != _target.actorScript )
		{
			GDS_ClientDefine.GDS_Actor _actor = _target.actorScript;

			// Ingredient exp comes from GetSumExp, so only the slots before the first zero-exp
			// slot count.
			_exp = _target.actorExp + GetSumExp();
			// LevelExp 표 참조
			_level = Helper_Actor.FIndActorLevel(_actor.ExpTable, _exp, out _next_min_exp, out _next_max_exp);
			// 최대 레벨 넘어가는 경우에 대한 처리
			_level = _target.actorMaxLevel <= _level ? _target.actorMaxLevel : _level;
			// 최대 레벨에 걸리면 exp 최대값으로 처리
			_exp = _target.actorMaxLevel <= _level ? _next_min_exp : _exp;
			return true;
		}
		_level			= 1;
		_exp			= 0;
		_next_min_exp	= 0;
		_next_max_exp	= 0;
		return false;
	}

	private void SetAwakeLevelData()
	{
		if( null != awakeLevelBar )
		{
			if( null != _growupActorData )
			{
				// Adds the ingredients' points to the hero's current points and keeps the current
				// awake level; the 0 to 100 range stays fixed.
				int _current_awake_point = _growupActorData.awakenPoint + GetIngredientAwakePoint();
				awakeLevelBar.PlayNextStateNoAni( _growupActorData.awakenLevel, _current_awake_point, 0, _awake_limit_exp, 0.5f);
			}
			else
			{
				awakeLevelBar.Init(0, 0, 0, 0, false);
			}
		}
	}

	/// <summary>
	/// Sums the awake points of ingredients that share the hero's bundle ID or are avatar-awaken
	/// materials. Each adds half its probPoint, truncated: 30 and 45 give 15 + 22 = 37. Nothing is
	/// added once the hero's awaken level reaches 5, and a sum above 100 is returned as 100.
	/// </summary>
	private int GetIngredientAwakePoint()
	{
		float _sum_point		= 0f;
		if( null != _growupActorData && null != ingredientSlotArray && 0 < ingredientSlotArray.Length )
		{
			ActorData _ingredient_actor_data = null;
			for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
			{
				_ingredient_actor_data = ingredientSlotArray[i].actorData;
				if( null == _ingredient_actor_data )
					continue;

				if( _growupActorData.actorBundleID == _ingredient_actor_data.actorBundleID || _ingredient_actor_data.actorScript.ActorMaterialType == GDE_ActorMaterialType.AvatarAwaken )
				{
					if( _growupActorData.awakenLevel < 5 )
					{
						int _add_point = (int)(ingredientSlotArray[i].probPoint * 0.5f);
						_sum_point += _add_point;
					}
				}
			}
		}
		return 100f < _sum_point ? _awake_limit_exp : (int)_sum_point;
	}

	/// <summary>
	/// Adds the slots' exp in order and stops at the first slot with zero exp, so ingredients are
	/// expected to fill the slots from the front. Slots holding 120, 80, 0 and 50 give 200.
	/// </summary>
	private int GetSumExp()
	{
		int _sum_add_exp = 0;
		if( null != ingredientSlotArray && 0 < ingredientSlotArray.Length )
		{
			for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
			{
				if( null != ingredientSlotArray[i] && ingredientSlotArray[i].addExp == 0 )
					return _sum_add_exp;

				_sum_add_exp +=ingredientSlotArray[i].addExp;
			}
		}
		return _sum_add_exp;
	}

	/// <summary>
	/// Locks the button and slot touches while the feed animation plays, then schedules this slot
	/// to clear.
	/// </summary>
	private void OnAniStartIngredient(int _index, float _anim_length)
	{
		_isAniStart = true;
		SetGrowupButton();
		StartCoroutine( OnProcess_ClearIngredientSlot(_index, _anim_length) );
	}

	private IEnumerator OnProcess_ClearIngredientSlot(int _index, float _anim_length)
	{
		// Clears 0.2 seconds before the animation length ends: a 1.0 s animation clears at 0.8 s.
		yield return new WaitForSeconds(_anim_length - 0.2f);

		if( 0 <= _index && _index < ingredientSlotArray.Length && null != ingredientSlotArray[_index] )
		{
			ingredientSlotArray[_index].Clear();
		}
	}

	/// <summary>
	/// Selecting a new hero restarts the panel, so the slots are emptied and every preview is
	/// redrawn for that hero.
	/// </summary>
	private void OnSelectedActorData(ActorData _data)
	{
		Init();
	}

	private void OnChangedIngredientList()
	{
		TryIngredientArray();
	}

	/// <summary>
	/// Empties the slots only. ActorDataMgr's ingredient list is left alone; OpenWindow and
	/// CloseWindow clear that.
	/// </summary>
	private void ClearIngredientArray()
	{
		if( 0 < ingredientSlotArray.Length )
		{
			for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
			{
				ingredientSlotArray[i].Clear();
			}
		}
	}

	private void ClearAniEnable()
	{
		if( 0 < ingredientSlotArray.Length )
		{
			for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
			{
				ingredientSlotArray[i].SetAniEnable(false);
			}
		}
	}

	//===============================================================
	//--- Unity Functions(Public)
	//===============================================================

	private void OnEnable()
	{
		// Ran Ui Event
		TouchSlotUI.eventClick					+= OnClickTouchSlot;

		// Data
		ActorDataMgr.eventSelectedActorData		+= OnSelectedActorData;
		// Each handler added here is removed in OnDisable, so a disabled panel reacts to no
		// ActorDataMgr event.
		ActorDataMgr.eventChangedIngredientList += OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData		+= OnChangedActorData;
		ActorDataMgr.eventAniAllEndIngredient	+= OnAniEndIngredient;
		ActorDataMgr.eventAniStartIngredient	+= OnAniStartIngredient;
		ActorDataMgr.eventOpenAwakeSkill		+= OnOpenAwakeSkill;
	}

	private void SetGrowupCardSlot()
	{
		if( null != growupCardSlot )
		{
			growupCardSlot.Init(_growupActorData, false, false, 0.0f);
			growupCardSlot.SetMark(_growupActorData);
		}
	}

	/// <summary>
	/// The bar shows the hero's exp now and, with the picked ingredients, where it will end.
	/// </summary>
	private void SetExpData()
	{
		// _addExp is stored even when the bar is missing, because OnClickGrowup sends it with the
		// feed.
		_addExp = GetSumExp();

		if( null == nextExpBar )
			return;

		if( null == _growupActorData )
		{
			nextExpBar.Init(0, 0, 0, 0, false);
			return;
		}

		int _calc_level, _calc_exp, _min_exp, _max_exp;
		FindCurGrowupInfo(_growupActorData, out _calc_level, out _calc_exp, out _min_exp, out _max_exp);

		// The bar starts from the hero's present level and exp, then moves without animation to
		// the level and exp that FindCurGrowupInfo predicts.
		nextExpBar.Init(_growupActorData.actorSerialID, _growupActorData.actorLevel, _growupActorData.actorExp, _growupActorData.actorMinExp, _growupActorData.actorMaxExp, false);
		nextExpBar.PlayNextStateNoAni(_calc_level, _calc_exp, _min_exp, _max_exp, 0.5f);
	}

	/// <summary>
	/// Feeding costs the combine price of every picked ingredient.
	/// </summary>
	private void SetGrowupGoldText()
	{
		// The cost sums every slot, not only those before the first empty one: combine prices of
		// 500 and 300 cost 800.
		_growupGold = 0;

		if( null != ingredientSlotArray )
		{
			for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
			{
				ActorData _ingredient = ingredientSlotArray[i].actorData;
				if( null != _ingredient && null != _ingredient.actorScript )
					_growupGold += _ingredient.actorScript.CombinePrice;
			}
		}

		if( null != growupGoldText )
			growupGoldText.SetLocaleKey( Helper_Account.ConvertGoodsNumber( _growupGold ) );
	}

	private void SetGrowupButton()
	{
		if( null == disableTextObj )
			return;

		// The button and the enabled-state text are found once, as the parents of disableTextObj
		// and growupGoldText. Without disableTextObj nothing changes.
		if( null == _growupButton )
			_growupButton = disableTextObj.transform.parent.GetComponent<Button>();

		if( null == _ableTextObj && null != growupGoldText )
			_ableTextObj = growupGoldText.transform.parent.gameObject;

		bool _interactable = IsGrowupBtnState();

		if( null != _growupButton )
			_growupButton.interactable = _interactable;

		UIMgr.SetActive(_ableTextObj, _interactable);
		disableTextObj.SetActive(!_interactable);
	}

	/// <summary>
	/// Feeding needs a hero, at least one ingredient, enough gold and no animation playing.
	/// </summary>
	private bool IsGrowupBtnState()
	{
		// GetSumExp above zero means the first slot holds an ingredient that gives exp. The gold
		// check uses _growupGold as SetGrowupGoldText last summed it.
		return null != _growupActorData && false == _isAniStart && 0 < GetSumExp()
			&& _growupGold <= CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold);
	}

	private void SetNextLevelExpText()
	{
		if( null == nextLevelExpText )
			return;

		// Exp still needed for the next level, from the hero's own values and ignoring the
		// ingredients; it is zero at max level.
		int _need_exp = 0;
		if( null != _growupActorData && false == _growupActorData.isMaxLevel )
			_need_exp = _growupActorData.actorMaxExp - _growupActorData.actorExp;

		nextLevelExpText.SetLocaleKey( Helper_Account.ConvertGoodsNumber( _need_exp ) );
	}

	/// <summary>
	/// Fills the slots with the picked ingredients in the order picked.
	/// </summary>
	private void TryIngredientArray()
	{
		List<ActorData> _ingredient_list = ActorDataMgr.Instance.ingredientList;

		// Slot i takes ingredient i. Slots past the list are cleared, and so are all slots when no
		// hero is set; ingredients past the slot count are not shown.
		for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
		{
			if( i < _ingredient_list.Count && null != _growupActorData )
			{
				ActorData _ingredient = _ingredient_list[i];
				// Each slot holds the exp this ingredient gives this hero and its awake
				// probability, which GetSumExp and GetIngredientAwakePoint read back.
				ingredientSlotArray[i].Init(_ingredient, Helper_Actor.GetActorCombineExp(_growupActorData, _ingredient),
											(null != _ingredient.actorScript) ? _ingredient.actorScript.AwakeProb : 0f);
			}
			else
			{
				ingredientSlotArray[i].Clear();
			}
		}

		UpdateGrowupData();
	}

	/// <summary>
	/// Button: feeds the picked ingredients to the hero.
	/// </summary>
	public void OnClickGrowup()
	{
		// Uses the same check as the button, so a click during an animation or without enough gold
		// does nothing.
		if( IsGrowupBtnState() )
		{
			ActorDataMgr.Instance.TryActorGrowup(_growupActorData, ActorDataMgr.Instance.ingredientList, _addExp, _growupGold, GetIngredientAwakePoint());
		}
	}

	/// <summary>
	/// A touched ingredient slot gives its hero back to the list.
	/// </summary>
	private void OnClickTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		if( null == _slot_ui || _isAniStart )
			return;

		for (int i = 0, count = ingredientSlotArray.Length; i < count; ++i)
		{
			GrowupIngredientSlot _slot = ingredientSlotArray[i];
			// Finds the slot whose card was touched and toggles that hero through ActorDataMgr,
			// passing the slot count along.
			if( null != _slot.actorSlot && _slot.actorSlot.gameObject == _slot_ui.gameObject && null != _slot.actorData )
			{
				ActorDataMgr.Instance.ToggleIngredient(_slot.actorData, ingredientSlotArray.Length);
				return;
			}
		}
	}

	/// <summary>
	/// After the feed the panel starts over for the grown hero; a level gained is shown in its
	/// sub-window.
	/// </summary>
	private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		// Handles growth results only for the hero shown here; other modes and other heroes are
		// ignored.
		if( _type != HeroInfoType.Growup || _actor_data != _growupActorData )
			return;

		Init();

		// beforeLevel below actorLevel means the feed raised the hero's level.
		if( _actor_data.beforeLevel < _actor_data.actorLevel )
		{
			SubWindow_ActorLevelup.info.SetData(_actor_data);
			UIMgr.OpenSubWindow(SubWindowType.actorLevelUP);
		}
	}

	/// <summary>
	/// An awakening the feed gave shows the awake skill it opened.
	/// </summary>
	private void OnOpenAwakeSkill(ActorData _actor_data, int _open_index)
	{
		UIMgr.OpenSubWindow(SubWindowType.actorAwake);
	}

	/// <summary>
	/// All slot animations have ended: touches and the button unlock, and the panel is rebuilt from
	/// the updated hero.
	/// </summary>
	private void OnAniEndIngredient()
	{
		_isAniStart = false;
		ClearAniEnable();
		Init();
	}

	private void OnDisable()
	{
		TouchSlotUI.eventClick					-= OnClickTouchSlot;

		ActorDataMgr.eventSelectedActorData		-= OnSelectedActorData;
		ActorDataMgr.eventChangedIngredientList -= OnChangedIngredientList;
		ActorDataMgr.eventChangedActorData		-= OnChangedActorData;
		ActorDataMgr.eventAniAllEndIngredient	-= OnAniEndIngredient;
		ActorDataMgr.eventAniStartIngredient	-= OnAniStartIngredient;
		ActorDataMgr.eventOpenAwakeSkill		-= OnOpenAwakeSkill;
	}
}
