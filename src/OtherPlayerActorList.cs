/*
 * Lists another player's heroes as cards and keeps one selected. LobbyMgr's hero reply replaces
 * the list with one BattleActorData per hero, resizes the scroll and selects the first card.
 * Touching a card in the list also selects it. Selecting redraws the visible cards so only the
 * chosen one shows its highlight, then sends the hero to the shared hero detail subwindow and to
 * the owning window. Event handlers are bound only while the list is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

//-------------------------------------------------------------
// 타유저 프로필의 영웅 목록.
//-------------------------------------------------------------
public partial class OtherPlayerActorList : MonoBehaviour
{
	// Inspector 데이터.
	public HeroListAlign heroListAlign = null;
	public ScrollContent_ActorCardSlotUI	scrollContent = null;
	public OtherPlayerActorWindow			otherPlayerWindow = null;
	
	// 내부 데이터.
	ulong _curAccountSerial = 0;
	private readonly List<BattleActorData> _actorTotalList = new List<BattleActorData>();
	/// <summary>
	/// -1 means no card is selected.
	/// </summary>
	int _selectedCardIndex = -1;

	//--------------------------------------------------------
	public ulong curAccountSerial { get { return _curAccountSerial; } }

    /// <summary>
    /// The scroll's row callback is hooked once here; rows are filled on demand from
    /// _actorTotalList.
    /// </summary>
    void Awake()
    {
		if(null != this.scrollContent)
		{
			this.scrollContent.eventItemUpdate = OnUpdateActorSlot;
		}

        ScrollSizeAlign scrollAlign = GetComponent<ScrollSizeAlign>();
        if (null != heroListAlign)
        {
            heroListAlign.SetScrollSizeAlign(scrollAlign);
        }
    }

	void OnEnable()
	{
		LobbyMgr.eventOtherPlayerHero += OnOtherPlayerHero;
		TouchSlotUI.eventClick += OnSelectActor;
	}
	
	void OnDisable()
	{
		LobbyMgr.eventOtherPlayerHero -= OnOtherPlayerHero;
		TouchSlotUI.eventClick -= OnSelectActor;
	}

	//--------------------------------------------------------
	public void Clear()
	{
		_selectedCardIndex = -1;		
		_curAccountSerial = 0;
		_actorTotalList.Clear();
		if (null != this.scrollContent)
		{
			this.scrollContent.Reset();
		}
	}

	//--------------------------------------------------------
	// 타유저의 영웅 목록 응답.
	void OnOtherPlayerHero(ulong _account_serial, List<DefHeroDetail> _hero_list)
	{
		// Clear runs first, so a reply for a new account never mixes with the previous list.
		this.Clear();
		this._curAccountSerial = _account_serial;

		for (int i = 0; i < _hero_list.Count; ++i)
		{
			BattleActorData _actor = new BattleActorData();
			_actor.InitData(_hero_list[i], i, null);
			this._actorTotalList.Add(_actor);
		}

		// An empty reply leaves nothing selected, because SelectActorSlot rejects index 0 on an
		// empty list.
		this.UpdateActorList();
	}

	//--------------------------------------------------------
	// 선택한 영웅을 상세 정보와 윈도우에 보인다.
	void SelectActorSlot(int _index)
	{
		// Out-of-range indexes are ignored, and the current selection stays.
		if (_index < 0 || this._actorTotalList.Count <= _index)
		{
			return;
		}

		this._selectedCardIndex = _index;
		// Visible rows are redrawn so the highlight moves to the new card.
		this.scrollContent.TryListUpdate();
		this.SetSelectBattleActorData(_index);

		if (null != this.otherPlayerWindow)
		{
			this.otherPlayerWindow.SelectActor(this._actorTotalList[_index]);
		}
	}

	//--------------------------------------------------------
	void UpdateActorList()
	{
		this.scrollContent.TryListUpdate(this._actorTotalList.Count);
		this.SelectActorSlot(0);
	}

	//--------------------------------------------------------
	void OnUpdateActorSlot(int _index, ActorCardSlotUI _instance)
	{
		if (null != _actorTotalList &&
			0 <= _index && _index < this._actorTotalList.Count)
		{
			BattleActorData _actor = this._actorTotalList[_index];

            _instance.Init(_actor.actorID, _actor.actorLevel, _actor.actorMaxLevel, _actor.transCount, _actor.leaderSkill, _actor.awakeLevel);

			//목록에 출력되는 카드의 선택 이미지 출력
			bool _bSelected = (_selectedCardIndex == _index);
			_instance.SetSelectImage(_bSelected);
		}
	}

	//--------------------------------------------------------
	void OnSelectActor(TouchSlotUI _target, UnityEngine.EventSystems.PointerEventData eventData)
	{
		//목록에서 선택한 슬롯을 처리
		if (null == _target)
			return;

		//목록에 선택한 값이 캐릭터카드인지 확인
		if (_target.touchSlotType != GameSlotType.TotalList_ActorCardSlot)
			return;

		int _index = this.scrollContent.GetInstanceObjectIndex(_target.gameObject);
		this.SelectActorSlot(_index);
	}

	//--------------------------------------------------------
	void SetSelectBattleActorData(int _index)
	{
		if (null == this._actorTotalList ||
			this._actorTotalList.Count <= 0)
		{
			return;
		}

		// 현재 목록에 출력되는 캐릭터 상세정보.
		if (0 <= _index && _index < this._actorTotalList.Count)
		{
			SubWindow_HeroDetailInfo.info.SetData(WindowType.otherPlayerActor, _actorTotalList[_index]);
		}
	}
}
