/*
 * Shows the explorations already in progress as a scrolling list, with finished ones first. Init
 * activates the panel, binds the slot callback and subscribes to the start-mission event, and
 * Close unsubscribes and hides it. Each entry of the mission manager's exploreList is wrapped in
 * an ExploreProcessItem that keeps its list position. The wrapped items are then sorted, and their
 * count drives the scroll content and the empty marker. A mission start rebuilds the list and the
 * in-progress count shown in the localized strings.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ExplorationProcessingMission : MonoBehaviour
{
	public GameObject emptyTextObject;
	public ScrollContent_ExploreProcessing contentExploreMission;

	public LocalizeString[] _LocalizeString;

	readonly List<ExploreProcessItem> _defExplores = new List<ExploreProcessItem>();
	readonly ExploreCompare_Finish _tempcompareFinish = new ExploreCompare_Finish();

	void ListupHasItems()
	{
		if (null != contentExploreMission)
		{
			if (contentExploreMission.isActiveAndEnabled == false)
			{
				return;
			}

			if (null != _defExplores)
			{
				_defExplores.Sort(_tempcompareFinish);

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
		//  탐험 진행중인 list
		InitExploreProcessingMission();

		// 진행중 정보 초기화
		InitProcessingCount();
	}

	#region [ MonoBehaviour ]

	public void Init()
	{
		this.gameObject.SetActive(true);

		if (null != contentExploreMission)
		{
			contentExploreMission.eventItemUpdate = OnUpdateItemSlot;
		}

		// 탐험가능 목록에 탐험상태 반영되기전에 makelist가 실행되지 않도록 이벤트를 제어한다.
		ExploreMissionMgr.eventStartExploreMission += OnChangeMission;

		// 함수에 포함시키지 말것, 컨텐츠 생성(list increment 변경), 리스트 갱신(list decrement 변경) 시점의 차이가 있기 때문.
		InitExploreProcessingMission();
		// InitExploreProcessingMission has already refreshed the list, so this call runs the sort
		// and refresh a second time.
		ListupHasItems();
	}

	public void Close()
	{
		ExploreMissionMgr.eventStartExploreMission -= OnChangeMission;

		this.gameObject.SetActive(false);
	}

	void OnUpdateItemSlot(int missionIndex, ExploreProcessingitem _instance)
	{
		if (null != _defExplores)
		{
			if (missionIndex < _defExplores.Count)
			{
				ExploreProcessItem _loaclDefExplore = _defExplores[missionIndex];
				if (null != _loaclDefExplore)
				{
					_instance.Init(_loaclDefExplore.GetDefExplore());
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

	#endregion

	void InitExploreProcessingMission()
	{
		// The list is cleared and refilled in place because the field is readonly and the slot
		// callback reads it by index.
		_defExplores.Clear();
		List<ProtoDefine.GameProtocol.DefExplore> list = ExploreMissionMgr.Instance.exploreList;
		for (int i = 0; i < list.Count; ++i)
		{
			ExploreProcessItem item = new ExploreProcessItem();
			item.Init(list[i], i);
			_defExplores.Add(item);
		}
		ListupHasItems();
	}

	/// <summary>
	/// 진행 중인 탐험 수.
	/// </summary>
	void InitProcessingCount()
	{
		for (int i = 0; null != _LocalizeString && i < _LocalizeString.Length; ++i)
		{
			if (null != _LocalizeString[i])
				_LocalizeString[i].SetParam(_defExplores.Count.ToString());
		}
	}
}

public sealed class ExploreCompare_Finish : IComparer<ExploreProcessItem>
{
	public int Compare(ExploreProcessItem left, ExploreProcessItem right)
	{
		// 완료된거 위로 가게 하려면 순서가 반대여야 함.
		return right.SetExploreFinish().CompareTo(left.SetExploreFinish());
	}
}
