/*
 * Three-tab panel of the world team arena showing the top ranking, match record and reward grade
 * lists, one scroll view at a time. A toggle click is mapped to a list type, and ApplyList records
 * it, shows the data the battle handle already holds, then asks ArenaDataMgr for fresh data. Each
 * update method ignores data for a tab that is not current. Each scroll content fills its rows by
 * reading the handle's lists or the grade sheet directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

/// <summary>
/// 월드  탭  통합.
/// - 랭킹(20위).
/// - 전적(100경기).
/// - 보상.
/// 연결 이벤트:
/// - BattleHandle_WorldTeamArena.eventTopRankingList(상위 20명).
/// - BattleHandle_WorldTeamArena.eventRecordList(사용자 검색 3명).
/// </summary>
public partial class WorldTeamArenaRankListGroupUI : MonoBehaviour {
	/// <summary>
	/// Its selected index is cast straight to TeamArenaScrollListType, so the toggle order must
	/// match the enum order.
	/// </summary>
	public ToggleGroupUI tapToggleGroup;

	public ScrollRect rankScrollRect;
	public ScrollRect recordScrollRect;
	public ScrollRect rewardScrollRect;

	/// <summary>
	/// Shown only for an empty record list; the other tabs hide it.
	/// </summary>
	public GameObject emptyTextObject;

	private ScrollContent_ArenaRankListItem rankScrollContent;
	private ScrollContent_ArenaRecordListItem recordScrollContent;
	private ScrollContent_ArenaRewardListItem rewardScrollContent;

	/// <summary>
	/// Fetched once in Awake, then read by ApplyList and the row callbacks.
	/// </summary>
	private BattleHandle_WorldTeamArena _arena_handle;
	/// <summary>
	/// Starts at None, so no update method acts until a tab is applied.
	/// </summary>
	private TeamArenaScrollListType _curListType = TeamArenaScrollListType.None;

	private void OnEnable()
	{
		// 이벤트 설정.
		BattleHandle_WorldTeamArena.eventTopRankingList += UpdateTopRankList;		// 상위 20명.
		BattleHandle_WorldTeamArena.eventRecordList += UpdateRecordList;			// 사용자 검색 3명.

		// The toggle event is static and fires for every toggle group, which is why
		// OnChangedToggleIndex checks the group.
		ToggleGroupUI.eventClickToggle += OnChangedToggleIndex;

		// 우측 리스트 토글 버튼 초기 설정.
		if (null != tapToggleGroup)
		{
			if (IsValidTapIndex(tapToggleGroup.selectedIndex))
			{
				// 기존 선택된 버튼 기반으로 리스트 갱신.(disable로 리스트가 사라진 상태에서 복구되지 않음.)
				OnChangedToggleIndex(0, tapToggleGroup.selectedIndex, tapToggleGroup);
			}
			else
			{
				// 등록상태가 아님으로 기본 버튼(그룹, 최소 1번) 설정 후. 리스트 갱신은 자동 갱신에 등록됨.
				tapToggleGroup.SetDefaultToggleIndex(0);
			}
		}
	}

	private void OnDisable()
	{
		BattleHandle_WorldTeamArena.eventTopRankingList -= UpdateTopRankList;
		BattleHandle_WorldTeamArena.eventRecordList -= UpdateRecordList;

		ToggleGroupUI.eventClickToggle -= OnChangedToggleIndex;
	}

	private void OnChangedToggleIndex(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		// Clicks from other toggle groups, and indexes outside 0 to End minus 1, are ignored.
		if (_groupUI == tapToggleGroup && IsValidTapIndex(_cur_index))
		{
			ApplyList((TeamArenaScrollListType)_cur_index);
		}
	}

	private bool IsValidTapIndex(int _tap_index)
	{
		return (0 <= _tap_index && _tap_index < (int)TeamArenaScrollListType.End);
	}

	/// <summary>
	/// 상위 20명.
	/// </summary>
	/// <param name="_list"></param>
	private void UpdateTopRankList(List<ArenaRankingListData> _list)
	{
		// Called both by ApplyList and by the handle's event. While another tab is current the
		// list is dropped; it is shown from the handle's stored list when its tab is applied
		// again.
		if (TeamArenaScrollListType.TopRank != _curListType) return;

		ShowScrollList(TeamArenaScrollListType.TopRank);
		// Only the count comes from the argument; the row callback reads its rows from
		// _arena_handle.topRankingList.
		rankScrollContent.TryListUpdate(_list.Count);

		UIMgr.SetActive(emptyTextObject, false);
	}

	/// <summary>
	/// 대전 기록.
	/// </summary>
	/// <param name="_list"></param>
	private void UpdateRecordList(List<ArenaRecordListData> _list)
	{
		if (TeamArenaScrollListType.Record != _curListType) return;

		ShowScrollList(TeamArenaScrollListType.Record);
		recordScrollContent.TryListUpdate(_list.Count);

		if (null != emptyTextObject)
		{
			// The empty note reflects the record list only.
			bool is_active = (0 == _list.Count);
			UIMgr.SetActive(emptyTextObject, is_active);
		}
	}

	/// <summary>
	/// 팀 점수.
	/// </summary>
	/// <param name="_count"></param>
	private void UpdateRewardList(int _count)
	{
		if (TeamArenaScrollListType.Reward != _curListType) return;

		ShowScrollList(TeamArenaScrollListType.Reward);
		// No data request here; the grade table comes from the client sheet.
		rewardScrollContent.TryListUpdate(_count);

		UIMgr.SetActive(emptyTextObject, false);
	}

	//---------------------------------------------------------------------------------------------
	// for update list item.
	private void UpdateRankingListItem(int _item_index, ArenaRankListItem _instance)
	{
		if (null == _arena_handle) return;

		// Rows come from the handle's stored list, not from the event argument.
		var data_list = _arena_handle.topRankingList;
		if (null == data_list) return;

		if (0 <= _item_index && _item_index < data_list.Count)
		{
			// 상위 20명.
			_instance.Init(data_list[_item_index]);
		}
	}
	private void UpdateRecordListItem(int _item_index, ArenaRecordListItem _instance)
	{
		if (null == _arena_handle) return;

		var data_list = _arena_handle.recordList;
		if (null == data_list) return;

		if (0 <= _item_index && _item_index < data_list.Count)
		{
			// 전적 기록. 최신순 위로.
			int data_index = data_list.Count - 1 - _item_index;
			_instance.Init(data_list[data_index]);
		}
	}

	//------------------------------------------------------
	// 스크롤뷰 설정.
	private void ShowScrollList(TeamArenaScrollListType _type)
	{
		// Walks every type from TopRank up to just before End and turns on only the one asked for.
		for (var i = TeamArenaScrollListType.TopRank; i < TeamArenaScrollListType.End; ++i)
		{
			SetVisible_ScrollView(i, (i == _type));
		}
	}

	/// <summary>
	/// 스크롤 뷰 출력 여부.
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="_is_on"></param>
	private void SetVisible_ScrollView(TeamArenaScrollListType _type, bool _is_on)
	{
		var scroll_view = GetScrollView(_type);
		if (null != scroll_view)
		{
			scroll_view.gameObject.SetActive(_is_on);
		}
	}

	/// <summary>
	/// 타입에 따른 스크롤 뷰 반환.
	/// </summary>
	/// <param name="_type"></param>
	/// <returns></returns>
	private ScrollRect GetScrollView(TeamArenaScrollListType _type)
	{
		switch(_type)
		{
			case TeamArenaScrollListType.TopRank:	return rankScrollRect;
			case TeamArenaScrollListType.Record:	return recordScrollRect;
			case TeamArenaScrollListType.Reward:	return rewardScrollRect;
			default: break;
		}
		return null;
	}

	private void Awake()
	{
		// The cast throws if the ArenaWorld handler is of another type.
		_arena_handle = (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);

		if (null != rankScrollRect)
		{
			rankScrollContent = rankScrollRect.content.GetComponent<ScrollContent_ArenaRankListItem>();
			if (null != rankScrollContent)
				rankScrollContent.eventItemUpdate = UpdateRankingListItem;
		}
		if (null != recordScrollRect)
		{
			recordScrollContent = recordScrollRect.content.GetComponent<ScrollContent_ArenaRecordListItem>();
			if (null != recordScrollContent)
				recordScrollContent.eventItemUpdate = UpdateRecordListItem;
		}
		if (null != rewardScrollRect)
		{
			rewardScrollContent = rewardScrollRect.content.GetComponent<ScrollContent_ArenaRewardListItem>();
			if (null != rewardScrollContent)
				rewardScrollContent.eventItemUpdate = UpdateRewardListItem;
		}
	}

	/// <summary>
	/// 탭의 목록: 순위와 기록은 가진 목록을 보이고 새로 묻는다, 보상은 계급 표.
	/// </summary>
	private void ApplyList(TeamArenaScrollListType _type)
	{
		// Set before the update calls, which return early unless their type is current.
		_curListType = _type;
		switch (_type)
		{
			case TeamArenaScrollListType.TopRank:
				UpdateTopRankList(_arena_handle.topRankingList);
				// Any fresh list comes back through the handle's event and passes through
				// UpdateTopRankList again, redrawing only if this tab is still current.
				ArenaDataMgr.Instance.TryRankingList(GDE_MapType.ArenaWorld, ArenaSeasonType.Current);
				break;
			case TeamArenaScrollListType.Record:
				UpdateRecordList(_arena_handle.recordList);
				ArenaDataMgr.Instance.TryHistoryList(GDE_MapType.ArenaWorld);
				break;
			case TeamArenaScrollListType.Reward:
				UpdateRewardList(GetGradeList().Count);
				break;
		}
	}

	private void UpdateRewardListItem(int _item_index, ArenaRewardListItem _instance)
	{
		// Rebuilds and sorts the grade list on each row redraw, so rows always follow ascending
		// grade id.
		List<GDS_ArenaWorldGrade> list = GetGradeList();
		if (0 <= _item_index && _item_index < list.Count)
			_instance.Init(list[_item_index]);
	}

	private static List<GDS_ArenaWorldGrade> GetGradeList()
	{
		// The sheet values are copied into a new list, so sorting does not reorder the reader's
		// data.
		List<GDS_ArenaWorldGrade> list = new List<GDS_ArenaWorldGrade>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaWorldGradeMgr>().DataList.Values);
		list.Sort((x, y) => x.ID.CompareTo(y.ID));
		return list;
	}
}
