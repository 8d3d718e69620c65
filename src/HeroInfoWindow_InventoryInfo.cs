using UnityEngine;

public partial class HeroInfoWindow_InventoryInfo : MonoBehaviour
{
	public HeroInfoWindow_Rune m_HeroInfo_Rune;
	public HeroInfoWindow_Accessory m_HeroInfo_Accessory;
	public ToggleGroupUI m_ToggleGroupUI;

	#region virtual - public method;
	/// <summary>
	/// Subscriptions here are removed in OnDisable; keep both lists matched so a disabled window
	/// never receives static events.
	/// </summary>
	void OnEnable()
	{
		ActorDataMgr.eventSelectedActorData += Init;
		ToggleGroupUI.eventClickToggle += OnChangedToggleEvent;

		// Opening most sub windows removes the tab-change handler and closing them adds it back,
		// so tabs are locked while such a window is open.
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnCloseSubWindow;

		// Resetting to toggle 0 on every enable means the rune tab is always shown first when the
		// window reappears.
		ToggleInit();
	}
	void OnDisable()
	{
		ActorDataMgr.eventSelectedActorData -= Init;
		ToggleGroupUI.eventClickToggle -= OnChangedToggleEvent;

		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
	}
	
	#endregion;


	// [Public Function]
	// init;
	public void Init(ActorData _data)
	{
		// Rune mode;
		if (m_HeroInfo_Rune != null)
			m_HeroInfo_Rune.Init(_data);

		// Accessory mode;
		if(m_HeroInfo_Accessory != null)
			m_HeroInfo_Accessory.Init(_data);
	}


	/// <summary>
	/// Same routing as the ActorData overload, for actors that come from battle data.
	/// </summary>
	public void Init(BattleActorData _data)
	{
		if (m_HeroInfo_Rune != null)
			m_HeroInfo_Rune.Init(_data);

		// Accessory mode;
		if (m_HeroInfo_Accessory != null)
			m_HeroInfo_Accessory.Init(_data);
	}

	public void InitData()
	{
		if (m_HeroInfo_Rune != null)
			m_HeroInfo_Rune.InitData();

		if (m_HeroInfo_Accessory != null)
			m_HeroInfo_Accessory.InitData();
	}

	// init toggle;
	void ToggleInit()
	{
		// Rune default toggle active;
		if (m_ToggleGroupUI != null)
		{
			m_ToggleGroupUI.SetDefaultToggleIndex(0);
			m_ToggleGroupUI.SetToggleOn(0);
		}
	}

	// ui active / deactive by toggle change;
	void OnChangedToggleEvent(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		if (_groupUI != m_ToggleGroupUI)
			return;

		// same index, return;
		if (_prev_index == _cur_index)
			return;

		// Repeats the check above; either one alone returns on a repeated click.
		if (_cur_index == _prev_index)
			return;

		// active by current toggle index;
		OnActiveInfo((eHeroInfoInvenToggleType)_cur_index);
	}


	/// <summary>
	/// The open inventory is closed before the tab objects are toggled, so it does not stay over
	/// the newly shown tab.
	/// </summary>
	void OnActiveInfo(eHeroInfoInvenToggleType toggleType)
	{
		// close rune or accessory inventory;
		CloseSubWindowForChangeTab(toggleType);


		// set rune ui active;
		if (m_HeroInfo_Rune != null)
			UIMgr.SetActive(m_HeroInfo_Rune.gameObject, toggleType == eHeroInfoInvenToggleType.HIT_RUNE);

		// set accessory ui active;
		if (m_HeroInfo_Accessory != null)
			UIMgr.SetActive(m_HeroInfo_Accessory.gameObject, toggleType == eHeroInfoInvenToggleType.HIT_ACC);
	}

	
	#region subwindow event process - private function;
	/// <summary>
	/// called on open sub window;
	/// </summary>
	/// <param name="_type"></param>
	void OnOpenSubWindow(SubWindowType _type)
	{
		// accessory or item info sub windows keep the tab change enabled;
		if (_type == SubWindowType.actorEquipAccessoryInfo ||
			_type == SubWindowType.actorHasAccessoryInfo ||
			_type == SubWindowType.actorEquipItemInfo || 
			_type == SubWindowType.actorHasItemInfo)
			return;


		// Remove toggle group action;
		// ==> can't change tab unless close subwindow;
		if (m_ToggleGroupUI != null)
			ToggleGroupUI.eventClickToggle -= OnChangedToggleEvent;
	}


	/// <summary>
	/// called on close sub window event;
	/// </summary>
	/// <param name="_type"></param>
	void OnCloseSubWindow(SubWindowType _type)
	{
		// accessory or item info sub windows keep the tab change enabled;
		if (_type == SubWindowType.actorEquipAccessoryInfo ||
			_type == SubWindowType.actorHasAccessoryInfo ||
			_type == SubWindowType.actorEquipItemInfo ||
			_type == SubWindowType.actorHasItemInfo)
			return;


		// add action;
		// ==> can change tab;
		if (m_ToggleGroupUI != null)
			ToggleGroupUI.eventClickToggle += OnChangedToggleEvent;
	}
	#endregion;

	/// <summary>
	/// close rune or accessory inventory;
	/// </summary>
	public void OnCloseInven()
	{
		// rune;
		if (m_HeroInfo_Rune != null)
			m_HeroInfo_Rune.OnCloseRuneInven();

		// accessory;
		if (m_HeroInfo_Accessory != null)
			m_HeroInfo_Accessory.OnCloseAccessoryInven();
	}

	/// <summary>
	/// Changing tabs closes both inventories and the tooltip of the tab that is left.
	/// </summary>
	void CloseSubWindowForChangeTab(eHeroInfoInvenToggleType toggleType)
	{
		OnCloseInven();

		if (toggleType == eHeroInfoInvenToggleType.HIT_RUNE)
			UIMgr.CloseSubWindow(SubWindowType.accessoryTooltip);
		else
			UIMgr.CloseSubWindow(SubWindowType.runeTooltip);
	}
}
