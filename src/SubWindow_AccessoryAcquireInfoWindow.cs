/*
 * Sub window listing the maps whose first clear gives a chosen accessory, or an accessory of a
 * chosen set. Callers set the static RewardAccessory or RewardAccessorySet before opening. On
 * open, SetAccessoryRewardSetting fills mapInfoList from the map sheet, and ListupHasItem filters
 * it by the chosen difficulty and passes the count to the scroll content. Setting RewardAccessory
 * while the window is open refills mapInfoList through eventRewardSeting. Closing clears both
 * static choices and the list, and calls SetClickImage(true) on the stored info's equip slot at
 * SelectEquipIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GDS_Accessory = GDS_ClientDefine.GDS_Accessory;
using GDS_AccessorySet = GDS_ClientDefine.GDS_AccessorySet;
using GDS_AccessoryType = GDE_AccessoryType;
using GDS_Map = GDS_ClientDefine.GDS_Map;

public partial class SubWindow_AccessoryAcquireInfoWindow : SubWindow
{
	public SpriteList scenarioBGPrefabs;
	
	public ScrollContent_subScenarioMapListItem scrollContent;
	
	public GameObject AcquireEmpty ;
	
	/// <summary>
	/// Static, so it keeps its value across openings; OnProcess_Close uses it to index equipSlot.
	/// </summary>
	private static int _SelectEquipIndex = 0;
	private static GDS_Accessory _RewardAccessory = null;
	private static GDS_AccessorySet _RewardAccessorySet = null;
	private static DictionaryAccessoryInfo _AccessoryInfo = null;

	/// <summary>
	/// Static event raised by the RewardAccessory setter with the new value; OnProcess_Open
	/// subscribes this window and OnProcess_Close removes it.
	/// </summary>
	private static event Action<GDS_Accessory> eventRewardSeting;
	
	private List<GDS_Map> _MapInfos = new List<GDS_Map>();
	private List<GDS_Map> _MapdifficultyInfos = new List<GDS_Map>();
	
	/// <summary>
	/// Starts at Normal; OnChangedDifficultyType changes it and rebuilds the list.
	/// </summary>
	private GDE_DifficultyType diffType = GDE_DifficultyType.Normal;
	
	private string _rewardName = string.Empty;
	private int _scenarioIndex = -1;
	private List<GDS_Map> mapInfoList = new List<GDS_Map>();
	
	public static int SelectEquipIndex
	{
		get { return _SelectEquipIndex; }
		set { _SelectEquipIndex = value; }
	}
	
	public static GDS_Accessory RewardAccessory
	{
		get { return _RewardAccessory; }
		// Raises the event even when the value is null or unchanged; a null value makes
		// SetRewardID clear the list and show the empty marker.
		set 
		{
			_RewardAccessory = value;
			
			if (eventRewardSeting != null)
			{
				eventRewardSeting(value);
			}
		}
	}
	
	public static GDS_AccessorySet RewardAccessorySet
	{
		get { return _RewardAccessorySet; }
		set { _RewardAccessorySet = value;  }
	}
	
	public static DictionaryAccessoryInfo AccessoryInfo
	{
		get { return _AccessoryInfo; }
		set { _AccessoryInfo = value;  }
	}
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.accessoryAcquireInfo;
	}

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Subscribes what OnProcess_Close removes, then lists the maps of the reward set before
	/// opening.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		eventRewardSeting += SetRewardID;
		SetAccessoryRewardSetting();
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{

		if (eventRewardSeting != null)
        {
			eventRewardSeting -= SetRewardID;
        }
		
		if(_AccessoryInfo != null)
		{
			_AccessoryInfo.equipSlot[SelectEquipIndex].SetClickImage(true);
		}
		
		// With both cleared, the next opening lists nothing unless a caller sets one again.
		_RewardAccessorySet = null;
		_RewardAccessory = null ;
        mapInfoList.Clear();
		yield return null;
	}
	
	private void SetAccessoryRewardSetting()
	{
		
		if(_RewardAccessory != null)
		{
			SetRewardID(_RewardAccessory);
		}
		
		if(_RewardAccessorySet != null)
		{
			// The set search runs one frame later in a coroutine, so ListupHasItem below first
			// sees only the single accessory's maps, and SetRewardAccessorySetID calls it again
			// after adding the set's maps.
			StartCoroutine(SetRewardAccessorySetID(_RewardAccessorySet));
		}
        
        ListupHasItem();
	}


    private void ListupHasItem()
    {
        // The maps of the chosen difficulty; the Union below builds a new list with duplicates removed.
        _MapdifficultyInfos = mapInfoList.FindAll(map => diffType == map.DifficultyType);

        _MapdifficultyInfos = _MapdifficultyInfos.Union(_MapdifficultyInfos).ToList();
		scrollContent.TryListUpdate(_MapdifficultyInfos.Count);
    }
	
	private void OnChangedDifficultyType(int _index)
	{
		diffType = GetScenarioDiffType(_index);
		ListupHasItem();
	}

	/// <summary>
	/// Maps a difficulty tab index to its type: 0 Normal, 1 Hard, 2 Hell; any other index gives
	/// None, which keeps only maps whose difficulty is None.
	/// </summary>
	private GDE_DifficultyType GetScenarioDiffType(int _index)
	{
		switch (_index)
		{
			case 0: return GDE_DifficultyType.Normal;
			case 1: return GDE_DifficultyType.Hard;
			case 2: return GDE_DifficultyType.Hell;
			default: return GDE_DifficultyType.None;
		}
	}
	
	/// <summary>
	/// Reverse of GetScenarioDiffType; any type other than the three gives -1.
	/// </summary>
	private int GetScenarioDiffIndex(GDE_DifficultyType _type)
	{
		switch (_type)
		{
			case GDE_DifficultyType.Normal: return 0;
			case GDE_DifficultyType.Hard: return 1;
			case GDE_DifficultyType.Hell: return 2;
			default: return -1;
		}
	}
	
	private void SetEmpty(bool IsOK)
	{
		if (null != AcquireEmpty)
		{
			AcquireEmpty.SetActive(IsOK);
		}
	}

	/// <summary>
	/// The maps whose first clear gives the accessory.
	/// </summary>
	private void SetRewardID(GDS_Accessory _accessory)
	{
		mapInfoList.Clear();
		if (null != _accessory)
			AddRewardMaps(accessory => accessory.ID == _accessory.ID);
		SetEmpty(mapInfoList.Count <= 0);
	}

	/// <summary>
	/// The maps whose first clear gives an accessory of the set.
	/// </summary>
	private IEnumerator SetRewardAccessorySetID(GDS_AccessorySet _accessory_set)
	{
		yield return null;

		// Adds to what mapInfoList already holds, so when an accessory and a set are both given,
		// their maps are merged.
		AddRewardMaps(accessory => accessory.AccSet == _accessory_set.ID);
		SetEmpty(mapInfoList.Count <= 0);
		ListupHasItem();
	}

	private void AddRewardMaps(System.Predicate<GDS_Accessory> _match)
	{
		foreach (GDS_Map map in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MapMgr>().DataList.Values)
		{
			// Only maps whose first-clear reward type is Accessory are looked up; other reward
			// types are skipped.
			GDS_Accessory accessory = (GDE_RewardType.Accessory == map.FirstClearRewardType) ? GameDataSheetManager.GetData<GDS_Accessory>(map.FirstClearRewardID) : null;
			// The Contains check keeps a map from being added twice across calls.
			if (null != accessory && _match(accessory) && !mapInfoList.Contains(map))
				mapInfoList.Add(map);
		}
		// Sorted by map ID ascending after every pass: IDs 30, 10, 20 become 10, 20, 30.
		mapInfoList.Sort((GDS_Map _left, GDS_Map _right) => _left.ID.CompareTo(_right.ID));
	}
}
