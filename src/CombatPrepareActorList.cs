/*
 * Fills the actor scroll list of battle preparation: the current team's heroes come first, then
 * the entries of an ActorDataList set up to ignore the current team and hide material-class
 * actors. The data list reports changes through NotifyChangedActorDataList, which sets the row
 * count to the team count plus the list count. The scroll content then asks
 * OnScrollUpdateActorListItem for each visible row. Team events reload the data list, the dropdown
 * picks the sort key, and the arrow flips that key's direction. Init starts the data list and
 * OnDisable ends it.
 */
using ProtoBuf;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

public partial class CombatPrepareActorList : MonoBehaviour, IActorDataHandler
{
	public DropDownMenuUI dropdownMenu;
	public RotationArrowUpDown actorAlign;
	public ScrollRect actorScrollRect;

	/// <summary>
	/// Content component of the scroll rect; it calls OnScrollUpdateActorListItem for each visible
	/// row.
	/// </summary>
	ScrollContent_ActorCardSlotUI _actorScrollContent;
	/// <summary>
	/// Count of non-null team slots; list rows below this index show team heroes.
	/// </summary>
	int _validActorCount = 0;
	int _ActorMemberCount = 0;

	ActorDataList _actorDataList = new ActorDataList();
	/// <summary>
	/// Sort key last stored by GetAlignType; it selects which _alignUp entry the arrow flips.
	/// </summary>
	ActorDataAlignType _alignType = ActorDataAlignType.Level;

	/// <summary>
	/// One direction flag per sort key, index 0 for Level, 1 for Combat and 2 for Grade; all start
	/// false.
	/// </summary>
	bool[] _alignUp = new bool[3];

	void Awake()
	{
		if (null != actorScrollRect)
		{
			_actorScrollContent = actorScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI>();
			if (null != _actorScrollContent)
			{
				_actorScrollContent.eventItemUpdate = OnScrollUpdateActorListItem;
			}
		}

		if (null != _actorDataList)
		{
			ActorDataFilter _filter = new ActorDataFilter();
			_filter.HideActor(GDE_ActorClass.Material); //재료는 보이지 않게 해달라는 요청에 의함

			_actorDataList.Init(ActorDataAlignType.Level, ActorIgnoreFilter.CurrentTeam, _filter);
			_actorDataList.SetHandler(this);
		}
	}

	#region Function - Align

	public void OnClickAlignArrow()
	{
		switch(_alignType)
		{
		case ActorDataAlignType.Level:
			// The stored flag is read and negated, so each click reverses the current key's
			// direction.
			_alignUp[0] = !GetCombatPrepareAlignState(ActorDataAlignType.Level);
			break;
		case ActorDataAlignType.Combat:
			_alignUp[1] = !GetCombatPrepareAlignState(ActorDataAlignType.Combat);
			break;
		case ActorDataAlignType.Grade:
			_alignUp[2] = !GetCombatPrepareAlignState(ActorDataAlignType.Grade);
			break;
		}

		bool alignState = GetCombatPrepareAlignState(_alignType);
		actorAlign.SetRotationArrow(alignState);

		_actorScrollContent.TryListUpdate();
	}

	private void OnClickAlign(int _index)
	{
		// GetAlignType also stores known keys in _alignType, so the arrow then acts on this key;
		// an unknown index gives Level without storing it.
		_actorDataList.curAlignType = GetAlignType(_index);
		bool alignState = GetCombatPrepareAlignState(_actorDataList.curAlignType);
		actorAlign.SetRotationArrow(alignState);

		_actorScrollContent.TryListUpdate();
	}
	#endregion Function - Align

	#region Function - Event Messages
	void OnEnable()
	{
		if (null != dropdownMenu)
		{
			dropdownMenu.eventClickBtn += OnClickAlign;
		}

		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
	}

	void OnDisable()
	{
		_actorDataList.EndProcess();

		if (null != dropdownMenu)
		{
			dropdownMenu.eventClickBtn -= OnClickAlign;
		}

		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
	}

	void OnReloadDeployTeam()
	{
		// A team changed in place (a touched card) moves its hero to the team's part of the list.
		RefreshList();
	}

	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		// Recounted first, so the split between team rows and list rows matches the new team.
		UpdateValidActorCount();
		RefreshList();
	}

	void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
	{
		UpdateValidActorCount();
		RefreshList();
	}
	#endregion Function - Event Messages

	void RefreshList()
	{
		_actorDataList.ReloadActorList(true);
	}


	bool GetCombatPrepareAlignState(ActorDataAlignType _align_type)
	{
		switch(_align_type)
		{
		case ActorDataAlignType.Level:
			return _alignUp[0];
		case ActorDataAlignType.Combat:
			return _alignUp[1];
		case ActorDataAlignType.Grade:
			return _alignUp[2];
		}

		return false;
	}

	ActorDataAlignType GetAlignType(int _win_align_type)
	{
		switch ((CombatPrepareAlignType)_win_align_type)
		{
		case CombatPrepareAlignType.Level:
			return _alignType = ActorDataAlignType.Level;
		case CombatPrepareAlignType.Combat:
			return _alignType = ActorDataAlignType.Combat;
		case CombatPrepareAlignType.Grade:
			return _alignType = ActorDataAlignType.Grade;
		}

		return ActorDataAlignType.Level;
	}

	#region Function - Public
	public void Init()
	{
		// Fills the list; OnDisable ends it through EndProcess.
		_actorDataList.BeginProcess();
	}

	public ActorDataList GetActorDataList()
	{
		return _actorDataList;
	}

	public void NotifyChangedActorDataList()
	{
		if (null != _actorScrollContent)
		{
			UpdateValidActorCount();

			// Three team heroes and 20 other actors give 23 rows, with rows 0 to 2 being the team.
			int maxCount = _validActorCount + _actorDataList.Count;
			_actorScrollContent.TryListUpdate(maxCount);
		}
	}
	#endregion Function - Public

	/// <summary>
	/// 편성된 팀의 영웅 수: 목록 앞쪽에 팀 영웅이 먼저 온다.
	/// </summary>
	void UpdateValidActorCount()
	{
		_validActorCount = 0;
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		if (null != team && null != team.actorArray)
		{
			for (int i = 0; i < team.actorArray.Length; ++i)
			{
				if (null != team.actorArray[i])
					++_validActorCount;
			}
		}
	}

	/// <summary>
	/// 목록 항목: 앞쪽은 팀 영웅(팀 표시), 뒤쪽은 팀에 없는 영웅.
	/// </summary>
	void OnScrollUpdateActorListItem(int _index, ActorCardSlotUI _item)
	{
		if (null == _item)
			return;

		ActorData data = null;
		// With team slots [A, null, B], row 1 skips the empty slot and shows B, and row 2 onward
		// reads data list entry index minus 2.
		bool inTeam = _index < _validActorCount;
		if (inTeam)
		{
			BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
			int count = 0;
			for (int i = 0; null != team && i < team.actorArray.Length; ++i)
			{
				if (null == team.actorArray[i])
					continue;
				if (count++ == _index)
				{
					data = team.actorArray[i];
					break;
				}
			}
		}
		else
		{
			data = _actorDataList.GetActorData(_index - _validActorCount);
		}

		_item.Init(data);
		_item.SetTeam(inTeam);
	}
}
