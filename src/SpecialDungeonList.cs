using System.Collections.Generic;
using UnityEngine;

public partial class SpecialDungeonList : MonoBehaviour	 
{
	public List<SpecialDungeonListItem> listSpecialItem;
	
	private List<DungeonData> _raidDataList = new List<DungeonData>();
	private SpeciaDungeonListItemType selectListType;
	
	public List<DungeonData> GetRaidDataList { get { return _raidDataList; } }
	
	/// <summary>
	/// Group selection from either handle updates selectListType, so the last selected group wins
	/// regardless of kind.
	/// </summary>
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

	/// <summary>
	/// Rebuilds from scratch: the list is cleared before being refilled so entries never duplicate
	/// across rotations.
	/// </summary>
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
		// A null selection keeps the previously selected list type.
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
}
