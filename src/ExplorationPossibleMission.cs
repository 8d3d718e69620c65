/*
 * Shows the explorations that can still be started as a scrolling list, sorted by recommended
 * combat power with the lowest first. Init activates the panel, binds the slot callback and
 * subscribes to the start-mission event before building the list, and Close unsubscribes and hides
 * it. The list is fetched from the mission manager into _defExplores and sorted in place. Its
 * count drives both the scroll content and the empty-list marker, and each slot is then filled by
 * index from the same list. When a mission starts, the list is rebuilt and its count is written
 * into the localized strings.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ExplorationPossibleMission : MonoBehaviour
{
	public GameObject emptyTextObject;
	public ScrollContent_ExploreMission contentExploreMission;
	public LocalizeString[] _LocalizeString;

	private List<ProtoDefine.GameProtocol.DefExplore> _defExplores = new List<ProtoDefine.GameProtocol.DefExplore>();

	void ListupHasItems()
	{
		if (null != contentExploreMission)
		{
			// While the scroll content is inactive, sorting and refreshing are skipped, so the
			// empty marker also keeps its previous state.
			if (contentExploreMission.isActiveAndEnabled == false)
			{
				return;
			}

			ExploreCompare_RecommandCombatPower compareRecommandCombatPower = new ExploreCompare_RecommandCombatPower();
			if (null != _defExplores)
			{
				_defExplores.Sort(compareRecommandCombatPower);

				contentExploreMission.TryListUpdate(_defExplores.Count);
			}

			if (null != emptyTextObject)
			{
				bool isEmptyList = 0 == _defExplores.Count;
				UIMgr.SetActive(emptyTextObject, isEmptyList);
			}
		}
	}

	public void InitExplore()
	{
		//  탐험 list
		InitExplorePossibleMission();

		// 인원수 정보 초기화
		InitPossibleCount();
	}

	public void Init()
	{
		this.gameObject.SetActive(true);

		if (null != contentExploreMission)
		{
			contentExploreMission.eventItemUpdate = OnUpdateItemSlot;
		}

		// 탐험가능목록에 탐험상태가 반영되기전에 makelist가 실행되지 않도록 이벤트를 제어한다.
		ExploreMissionMgr.eventStartExploreMission += OnChangeMission;

		// 함수에 포함시키지 말것, 컨텐츠 생성(list increment 변경), 리스트 갱신(list decrement 변경) 시점의 차이가 있기 때문.
		InitExplorePossibleMission();
	}

	public void Close()
	{
		ExploreMissionMgr.eventStartExploreMission -= OnChangeMission;

		this.gameObject.SetActive(false);
	}

	void OnUpdateItemSlot(int missionIndex, Exploremissionitem _instance)
	{
		if (null != _defExplores)
		{
			// Slots beyond the current count are hidden rather than filled, e.g. index 5 when only
			// 4 explorations remain.
			if (missionIndex < _defExplores.Count)
			{
				ProtoDefine.GameProtocol.DefExplore _loaclDefExplore = _defExplores[missionIndex];
				if (null != _loaclDefExplore)
				{
					_instance.Init(_loaclDefExplore);
				}
			}
			else
			{
				_instance.gameObject.SetActive(false);
			}
		}
	}

	void OnChangeMission()
	{
		InitExplore();
	}

	void InitExplorePossibleMission()
	{
		_defExplores = ExploreMissionMgr.Instance.GetPossibleExploreList();
		ListupHasItems();
	}

	/// <summary>
	/// 떠날 수 있는 탐험 수.
	/// </summary>
	void InitPossibleCount()
	{
		for (int i = 0; null != _LocalizeString && i < _LocalizeString.Length; ++i)
		{
			if (null != _LocalizeString[i])
				_LocalizeString[i].SetParam(_defExplores.Count.ToString());
		}
	}
}

public sealed partial class ExploreCompare_RecommandCombatPower : IComparer<ProtoDefine.GameProtocol.DefExplore>
{
	/// <summary>
	/// 추천 전투력이 낮은 탐험이 앞.
	/// </summary>
	public int Compare(ProtoDefine.GameProtocol.DefExplore left, ProtoDefine.GameProtocol.DefExplore right)
	{
		return GetPower(left).CompareTo(GetPower(right));
	}

	static int GetPower(ProtoDefine.GameProtocol.DefExplore _explore)
	{
		// A null exploration, or one with no sheet entry, counts as power 0 and so sorts first.
		GDS_ClientDefine.GDS_Explore script = (null != _explore) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(_explore.exploreId) : null;
		return (null != script) ? script.RecBattlePower : 0;
	}
}
