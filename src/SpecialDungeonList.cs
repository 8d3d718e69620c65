/*
 * Builds the list of dungeon groups from three battle handles and binds each one to a pre-placed
 * slot component. Init clears _raidDataList, refills it through AddDungeonData and shows it
 * through SetSlotInit. Both rotation-change and list-change events from the SpecialDungeon handle
 * rerun Init. Entries keep a fixed order: the rotation's groups, then the AncientGodRaid handle's
 * open entry, then the hero entry.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SpecialDungeonList : MonoBehaviour	 
{
	public List<SpecialDungeonListItem> listSpecialItem;
	
	private List<DungeonData> _raidDataList = new List<DungeonData>();
	private SpeciaDungeonListItemType selectListType;
	
	/// <summary>
	/// Returns the live list, not a copy; Init clears and refills it in place, so a caller holding
	/// it sees the new entries.
	/// </summary>
	public List<DungeonData> GetRaidDataList { get { return _raidDataList; } }
	
	void OnEnable()
	{
		BattleHandle_SpecialDungeon.eventChangedRotationID += OnChangedRotationID;
		BattleHandle_SpecialDungeon.eventChangedSpecialList += OnChangedSpecialList;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup += OnSelectGroupType;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup += OnSelectGroupType;
	}

	void OnDisable()
	{
		BattleHandle_SpecialDungeon.eventChangedRotationID -= OnChangedRotationID;
		BattleHandle_SpecialDungeon.eventChangedSpecialList -= OnChangedSpecialList;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup -= OnSelectGroupType;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup -= OnSelectGroupType;
	}

	public void Init()
	{
		if (_raidDataList != null)
		{
			_raidDataList.Clear();
		}
		AddDungeonData();
		SetSlotInit(_raidDataList);
	}

	void OnSelectGroupType(DungeonData _data)
	{
		if (_data == null)
		{
			return;
		}
		
		selectListType = _data.eListType;
	}

	void OnChangedRotationID()
	{
		Init();
	}

	/// <summary>
	/// Direct cast: the handler registered for SpecialDungeon must be a
	/// BattleHandle_SpecialDungeon, or the cast throws.
	/// </summary>
	static BattleHandle_SpecialDungeon GetRaidHandle()
	{
		return (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon);
	}

	/// <summary>
	/// 지금 순환의 특수 던전 그룹마다 첫 던전, 열린 고대신 던전, 끝나지 않은 영웅 던전.
	/// </summary>
	void AddDungeonData()
	{
		BattleHandle_SpecialDungeon raidHandle = GetRaidHandle();
		// A group whose first dungeon is null gets no entry, so slot positions need not match
		// group positions.
		List<int> groupList = raidHandle.rotationGroupIDList;
		for (int i = 0; i < groupList.Count; ++i)
		{
			DungeonData data = raidHandle.GetFirstDungeonData(groupList[i]);
			if (null != data)
				_raidDataList.Add(data);
		}

		BattleHandle_AncientGodRaid ancientHandle = (BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid);
		DungeonData ancientData = ancientHandle.GetOpenTimeAncientDungeonData();
		// At most one ancient entry and one hero entry are added, each only when its handle
		// returns one.
		if (null != ancientData)
			_raidDataList.Add(ancientData);

		BattleHandle_HeroDungeon heroHandle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
		DungeonData heroData = heroHandle.GetEndTimeHeroDungeonData();
		if (null != heroData)
			_raidDataList.Add(heroData);
	}

	/// <summary>
	/// 항목 수만큼 슬롯을 채우고 나머지는 숨긴다. 고른 그룹이 없으면 첫 특수 던전을 고른다.
	/// </summary>
	void SetSlotInit(List<DungeonData> _list)
	{
		for (int i = 0, count = listSpecialItem.Count; i < count; ++i)
		{
			if (null == listSpecialItem[i])
				continue;

			// Slots past the data count are hidden: 3 entries and 5 slots hide slots 3 and 4.
			// Entries past the slot count are not shown.
			bool isData = i < _list.Count;
			UIMgr.SetActive(listSpecialItem[i].gameObject, isData);
			if (isData)
				listSpecialItem[i].Init(_list[i]);
		}

		BattleHandle_SpecialDungeon raidHandle = GetRaidHandle();
		// Picks a default only when nothing is selected and the first entry is raid-type; an empty
		// list or one that starts with another type leaves the selection null.
		if (null == raidHandle.selectDugeonGroup && 0 < _list.Count && SpeciaDungeonListItemType.raid == _list[0].eListType)
			raidHandle.selectDugeonGroup = _list[0];
	}

	void OnChangedSpecialList()
	{
		Init();
	}
}
