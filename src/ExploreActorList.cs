/*
 * Lists the owned heroes that can join the exploration team in a scroll view and lets the user
 * change the sort key and direction. Awake binds the slot callback, which fills each card from the
 * actor list and marks exploration team members, and then registers this object as the list's
 * handler. Init begins the list process and OnDisable ends it. The dropdown picks the key through
 * OnClickAlign, and the arrow toggles a per-key descending flag kept in _alignDown. Both then ask
 * the scroll content to refresh, as do team membership changes. When the actor list reports a
 * change, the scroll content is resized to the list's count.
 */
using UnityEngine;

public class ExploreActorList : MonoBehaviour, IActorDataHandler
{
	public DropDownMenuUI dropdownMenu;
	public RotationArrowUpDown actorAlign;
	public UnityEngine.UI.ScrollRect actorScrollRect;

	GDS_ClientDefine.GDS_Explore gdsExplore;
	ScrollContent_ActorCardSlotUI _actorScrollContent = null;
	ActorDataList _actorDataList = new ActorDataList();

	int _validActorCount = 0;

	ActorDataAlignType _alignType = ActorDataAlignType.ExploreLevel;
	/// <summary>
	/// Holds one descending flag per sort key, indexed by the CombatPrepareAlignType values Level,
	/// Combat and Grade; all flags start false.
	/// </summary>
	bool[] _alignDown = new bool[3];
	int defexploreID = 0;
	bool IsCombatPower = false;

	public void OnClickAlignArrow()
	{
		// 액터리스트 정렬상태에서 화살표의 클릭으로 정렬상태를 토글한다.
		// 오름차순/내림차순정렬을 토글한다. 화살표를 180로테이션 시킨다.
		switch (_alignType)
		{
			case ActorDataAlignType.ExploreLevel:
				// Only the current key's flag is flipped, so each key keeps its own direction when
				// the user switches back to it.
				_alignDown[(int)CombatPrepareAlignType.Level] = !GetCombatPrepareAlignState(ActorDataAlignType.ExploreLevel);
				break;
			case ActorDataAlignType.Combat:
				_alignDown[(int)CombatPrepareAlignType.Combat] = !GetCombatPrepareAlignState(ActorDataAlignType.Combat);
				break;
			case ActorDataAlignType.Grade:
				_alignDown[(int)CombatPrepareAlignType.Grade] = !GetCombatPrepareAlignState(ActorDataAlignType.Grade);
				break;
		}

		bool align_state = GetCombatPrepareAlignState(_alignType);
		actorAlign.SetRotationArrow(align_state);

		// 액터리스트 업데이트.
		_actorScrollContent.TryListUpdate();
	}

	void OnClickAlign(int _index)
	{
		// 액터리스트 정렬방식을 변경요청한다.
		// 정렬된 상태는 현재 화살표 모양 상태를 바탕으로 한다.
		_actorDataList.curAlignType = GetAlignType(_index);		
		if(_actorDataList.curAlignType == ActorDataAlignType.Combat)
		{
			IsCombatPower = true;
		}else
		{
			IsCombatPower = false;
		}
		// The arrow shows the direction already stored for the new key instead of resetting it.
		bool align_state = GetCombatPrepareAlignState(_actorDataList.curAlignType);
		actorAlign.SetRotationArrow(align_state);

		// 액터리스트 업데이트.
		_actorScrollContent.TryListUpdate();
	}

	void OnChangedBattleTeamMember()
	{
		_actorScrollContent.TryListUpdate();
	}

	bool GetCombatPrepareAlignState(ActorDataAlignType _align_type)
	{
		switch (_align_type)
		{
			case ActorDataAlignType.ExploreLevel: return _alignDown[(int)CombatPrepareAlignType.Level];
			case ActorDataAlignType.Combat: return _alignDown[(int)CombatPrepareAlignType.Combat];
			case ActorDataAlignType.Grade: return _alignDown[(int)CombatPrepareAlignType.Grade];
		}
		// Any other type reads as not descending.
		return false;
	}

	/// <summary>
	/// Also stores the chosen type in _alignType as a side effect.
	/// </summary>
	ActorDataAlignType GetAlignType(int _win_align_type)
	{
		switch ((CombatPrepareAlignType)_win_align_type)
		{
			case CombatPrepareAlignType.Level: return _alignType = ActorDataAlignType.ExploreLevel;
			case CombatPrepareAlignType.Combat: return _alignType = ActorDataAlignType.Combat;
			case CombatPrepareAlignType.Grade: return _alignType = ActorDataAlignType.Grade;
		}
		// An unknown index falls back to ExploreLevel without updating _alignType.
		return ActorDataAlignType.ExploreLevel;
	}

	#region [ MonoBehaviour ]

	void Awake()
	{
		_actorScrollContent = actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
		// 목록 항목은 보유 영웅 (탐험 레벨 순); 탐험 팀 영웅은 팀 표시, 탐험 중인 영웅은 탐사 표시
		_actorScrollContent.eventItemUpdate = (_index, _item) => { _item.Init(_actorDataList.GetActorData(_index)); _item.SetMark(_item.slotData.actorData); _item.SetTeam(_item.slotData.actorData.IsTeamMember(BattleTeamType.Exploration)); };
		_actorDataList.Init(ActorDataAlignType.ExploreLevel);
		_actorDataList.SetHandler(this);
	}

	/// <summary>
	/// 준비 창이 열릴 때 목록을 채운다 (OnDisable 에서 끝난다).
	/// </summary>
	public void Init()
	{
		_actorDataList.BeginProcess();
	}

	void OnEnable()
	{
        dropdownMenu.eventClickBtn += OnClickAlign;

		ExploreTeamDataMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
	}

	void OnDisable()
	{
		_actorDataList.EndProcess();

		dropdownMenu.eventClickBtn -= OnClickAlign;

		ExploreTeamDataMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
	}

	#endregion

	#region [ IActorDataHandler ]

	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	public void NotifyChangedActorDataList()
	{
		if (null != _actorScrollContent)
		{
			_actorScrollContent.TryListUpdate(_actorDataList.Count);
		}
	}

	#endregion
}
