/*
 * Fills a scroll list of guild actors for battle preparation: the current team's heroes come
 * first, then the entries of a GuildActorDataList set up to ignore the current team and hide
 * material-class actors. The data list calls NotifyChangedActorDataList when it changes, which
 * sets the row count to its count plus the team count. The scroll content then asks
 * OnScrollUpdateActorListItem for each visible row. Team member and team index events reload the
 * data list, while a redeploy only recounts the team and redraws. Init starts the data list and
 * OnDisable ends it.
 */
using ProtoBuf;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

public partial class CombatPrepareGuildActorList : MonoBehaviour, IActorDataHandler
{
	public ScrollRect actorScrollRect;

	ScrollContent_ActorCardSlotUI _actorScrollContent;
	int _validActorCount = 0;

	/// <summary>
	/// Guild data list; every row after the team rows reads its data from here.
	/// </summary>
	GuildActorDataList _actorDataList = new GuildActorDataList();
	ActorDataAlignType _alignType = ActorDataAlignType.Level;

	/// <summary>
	/// One direction flag per sort key, index 0 for Level, 1 for Combat and 2 for Grade.
	/// </summary>
	bool[] _alignUp = new bool[3];


	#region Function - Public
	public void Init()
	{
		_actorDataList.BeginProcess();
	}
	#endregion Function - Public

	#region Function - Private
	#region Function - Align
	public void OnClickAlignArrow()
	{
		// Flips the flag of the key last stored by GetAlignType, which is Level before any pick.
		switch (_alignType)
		{
		case ActorDataAlignType.Level:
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

		_actorScrollContent.TryListUpdate();
	}

	void OnClickAlign(int _index)
	{
		// GetAlignType stores known keys in _alignType so that a later arrow click flips that key;
		// an unknown index gives Level and leaves _alignType as it was.
		_actorDataList.curAlignType = GetAlignType(_index);
		bool alignState = GetCombatPrepareAlignState(_actorDataList.curAlignType);

		_actorScrollContent.TryListUpdate();
	}
	#endregion Function - Align
	#endregion Function - Private

	#region Function - Event Messages
	void OnReloadDeployTeam()
	{
		// Recounted before redrawing, so a redeploy that changes the team moves the split between
		// team rows and list rows.
		UpdateValidActorCount();

		_actorScrollContent.TryListUpdate();
	}

	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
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
		switch (_align_type)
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

	#region Function - Monobehaviour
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

	void OnEnable()
	{
		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
	}

	void OnDisable()
	{
		_actorDataList.EndProcess();

		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
	}
	#endregion Function - Monobehaviour

	#region Function - Public
	public ActorDataList GetActorDataList()
	{
		// Gives callers no ActorDataList; the guild list stays inside this component.
		return null;
	}

	public void NotifyChangedActorDataList()
	{
		if (null != _actorScrollContent)
		{
			UpdateValidActorCount();

			int memberCount = _actorDataList.Count;
			// Four team heroes and 10 guild actors give 14 rows, with rows 0 to 3 being the team.
			int maxCount = memberCount + _validActorCount;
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
		// Rows below the team count scan the team array and skip empty slots; with slots [null,
		// C], row 0 shows C.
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
			// With 4 team rows, row 6 reads guild list entry 2.
			data = _actorDataList.GetActorData(_index - _validActorCount);
		}

		_item.Init(data);
		_item.SetTeam(inTeam);
	}
}
