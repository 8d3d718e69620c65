/*
 * Fills the scrolling hero card list, keeps the selected hero, and handles sorting, class and
 * element filters, and picking heroes for sale. An ActorDataList holds the heroes with the current
 * sort type and filter. PreCache sets the list up, registers this object as its handler and wires
 * the scroll view's item callback; Init then starts its processing and restores the selection,
 * sort arrows and filters. The scroll view asks for each position through GetActorData, which
 * reads the list backwards for an ascending order. Static events, added in OnEnable and removed in
 * OnDisable, trigger the redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public partial class HeroInfoWindow_ActorList : MonoBehaviour, IActorDataHandler
{
	public WideActorList wideActorListWindow;
	public HeroListAlign heroListAlign;
	public HeroListSell heroListSell;
	public ScrollContent_ActorCardSlotUI contentActorList;
	public HeroListAlign_ClassGroup HeroListAlignClassGroup;
	public HeroListAlign_AttributeGroup HeroListAlignAttributeGroup;
	/// <summary>
	/// These are the ascending flags for each sort, kept equal to the stored options by
	/// SetLevelAlignUp and SetGradeAlignUp. GetActorData reads the list from its end when the
	/// active sort's flag is set.
	/// </summary>
	private bool _isLevelAlignUp;
	private bool _isGradeAlignUp;
	private ActorDataFilter _actorDataFilter = default(ActorDataFilter);
	private ActorDataList _actorDataList = new ActorDataList();
	/// <summary>
	/// Serials of the heroes picked for sale. SetSellSerialList toggles them, and cancelling,
	/// leaving sell mode or a finished sale empties the list.
	/// </summary>
	private List<ulong> _sellHeroSerialList = new List<ulong>();
	/// <summary>
	/// Set only by OnChangedHeroInfoMode for the Sell mode; it decides whether a card click picks
	/// the hero for sale or selects it.
	/// </summary>
	private bool _isSellMode;
	public void SetLevelAlignUp(bool isOk)
	{
		// The value is saved first and then read back, so the flag holds what storage returns.
		DataStorage.Option_Game.SaveLevelSortAlign(isOk);
		this._isLevelAlignUp = DataStorage.Option_Game.LoadLevelSortAlign();
	}
	public void SetGradeAlignUp(bool isOk)
	{
		DataStorage.Option_Game.SaveBaiscSortAlign(isOk);
		this._isGradeAlignUp = DataStorage.Option_Game.LoadBasicSortAlign();
	}
	public bool GetLevelAlignUp()
	{
		return this._isLevelAlignUp;
	}
	public bool GetGradeAlignUp()
	{
		return this._isGradeAlignUp;
	}
	public void PreCache()
	{
		if (this._actorDataList != null)
		{
			this.contentActorList.eventItemUpdate = new Action<int, ActorCardSlotUI>(this.OnScrollUpdateActorListItem);
			this._actorDataList.Init(ActorDataAlignType.Normal, ActorIgnoreFilter.None, this._actorDataFilter, false);
			this._actorDataList.SetHandler(this);
			this._actorDataList.ReloadActorList(true);
			this.contentActorList.PreInit();
		}
	}
	public void Init()
	{
		if (this._actorDataList != null)
		{
			this._actorDataList.BeginProcess();
			// Keeps the current selection if that hero is still listed, before the arrows and
			// filters are restored.
			this.InitSelectActorData(false);
			this.SetAlign();
			this.LoadAlignFilter();
		}
	}
	private void LoadAlignFilter()
	{
		if (null != this.HeroListAlignClassGroup)
		{
			this.HeroListAlignClassGroup.LoadFilterData();
		}
		if (null != this.HeroListAlignAttributeGroup)
		{
			this.HeroListAlignAttributeGroup.LoadFilterData();
		}
	}
	public void InitSortAlign()
	{
		// A stored ascending direction is reapplied only when it is true and differs from the
		// in-memory flag. Grade is handled first, and HeroListBasicSort stores level as false. So
		// when both are stored as true, the level check that follows reads false and grade
		// ordering wins.
		bool flag = DataStorage.Option_Game.LoadBasicSortAlign();
		if (flag && DataStorage.Option_Game.LoadBasicSortAlign() != this._isGradeAlignUp)
		{
			this.HeroListBasicSort(true);
		}
		bool flag2 = DataStorage.Option_Game.LoadLevelSortAlign();
		if (flag2 && DataStorage.Option_Game.LoadLevelSortAlign() != this._isLevelAlignUp)
		{
			this.HeroListLevelSort(true);
		}
	}
	public void OnClickBasicSort()
	{
		bool flag = DataStorage.Option_Game.LoadBasicSortAlign();
		// The direction flips only when the list is already in grade or normal order. Coming from
		// level order, the click switches to grade order with the stored direction unchanged.
		if (this._actorDataList.curAlignType == ActorDataAlignType.Grade || this._actorDataList.curAlignType == ActorDataAlignType.Normal)
		{
			flag = !flag;
			DataStorage.Option_Game.SaveBaiscSortAlign(flag);
		}
		this.HeroListBasicSort(flag);
	}
	public void OnClickLevelSort()
	{
		bool flag = DataStorage.Option_Game.LoadLevelSortAlign();
		// As for grade, a click toggles the direction only while level order is active.
		if (this._actorDataList.curAlignType == ActorDataAlignType.Level)
		{
			flag = !flag;
			DataStorage.Option_Game.SaveLevelSortAlign(flag);
		}
		this.HeroListLevelSort(flag);
	}
	/// <summary>
	/// Sets the level direction, stores the grade direction as false, makes level the sort type,
	/// and redraws with the list's count.
	/// </summary>
	private void HeroListLevelSort(bool isLevelSort)
	{
		if (null != this.heroListAlign)
		{
			this.heroListAlign.SetRotationLevelArrow();
		}
		if (this._actorDataList != null)
		{
			this.SetLevelAlignUp(isLevelSort);
			this.SetGradeAlignUp(false);
			this._actorDataList.curAlignType = ActorDataAlignType.Level;
			this.contentActorList.TryListUpdate(this._actorDataList.Count, false);
		}
	}
	private void HeroListBasicSort(bool isGradeSort)
	{
		if (null != this.heroListAlign)
		{
			this.heroListAlign.SetRotationGradeArrow();
		}
		if (this._actorDataList != null)
		{
			this.SetGradeAlignUp(isGradeSort);
			this.SetLevelAlignUp(false);
			this._actorDataList.curAlignType = ActorDataAlignType.Grade;
			this.contentActorList.TryListUpdate(this._actorDataList.Count, false);
		}
	}
	public void OnClickSelectCancel()
	{
		this.ClearSellSerialList();
		this.TryActorListUpdate();
	}
	public void OnClickWideActorList()
	{
		// Opens only when the arrows' grade and level effects and the wide window all exist. The
		// wide window gets this same ActorDataList, so it shows the same order and filter, and
		// SetAsLastSibling draws it above its siblings.
		if (null != this.heroListAlign && null != this.heroListAlign.gradeEffect && null != this.heroListAlign.levelEffect && null != this.wideActorListWindow)
		{
			this.wideActorListWindow.transform.SetAsLastSibling();
			this.wideActorListWindow.actorDataList = this._actorDataList;
			this.wideActorListWindow.OpenWindow();
		}
	}
	private void SetAlign()
	{
		if (null != this.heroListAlign)
		{
			// The arrows show when either direction is ascending; with both off they are cleared.
			// The effect follows the current sort type either way.
			if (this._isLevelAlignUp || this._isGradeAlignUp)
			{
				this.heroListAlign.SetRotationLevelArrow(this._isLevelAlignUp);
				this.heroListAlign.SetRotationGradeArrow(this._isGradeAlignUp);
			}
			else
			{
				this.heroListAlign.ClearArrow();
			}
			this.heroListAlign.SetActiveEffect(this._actorDataList.curAlignType);
		}
	}
	private void SetSellSerialList(ulong _serial_id)
	{
		if (this._sellHeroSerialList != null)
		{
			// Toggles the serial: a picked one is removed, and any other is added.
			if (this.IsSellSerialList(_serial_id))
			{
				this._sellHeroSerialList.Remove(_serial_id);
			}
			else
			{
				this._sellHeroSerialList.Add(_serial_id);
			}
		}
	}
	private void ClearSellSerialList()
	{
		if (this._sellHeroSerialList != null && 0 < this._sellHeroSerialList.Count)
		{
			this._sellHeroSerialList.Clear();
		}
	}
	private void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		// Leaving growth re-checks the selection. Entering or leaving Sell records the mode, and
		// leaving it drops all picks. Leaving transcendence only redraws.
		switch (_info_type)
		{
		case HeroInfoType.Growup:
			if (!_is_mode)
			{
				this.InitSelectActorData(false);
			}
			break;
		case HeroInfoType.Sell:
			this._isSellMode = _is_mode;
			if (!_is_mode)
			{
				this.ClearSellSerialList();
				this.TryActorListUpdate();
			}
			break;
		case HeroInfoType.Transcend:
			if (!_is_mode)
			{
				this.TryActorListUpdate();
			}
			break;
		}
	}
	private void OnChangedScrollSize()
	{
		if (null != this.contentActorList)
		{
			this.contentActorList.UpdateContentSize();
		}
	}
	private void TryListUpdate_Filter()
	{
		// Refreshes only when the window's filter differs from the one the list uses, after
		// copying it over.
		if (this._actorDataList.curActorDataFilter != this._actorDataFilter)
		{
			this._actorDataList.curActorDataFilter = this._actorDataFilter;
			this.TryActorListUpdate();
		}
	}
	private void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		// Growth, promotion and transcendence rerun Init, which keeps the selection while the hero
		// is still listed. A profile change only redraws the cards.
		switch (_type)
		{
		case HeroInfoType.Growup:
		case HeroInfoType.Promote:
		case HeroInfoType.Transcend:
			this.Init();
			break;
		case HeroInfoType.Profile:
			this.TryActorListUpdate();
			break;
		}
	}
	private void OnSelectedActorData(ActorData _data)
	{
		this.TryActorListUpdate();
	}
	private void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		this.TryActorListUpdate();
	}
	private void OnHeroLock(bool _is_lock, ActorData _actor_data)
	{
		this.TryActorListUpdate();
	}
	private void TryActorListUpdate()
	{
		if (null != this.contentActorList)
		{
			this.contentActorList.TryListUpdate();
		}
	}
	private bool CheckSellActorData(ActorData _data)
	{
		// The checks run in order, and the first failure shows its message: team leader, locked,
		// explore team, then battle or defense team. Null data is refused without a message.
		if (_data != null)
		{
			if (_data.IsTeamLeader)
			{
				Helper_MsgBox.ShowMsg((int)ActionCode.Actor.combine_unregiste_account_leader);
				return false;
			}
			if (_data.IsLockActor)
			{
				Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Hero_lock);
				return false;
			}
			if (_data.isExploreTeamMember)
			{
				Helper_MsgBox.ShowMsg((int)ActionCode.Actor.explore_hero_sell);
				return false;
			}
			if (_data.isTeamMember || _data.isDefenseMember)
			{
				Helper_MsgBox.ShowMsg((int)ActionCode.Actor.Combine_unregiste_team_member);
				return false;
			}
			return true;
		}
		return false;
	}
	private bool IsSellSerialList(ulong _serial_id)
	{
		// True when the serial is among the picked ones; an empty or null list gives false.
		return this._sellHeroSerialList != null && 0 < this._sellHeroSerialList.Count && _serial_id == this._sellHeroSerialList.Find((ulong serialID) => serialID == _serial_id);
	}
	private void OnEnable()
	{
		TouchSlotUI.eventClick += new Action<TouchSlotUI, PointerEventData>(this.OnClickActorSlot);
		ActorDataMgr.eventSellHero += new Action<List<ulong>>(this.OnSellHero);
		ActorDataMgr.eventChangedHeroInfoMode += new Action<HeroInfoType, bool>(this.OnChangedHeroInfoMode);
		ActorDataMgr.eventChangedScrollSize += new Action(this.OnChangedScrollSize);
		ActorDataMgr.eventChangedClassAlignType += new Action(this.OnChangedClassAlignType);
		ActorDataMgr.eventChangedElementAlignType += new Action(this.OnChangedElementAlignType);
		ActorDataMgr.eventSelectedActorData += new Action<ActorData>(this.OnSelectedActorData);
		ActorDataMgr.eventHerolock += new Action<bool, ActorData>(this.OnHeroLock);
		ActorDataMgr.eventChangedActorData += new Action<HeroInfoType, ActorData>(this.OnChangedActorData);
		BattleTeamMgr.eventChangedBattleTeamMember += new Action<BattleTeamType>(this.OnChangedBattleTeamMember);
	}
	private void OnDisable()
	{
		// Each -= pairs with an += in OnEnable. A newly built delegate for the same method
		// compares equal, so it removes the added one.
		TouchSlotUI.eventClick -= new Action<TouchSlotUI, PointerEventData>(this.OnClickActorSlot);
		ActorDataMgr.eventSellHero -= new Action<List<ulong>>(this.OnSellHero);
		ActorDataMgr.eventChangedHeroInfoMode -= new Action<HeroInfoType, bool>(this.OnChangedHeroInfoMode);
		ActorDataMgr.eventChangedScrollSize -= new Action(this.OnChangedScrollSize);
		ActorDataMgr.eventChangedClassAlignType -= new Action(this.OnChangedClassAlignType);
		ActorDataMgr.eventChangedElementAlignType -= new Action(this.OnChangedElementAlignType);
		ActorDataMgr.eventSelectedActorData -= new Action<ActorData>(this.OnSelectedActorData);
		ActorDataMgr.eventHerolock -= new Action<bool, ActorData>(this.OnHeroLock);
		ActorDataMgr.eventChangedActorData -= new Action<HeroInfoType, ActorData>(this.OnChangedActorData);
		BattleTeamMgr.eventChangedBattleTeamMember -= new Action<BattleTeamType>(this.OnChangedBattleTeamMember);
	}
	private void Awake()
	{
		// The align and sell panels share the ScrollSizeAlign on this object.
		ScrollSizeAlign component = base.GetComponent<ScrollSizeAlign>();
		if (null != this.heroListAlign)
		{
			this.heroListAlign.SetScrollSizeAlign(component);
		}
		if (null != this.heroListSell)
		{
			this.heroListSell.SetScrollSizeAlign(component);
		}
	}
	public void CloseWideAcotrList()
	{
		if (null != this.wideActorListWindow)
		{
			this.wideActorListWindow.CloseWindow();
		}
	}
	public void OnCloseAcotrList()
	{
		if (null != this.heroListAlign)
		{
			this.heroListAlign.OnClickCloseAlign();
		}
		if (null != this.heroListSell)
		{
			this.heroListSell.OnClickCloseSell();
		}
	}
	private void AddTeamList(BattleTeam _team_data, ref List<ActorData> _data_list)
	{
		// Adds non-null team members whose serial is not yet in the list, so a hero in several
		// teams is added once. The lambda runs inside Find, so it sees the current i.
		if (_team_data != null)
		{
			ActorData[] actorArray = _team_data.actorArray;
			int i = 0;
			int num = actorArray.Length;
			while (i < num)
			{
				if (actorArray[i] != null)
				{
					ActorData actorData = _data_list.Find((ActorData data) => data.actorSerialID == actorArray[i].actorSerialID);
					if (actorData == null)
					{
						_data_list.Add(actorArray[i]);
					}
				}
				i++;
			}
		}
	}
	private void AlignNewActorList()
	{
		List<ActorData> list = new List<ActorData>();
		this.AddNewList(ref list);
		this.InsertActorList(list);
	}
	private void InsertActorList(List<ActorData> _actor_list)
	{
		// Moves the given heroes to the front of the list. Nothing happens when the list is empty,
		// and heroes not found in it are skipped.
		List<ActorData> actorList = this._actorDataList.actorList;
		if (actorList == null || actorList.Count <= 0)
		{
			return;
		}
		if (this._actorDataList.curAlignType == ActorDataAlignType.Level)
		{
			_actor_list.Sort(new ActorComparer_Level());
		}
		else
		{
			_actor_list.Sort(new ActorComparer_Grade());
		}
		// The heroes are sorted, reversed, and then each inserted at index 0, so the last one
		// inserted ends up first and the front keeps the comparer's order. Example: sorted X, Y, Z
		// becomes Z, Y, X, and inserting Z, Y, X in turn leaves X, Y, Z at the front.
		_actor_list.Reverse();
		int i = 0;
		int count = _actor_list.Count;
		while (i < count)
		{
			if (_actor_list[i] != null)
			{
				ActorData actorData = actorList.Find((ActorData data) => data.actorSerialID == _actor_list[i].actorSerialID);
				if (actorData != null)
				{
					actorList.Remove(actorData);
					actorList.Insert(0, actorData);
				}
			}
			i++;
		}
	}
	public ActorDataList GetActorDataList()
	{
		return this._actorDataList;
	}
	public void NotifyChangedActorDataList()
	{
		if (null != this.contentActorList)
		{
			// Level order is left as the list produced it. Otherwise, team members go to the front
			// and then new heroes; as the later insert, the new heroes end up ahead of the team
			// members.
			if (this._actorDataList.curAlignType != ActorDataAlignType.Level)
			{
				this.AlignTeamList();
				this.AlignNewActorList();
			}
			this.contentActorList.TryListUpdate(this._actorDataList.Count, false);
		}
	}
	/// <summary>
	/// The hero shown at a list position: an ascending order reads the list from its end.
	/// </summary>
	public ActorData GetActorData(int _item_index)
	{
		bool is_up = (this._actorDataList.curAlignType == ActorDataAlignType.Level) ? this._isLevelAlignUp : this._isGradeAlignUp;
		// Example: with 10 heroes in ascending order, item 0 reads index 9 and item 9 reads index
		// 0. In descending order the index passes through unchanged.
		int index = is_up ? (this._actorDataList.Count - 1 - _item_index) : _item_index;
		return this._actorDataList.GetActorData(index);
	}
	private void OnScrollUpdateActorListItem(int _item_index, ActorCardSlotUI _instance)
	{
		ActorData actorData = this.GetActorData(_item_index);
		// An empty position clears the reused card so it shows nothing from its last hero.
		if (actorData == null)
		{
			_instance.Clear();
			return;
		}
		_instance.Init(actorData, false, false, 0f);
		_instance.SetMark(actorData);
		_instance.SetSelectImage(actorData == ActorDataMgr.Instance.selectedActorData);
		// The sale check mark is shown only in sell mode.
		_instance.SetCheck(this._isSellMode && this.IsSellSerialList(actorData.actorSerialID));
	}
	/// <summary>
	/// Keeps the selected hero while it is still listed (unless _is_reset); otherwise the first hero
	/// shown is selected.
	/// </summary>
	private void InitSelectActorData(bool _is_reset)
	{
		ActorData selected = ActorDataMgr.Instance.selectedActorData;
		if (_is_reset || selected == null || !this._actorDataList.actorList.Contains(selected))
		{
			// Position 0 is the first card shown, whichever direction is active.
			selected = this.GetActorData(0);
		}
		ActorDataMgr.Instance.SelectActorData(selected);
	}
	/// <summary>
	/// A touched card selects its hero; in sell mode it is picked or unpicked for sale instead.
	/// </summary>
	private void OnClickActorSlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
	{
		if (_slot_ui == null || _slot_ui.touchSlotType != GameSlotType.ActorCardSlot || null == this.contentActorList)
		{
			return;
		}
		int index = this.contentActorList.GetInstanceObjectIndex(_slot_ui.gameObject);
		// A negative index is treated as no hero.
		ActorData actorData = (0 <= index) ? this.GetActorData(index) : null;
		if (actorData == null)
		{
			return;
		}
		if (this._isSellMode)
		{
			// A picked hero can always be unpicked. A new pick must pass CheckSellActorData, which
			// shows the reason when it fails.
			if (this.IsSellSerialList(actorData.actorSerialID) || this.CheckSellActorData(actorData))
			{
				this.SetSellSerialList(actorData.actorSerialID);
				this.TryActorListUpdate();
			}
			return;
		}
		ActorDataMgr.Instance.SelectActorData(actorData);
	}
	/// <summary>
	/// The heroes picked in sell mode go to the sell list popup with their gold price; it sells them.
	/// </summary>
	public void OnClickSell()
	{
		if (this._sellHeroSerialList != null && 0 < this._sellHeroSerialList.Count)
		{
			List<ActorData> actors = this._sellHeroSerialList.ConvertAll(serial => ActorDataMgr.Instance.GetActorData(serial));
			// Serials that no longer resolve to a hero are dropped before pricing.
			actors.RemoveAll(actor => null == actor);
			int price = 0;
			// Sums SellPrice over the heroes, counting 0 for a hero without a script. For example,
			// 100 and 250 give a gold price of 350.
			actors.ForEach(actor => price += (null != actor.actorScript) ? actor.actorScript.SellPrice : 0);
			SubWindow_SellList.InitData(true, false, (int)GDE_PriceType.Gold, price, actors);
			UIMgr.OpenSubWindow(SubWindowType.sellList);
		}
	}
	private void OnSellHero(List<ulong> _sell_list)
	{
		// Picks are dropped before Init, and InitSelectActorData chooses the first shown hero if
		// the selected one is no longer listed.
		this.ClearSellSerialList();
		this.Init();
	}
	private void OnChangedClassAlignType()
	{
		List<GDE_ActorClass> classList = HeroListAlign_ClassGroup.LoadActorClass();
		// An empty stored selection shows every class. Otherwise, each class from None up to, but
		// not including, End is shown or hidden by whether the stored list contains it.
		if (classList.Count == 0)
		{
			this._actorDataFilter.ShowAllActorClass();
		}
		else
		{
			for (GDE_ActorClass actorClass = GDE_ActorClass.None; actorClass < GDE_ActorClass.End; actorClass++)
			{
				if (classList.Contains(actorClass))
					this._actorDataFilter.ShowActor(actorClass);
				else
					this._actorDataFilter.HideActor(actorClass);
			}
		}
		this.TryListUpdate_Filter();
	}
	private void OnChangedElementAlignType()
	{
		List<GDE_ActorElement> elementList = HeroListAlign_AttributeGroup.LoadActorElement();
		// The same rule applies to elements.
		if (elementList.Count == 0)
		{
			this._actorDataFilter.ShowAllActorElement();
		}
		else
		{
			for (GDE_ActorElement actorElement = GDE_ActorElement.None; actorElement < GDE_ActorElement.End; actorElement++)
			{
				if (elementList.Contains(actorElement))
					this._actorDataFilter.ShowActor(actorElement);
				else
					this._actorDataFilter.HideActor(actorElement);
			}
		}
		this.TryListUpdate_Filter();
	}
	/// <summary>
	/// Adds the heroes marked as newly acquired (DataStorage.PlayInfo).
	/// </summary>
	private void AddNewList(ref List<ActorData> _data_list)
	{
		List<ActorData> actorList = this._actorDataList.actorList;
		for (int i = 0, count = actorList.Count; i < count; i++)
		{
			// A positive stored new mark counts as new.
			if (DataStorage.PlayInfo.LoadNewActor(actorList[i].actorSerialID) > 0)
			{
				_data_list.Add(actorList[i]);
			}
		}
	}
	/// <summary>
	/// Moves the members of the normal battle teams to the front, the first team first.
	/// </summary>
	private void AlignTeamList()
	{
		List<ActorData> list = new List<ActorData>();
		BattleTeamGroup group = BattleTeamMgr.Instance.GetTeamGroup(BattleTeamType.Normal);
		if (group != null)
		{
			// Every team index up to GetTeamMaxCount is tried, and AddTeamList skips missing
			// teams.
			for (int i = 0, count = group.GetTeamMaxCount(); i < count; i++)
			{
				this.AddTeamList(group.GetTeamData(i), ref list);
			}
		}
		this.InsertActorList(list);
	}
}
