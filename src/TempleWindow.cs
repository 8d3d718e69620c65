/*
 * Runs the temple summon window, whose toggle group switches between three hero tabs and an
 * accessory tab. On open it subscribes to toggle, sub-window, mileage and gacha-sequence events,
 * shows tab 0, refreshes both mileage gauges and asks TempleMgr for mileage info; on close it
 * removes the same handlers. While any sub window other than the probability one is open, the
 * toggle handler is detached so the tab cannot change. The gacha state reported by the extend area
 * blocks escape until it returns to idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;
using System;

public partial class TempleWindow : MainWindow, IActorDataHandler
{
	public ToggleGroupUI				toggleGroup;
	public List<GameObject>				templeListGroups;
	public GameObject					listObject;
	public GameObject					topObject;
	public ActorInfoTooltipUI			summonActorInfoUI;
	public AccessoryInfoTooltipUI		summonAccessoryInfoUI;
	public Button						summonActorInfoButton;
	public Button						summonAccessoryInfoButton;
	public GameObject					summonActorInfoButtonEffect;
	public GameObject					summonAccessoryInfoButtonEffect;
	public GameObject					skipButton;
	public GameObject					autoSummonButton;
	public Animator						autoSummonEffect;
	public Image						autoSummonItemImage;
	public Text							autoSummonItemText;
	public Text							autoSummonCountText;
	public List<GameObject>				autoSummonPriceTypeList;
	public GameObject					newActorFragment;
	public GameObject					btnProbablity;
	public GameObject					specialSummonScroll;
	public SpriteList                   PricetypeSpriteList;

	public MileageControll				actorMileageControll;
	public MileageControll				accessoryMileageControll;
	public GameObject					eventObject;
  
	public GameObject					actorCountUI;
	public GameObject					accessoryCountUI;

	public HelpLink						helpLink;

	private LobbyExtendArea_Temple		_extendArea =	                null;
	/// <summary>
	/// Handed to callers through GetActorDataList; InitActorDataList sets this window as its
	/// handler.
	/// </summary>
	private ActorDataList				_actorDataList	=				new ActorDataList();
	private GachaState					_gachaState = GachaState.idle;

	/// <summary>
	/// The temple's tabs, in toggle order.
	/// </summary>
	enum WindowMode
	{
		/// <summary>
		/// Values 0 to 3 are compared with toggle indexes, so this order must match the toggle
		/// group and templeListGroups.
		/// </summary>
		Normal,
		Friend,
		Premium,
		Accessory,
	}
  
  protected override WindowType GetWindowType()
	{
		return WindowType.temple;
	}

	protected override void InitWindow()
	{
		InitActorDataList();
	}

	void InitActorDataList()
	{
		ActorDataAlignType				align = ActorDataAlignType.Normal;
		
		_actorDataList.Init(align, ActorIgnoreFilter.None, default(ActorDataFilter));
		_actorDataList.SetHandler(this);
	}

	/// <summary>
	/// Opens on the hero summon tab with the mileage gauges; summons refresh them.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		ToggleGroupUI.eventClickToggle += OnClickToggle;
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnClosedSubWindow;
		TempleMgr.eventUpdateMileage += UpdateMileage;
		LobbyExtendArea_Temple.eventCachaSequenceEvent += OnGachaSequence;

		UpdateCaregory();
		UpdateMileage(eMileageType.MILT_ACTOR);
		UpdateMileage(eMileageType.MILT_ACCESSORY);
		// The gauges are drawn from the data held now, then mileage info is requested. The
		// eventUpdateMileage handler subscribed above redraws a gauge whenever TempleMgr raises
		// that event.
		TempleMgr.Instance.TryMileageInfo();
		yield break;
	}

	protected override IEnumerator OnProcess_Close()
	{
		ToggleGroupUI.eventClickToggle -= OnClickToggle;
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
		TempleMgr.eventUpdateMileage -= UpdateMileage;
		LobbyExtendArea_Temple.eventCachaSequenceEvent -= OnGachaSequence;
		yield break;
	}

	void OnGachaSequence(GachaState _state)
	{
		// OnEscapeFunc reads this and ignores escape while the state is not idle.
		_gachaState = _state;
	}

	/// <summary>
	/// A toggle of the temple picks its tab.
	/// </summary>
	void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _group)
	{
		if (_group != toggleGroup)
			return;

		CheckCategory(_index);
	}

	/// <summary>
	/// The toggles take clicks again once the sub window that stopped them closes.
	/// </summary>
	void OnClosedSubWindow(SubWindowType _type)
	{
		if (_type != SubWindowType.probablity)
		{
			// Removing before adding leaves exactly one registration, even if a close arrives
			// without a matching open.
			ToggleGroupUI.eventClickToggle -= OnClickToggle;
			ToggleGroupUI.eventClickToggle += OnClickToggle;
		}
	}

	void OnAutoSummonButton(bool _on)
	{
		if (null != autoSummonButton)
		{
			autoSummonButton.SetActive(_on);
		}
	}

	public override LobbyViewType GetLobbyViewType()
	{
		return LobbyViewType.Temple;
	}

	public void UpdateCaregory()
	{
		if (toggleGroup != null)
		{
			// 액터 소환을 무조건 먼저 보여지도록
			toggleGroup.SetToggleOnIndex(0);
		}
		
		if (templeListGroups != null && templeListGroups.Count > 0)
		{
			CheckCategory(0);
		}
	}

	void CheckCategory(int _index)
	{
		if (templeListGroups != null && templeListGroups.Count > 0)
		{
			for (int i = 0; i < templeListGroups.Count; i++)
			{
				if (templeListGroups[i] != null)
				{
					// Only the group at _index stays active. An index of -1 matches none, so every
					// group hides, while UpdateTopUI treats -1 as tab 0 and UpdateHelpLink leaves
					// the link unchanged.
					bool active = (i == _index);
					templeListGroups[i].SetActive(active);
				}
			}
		}
		UpdateTopUI(_index);
		UpdateHelpLink(_index);
	}
  
	void UpdateTopUI(int _index)
	{
		if (_index == -1)
			// -1 : No Button Action. Load In LobbyMain
			_index = 0;
		// Both count objects are needed; if either one is missing, neither is changed.
		if (null == actorCountUI || null == accessoryCountUI)
			return;
		// Example: index 3 (Accessory) shows the accessory count and hides the hero count; indexes
		// 0 to 2 do the reverse.
		UIMgr.SetActive(accessoryCountUI, _index == (int)WindowMode.Accessory);
		UIMgr.SetActive(actorCountUI, (_index == (int)WindowMode.Normal || _index == (int)WindowMode.Friend || _index == (int)WindowMode.Premium));
	}

	private void UpdateHelpLink(int _index)
	{
		if (helpLink == null)
		{
			return;
		}

		// Each hero tab sets the help link to ACTOR and the accessory tab sets it to ACCESSORY,
		// both at child 0. Other indexes change nothing.
		if (_index == (int)WindowMode.Normal || _index == (int)WindowMode.Friend || _index == (int)WindowMode.Premium)
		{
			helpLink.ParentIndex = eParentHelpType.ACTOR;
			helpLink.ChildIndex = 0;
		}
		else if (_index == (int)WindowMode.Accessory)
		{
			helpLink.ParentIndex = eParentHelpType.ACCESSORY;
			helpLink.ChildIndex = 0;
		}
	}

	public void GaChaMileageUIControl(bool isActive)
	{
		OnSkipButton(isActive);
		OnAutoSummonButton(isActive);
	}
  
	public void UI_open()
	{
		if (null != listObject)
			listObject.SetActive(true);
		if (null != topObject)
			topObject.SetActive(true);
		// The skip and auto-summon buttons start hidden; GaChaMileageUIControl turns both on or
		// off together.
		OnSkipButton(false);
		OnAutoSummonButton(false);
	}

	void OnSkipButton(bool _on)
	{
		if (null != skipButton)
		{
			skipButton.SetActive(_on);
		}
	}
  
	public void GachaEffectSkip()
	{
		// The extend area is looked up on first use and then kept.
		if (null == _extendArea)
			_extendArea = FindObjectOfType<LobbyExtendArea_Temple>();
		_extendArea.ApplySkip();
		OnSkipButton(false);
	}

	public void OnEscapeFunc()
	{
		if (_gachaState != GachaState.idle)	return;
		GameMgr.OnEscapeFunc();
	}
    
	void OnOpenSubWindow(SubWindowType _type)
	{
		// 해당 윈도우가 Active된 시점에, 토글 버튼을 누를 수 없도록(스와이프로 변경될때 버튼의 눌림 효과는 조절하도록 함, OnClickToggle > OnChangedToggle)
		if (_type != SubWindowType.probablity)
			ToggleGroupUI.eventClickToggle -= OnClickToggle;
	}

	void UpdateMileage(eMileageType _mileType)
	{
		// Each mileage type refreshes only its own gauge; other types are ignored.
		if (_mileType == eMileageType.MILT_ACTOR)
		{
			if (actorMileageControll != null)
			{
				actorMileageControll.InitMileage(_mileType);
			}
		}
		else if (_mileType == eMileageType.MILT_ACCESSORY)
		{
			if (accessoryMileageControll != null)
			{
				accessoryMileageControll.InitMileage(_mileType);
			}
		}
	}
	
	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	/// <summary>
	/// Does nothing when the list reports a change.
	/// </summary>
	public void NotifyChangedActorDataList()
	{
	}
}
