using UnityEngine;

public partial class HeroRuneInventory : MonoBehaviour
{
	public RuneInventory_AllList runeAllListUI;
	public RuneInventory_RuneList runeListUI;
	public AnimationCurve aniOpenCurve;
	public AnimationCurve aniCloseCurve;
	TweenPosition _TweenPosition;
	GameObject _parentObj;

	#region public function;
	public void InitData()
	{
		if (null != runeAllListUI)
			runeAllListUI.InitData();
	}

	/// <summary>
	/// onclick rune inventory;
	/// </summary>
	public void OnOffRuneInven()
	{
		// if close rune inventory;
		if (IsCloseInventory())
			OpenInventory();
		else
			CloseInventory();
	}

	void Init()
	{
		// close rune list arry;
		CloseRuneList();

		// active all rune list;
		UIMgr.SetActive(runeAllListUI.gameObject, true);
	}

	/// <summary>
	/// set tween curve that rise;
	/// </summary>
	void OpenAniCurve()
	{
		// set active true;
		SetActiveInventory(true);

		if (null != _TweenPosition)
		{
			// The same TweenPosition plays both directions; swapping the curve and resetting to
			// the beginning restarts it from the start.
			_TweenPosition.animationCurve = aniOpenCurve;
			_TweenPosition.ResetToBeginning();
			_TweenPosition.enabled = true;
		}
	}

	/// <summary>
	/// set tween curve that down;
	/// </summary>
	void CloseAniCurve()
	{
		// The close curve is started and then the object is deactivated at once, so the closing
		// motion may not be visible.
		if (null != _TweenPosition)
		{
			_TweenPosition.animationCurve = aniCloseCurve;
			_TweenPosition.ResetToBeginning();
			_TweenPosition.enabled = true;
		}

		// set active false;
		SetActiveInventory(false);
	}


	/// <summary>
	/// set rune inventory activie/ deacitve;
	/// * to enable/ disable the rune-slot event;
	/// </summary>
	/// <param name="_active"></param>
	public void SetActiveInventory(bool _active)
	{
		// The parent is cached on first use; it is shown and hidden together with this object so
		// the whole inventory panel follows the state.
		if (null == _parentObj)
			_parentObj = gameObject.transform.parent.gameObject;

		if (_parentObj != null && _parentObj.activeSelf != _active)
		{
			_parentObj.SetActive(_active);
		}

		if (this.gameObject.activeSelf != _active)
			this.gameObject.SetActive(_active);
	}


	/// <summary>
	/// Entering growth or promote mode closes the inventory; leaving those modes does nothing.
	/// </summary>
	void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		switch (_info_type)
		{
			case HeroInfoType.Growup:
			case HeroInfoType.Promote:
				if (_is_mode)
					CloseInventory();
				break;
		}
	}

	void SetActiveRuenList(bool _is_open_all_list)
	{
		UIMgr.SetActive(runeListUI.gameObject, !_is_open_all_list);
		UIMgr.SetActive(runeAllListUI.gameObject, _is_open_all_list);
	}

	// close rune list array;
	void CloseRuneList()
	{
		if (null != runeAllListUI)
			runeAllListUI.gameObject.SetActive(false);

		if (null != runeListUI)
			runeListUI.gameObject.SetActive(false);
	}

	bool IsOpenInventory()
	{
		return runeAllListUI.gameObject.activeSelf || runeListUI.gameObject.activeSelf;
	}

	/// <summary>
	/// Open or closed state is read from the two list objects, so both runeAllListUI and runeListUI
	/// must be assigned.
	/// </summary>
	bool IsCloseInventory()
	{
		return !runeAllListUI.gameObject.activeSelf && !runeListUI.gameObject.activeSelf;
	}

	#endregion;


	#region virtual - public function;
	void OnEnable()
	{
		// get tween position component;
		if (null == _TweenPosition)
			_TweenPosition = this.GetComponent<TweenPosition>();

		TouchSlotUI.eventClick += OnClickRuneSlot;
		RuneDataMgr.eventChangedSelectRuneData += OnChangedSelectRuneData;

		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
	}
	#endregion;

	#region open / close;
	public void OpenInventory()
	{
		Init();
		OpenAniCurve();
		ActorDataMgr.SendEvent_OpenRuneInven(true);
	}

	public void CloseInventory()
	{
		if (IsOpenInventory())
		{
			CloseRuneList();
			CloseAniCurve();
			ActorDataMgr.SendEvent_OpenRuneInven(false);
		}
	}
	#endregion;

	#region event process;
	/// <summary>
	/// A rune set card of the full list opens the list of that set's runes.
	/// </summary>
	void OnClickRuneSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		if (_slot_ui == null || _slot_ui.touchSlotType != GameSlotType.RuneCardSlot)
			return;

		if (null != runeAllListUI && null != runeAllListUI.scrollContent && 0 <= runeAllListUI.scrollContent.GetInstanceObjectIndex(_slot_ui.gameObject))
		{
			SetActiveRuenList(false);
			RuneCardSlotUI card = _slot_ui.GetComponent<RuneCardSlotUI>();
			if (null != card && null != card.runeSetScript)
				runeListUI.UpdateRuenDataList(card.runeSetScript.ID);
		}
	}

	/// <summary>
	/// A picked rune is shown in the owned rune popup.
	/// </summary>
	void OnChangedSelectRuneData(RuneData _rune_data)
	{
		if (_rune_data != null && IsOpenInventory())
		{
			SubWindow_HasItemInfo.runeData = _rune_data;
			UIMgr.OpenSubWindow(SubWindowType.actorHasItemInfo);
		}
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnClickRuneSlot;
		RuneDataMgr.eventChangedSelectRuneData -= OnChangedSelectRuneData;

		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
	}
	#endregion;
}
