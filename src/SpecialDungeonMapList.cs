/*
 * Lists the maps of one dungeon group in a scrolling view, and defines DungeonData, the record the
 * dungeon list code passes around. InitSpecialDungeon fetches the group's maps from the handle
 * that matches its list type, finds the last cleared map and asks the scroll content for that many
 * items. The scroll content then calls back for each item to bind it and set its blind.
 * DungeonData has one constructor per sheet type; each calls Clear first, then sets its list type
 * and fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpecialDungeonMapList : MonoBehaviour
{
	public ScrollContent_SpecialDungeonMapListItem scrollContent;

	private List<DungeonData> _dataList = new List<DungeonData>();
	/// <summary>
	/// Index of the last cleared map in _dataList, or -1 when none is cleared; items after
	/// _lastIndex + 1 are blinded.
	/// </summary>
	private int _lastIndex = -1;

	private void Awake()
	{
		if (null != scrollContent)			
		{
			// Subscribed once in Awake; the callback binds each item index requested by
			// TryListUpdate.
			scrollContent.eventItemUpdate += OnScrollUpdateSpecialDungeonMapListItem;
		}			
	}

	/// <summary>
	/// 그룹의 난이도별 던전. 깬 마지막 던전 다음까지 열린다.
	/// </summary>
	public void InitSpecialDungeon(DungeonData _group)
	{
		// A fresh list on each call; a null group or a hero-type group leaves it empty, so zero
		// items are requested.
		_dataList = new List<DungeonData>();
		if (null != _group)
		{
			if (SpeciaDungeonListItemType.raid == _group.eListType)
				_dataList = ((BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler(GDE_MapType.SpecialDungeon)).FindSpecialDungeonMapList(_group.iGroupID);
			else if (SpeciaDungeonListItemType.special == _group.eListType)
				_dataList = ((BattleHandle_AncientGodRaid)BattleHandle.GetBattleHandler(GDE_MapType.AncientGodRaid)).FindDungeonMapList(_group.iGroupID);
		}
		// A null result from either find method becomes an empty list, so the loop and Count below
		// still work.
		if (null == _dataList)
			_dataList = new List<DungeonData>();

		_lastIndex = -1;
		// Scans every map instead of stopping at the first uncleared one, so the last cleared map
		// wins: cleared flags {yes, no, yes, no} give _lastIndex 2.
		for (int i = 0; i < _dataList.Count; ++i)
		{
			if (AdventureDataMgr.Instance.IsClearMap(_dataList[i].iMapID))
				_lastIndex = i;
		}

		if (null != scrollContent)
			scrollContent.TryListUpdate(_dataList.Count);
	}

	private void OnScrollUpdateSpecialDungeonMapListItem(int _item_index, SpecialDungeonMapListItem _instance)
	{
		if (null != _dataList && 0 < _dataList.Count && _item_index < _dataList.Count)
		{
			_instance.Init(_dataList[_item_index]);
			// Maps up to one past the last clear stay open: with _lastIndex 2, items 0 to 3 are
			// open and 4 onward are blinded; with no clears only item 0 is open.
			bool blindAct = (_item_index <= _lastIndex + 1) ? false : true;
			_instance.SetActiveBlind(blindAct);
		}
	}
}


/// <summary>
/// Plain record for one dungeon entry; fields a constructor doesn't set keep the values Clear gives
/// them.
/// </summary>
public class DungeonData
{
	public SpeciaDungeonListItemType eListType;
	public GDE_DifficultyType eDiffType = GDE_DifficultyType.None;
	public int iID = 0;
	public int iScriptID = 0;
	public int iGroupID = 0;
	public ulong ulFriendID = 0;
	public int iDifficultyID = 0;
	public int iMapID = 0;
	public int iBossMapID = 0;
	public string strInName = null;
	/// <summary>
	/// Only the special-type constructor sets lStartTime; Clear leaves lStartTime, isOpenedDungeon
	/// and eListType untouched.
	/// </summary>
	public Int64 lStartTime = 0;
	/// <summary>
	/// 0 or less means no end time; list slots compare positive values with GameTime.Time to lock
	/// themselves.
	/// </summary>
	public Int64 lEndTime = 0;
	public int iBossID = 0;            
	public int iStamina = 0;
	public string strHeroName = string.Empty;
	public int iCount = 0;
	public int iLimitCount = 0;
	public bool isOpenedDungeon = false;
	public bool isEventDungeon = false;

	#region Constructors

	/// <summary>
	/// 던전 정보를 클래스에 초기화합니다.
	/// </summary>
	public DungeonData(GDS_ClientDefine.GDS_AncientGodRaid _script, long _startTime, long _endTime, int _bossID, int _stamina, string _name)
	{
		Clear();
		eListType = SpeciaDungeonListItemType.special;
		iScriptID = _script.ID;
		eDiffType = _script.DifficultyType;
		iGroupID = _script.GroupID;
		iMapID = _script.MapID;
		// Special-type entries use the same map as both the normal and the boss map.
		iBossMapID = _script.MapID;
		strInName = _script.InName;
		lStartTime = _startTime;
		lEndTime = _endTime;
		strHeroName = _name;
		iBossID = _bossID;
		iStamina = _stamina;
	}

	/// <summary>
	/// 던전 정보를 클래스에 초기화합니다.
	/// </summary>
	public DungeonData(GDS_ClientDefine.GDS_SpecialDungeon _script, long _endTime, int _bossID, int _stamina, string _name)
	{
		Clear();
		eListType = SpeciaDungeonListItemType.raid;
		iScriptID = _script.ID;
		eDiffType = _script.DifficultyType;
		iGroupID = _script.GroupID;
		// Raid-type entries take Map1 as the map and Map2 as the boss map.
		iMapID = _script.Map1;
		iBossMapID = _script.Map2;
		strInName = _script.InName;
		lEndTime = _endTime;
		strHeroName = _name;
		iBossID = _bossID;
		iStamina = _stamina;
	}
        
	/// <summary>
	/// 데이터 초기화
	/// </summary>
	/// <summary>
	/// 영웅 던전 (내 것 또는 친구가 발견한 것). 그룹은 발견 그룹, 난이도는 난이도 그룹.
	/// </summary>
	public DungeonData(GDS_ClientDefine.GDS_HeroDungeon _script, long _endTime, string _name, ulong _friend_id, int _count, bool _is_event)
	{
		Clear();
		eListType = SpeciaDungeonListItemType.hero;
		iScriptID = _script.ID;
		eDiffType = _script.DifficultyType;
		iGroupID = _script.DiscoveryGroup;
		iDifficultyID = _script.DifficultyGroup;
		iMapID = _script.Map1;
		iBossMapID = _script.Map1;
		strInName = _script.InName;
		lEndTime = _endTime;
		strHeroName = _name;
		ulFriendID = _friend_id;
		iCount = _count;
		iLimitCount = _script.LimitCount;
		isEventDungeon = _is_event;
	}

	private void Clear()
	{
		eDiffType = GDE_DifficultyType.None;
		iID = 0;
		iScriptID = 0;
		iGroupID = 0;
		ulFriendID = 0;
		iDifficultyID = 0;
		iMapID = 0;
		iBossMapID = 0;
		strInName = string.Empty;
		lEndTime = 0;
		iBossID = 0;
		iStamina = 0;
		strHeroName = string.Empty;
		iCount = 0;
		iLimitCount = 0;
		isEventDungeon = false;
	}
	#endregion
}
