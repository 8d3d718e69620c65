/*
 * Lists the maps that give a chosen rune, filtered by difficulty. Callers set the static
 * RewardRune, RewardRuneSet and RuneInfo. Setting RewardRune raises a static event that InitWindow
 * subscribes SetRewardID to, which rebuilds the map list. On open, after one frame, the list is
 * built from RewardRune, the empty marker is shown when no map gives the rune, and the maps of the
 * current difficulty go to the scroll content. Closing unsubscribes, turns on the click image of
 * the selected equip slot and clears the static rune, the rune set and the map list.
 */
using System.Collections;
using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;
using System;

using System.Linq;

public partial class SubWindow_RuneAcquireInfoWindow : SubWindow
{
    public SpriteList scenarioBGPrefabs;
  
    public ScrollContent_subScenarioMapListItem scrollContent;

    public GameObject AcquireEmpty;

    private List<GDS_Map> _MapInfos = new List<GDS_Map>();
    /// <summary>
    /// The entries of mapInfoList that match the current difficulty, and its count sizes the scroll
    /// list.
    /// </summary>
    private List<GDS_Map> _MapdifficultyInfos = new List<GDS_Map>();

    /// <summary>
    /// Starts at Normal. The difficulty indexes 0, 1 and 2 map to Normal, Hard and Hell.
    /// </summary>
    private GDE_DifficultyType diffType = GDE_DifficultyType.Normal;
    /// <summary>
    /// Index into RuneInfo.equipSlot of the slot whose click image is turned on at close, so it
    /// must be a valid index there.
    /// </summary>
    private static int _SelectEquipIndex;
    public static int SelectEquipIndex { get { return _SelectEquipIndex; } set { _SelectEquipIndex = value; } }

    private string _rewardName = string.Empty;
    private int _scenarioIndex = -1;

    private static GDS_Rune _RewardRune;
    private static event Action<GDS_ClientDefine.GDS_Rune> eventRewardSeting;

    /// <summary>
    /// Setting this raises eventRewardSeting with the new value, even when that value is null.
    /// </summary>
    public static GDS_Rune RewardRune { get { return _RewardRune; } set { _RewardRune = value; if (eventRewardSeting != null) eventRewardSeting(value); } }
    private static GDS_RuneSet _RewardRuneSet;
    public static GDS_RuneSet RewardRuneSet { get { return _RewardRuneSet; } set { _RewardRuneSet = value; } }

    private static DictionaryRuneInfo _runeInfo;
    public static DictionaryRuneInfo RuneInfo { get { return _runeInfo; } set { _runeInfo = value; } }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeAcquireInfo;
    }

    protected override void InitWindow()
    {
        eventRewardSeting += SetRewardID;
    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
        SetRuneRewardSetting();
    }

    protected override IEnumerator OnProcess_Close()
    {
        if (eventRewardSeting != null)
        {
            eventRewardSeting -= SetRewardID;
        }
        if (null != RuneInfo)
        {
            RuneInfo.equipSlot[SelectEquipIndex].SetClickImage(true);
        }
        _RewardRuneSet = null;
        _RewardRune = null;
        mapInfoList.Clear();
        yield return null;
    }

    private void SetRuneRewardSetting()
    {
        if (RewardRune != null)
        {
            // Rebuilds mapInfoList from the current rune, so the list is correct on open whether
            // or not the setter's event reached this window.
            SetRewardID(RewardRune);
        }
        if (RewardRuneSet != null)
        {
            StartCoroutine(SetRewardRuneSetID(RewardRuneSet));
        }
        // Runs even when no rune is set, and then it lists whatever mapInfoList holds, which is
        // empty after a close.
        ListupHasItem();
    }

    private void ListupHasItem()
    {
        // FindAll keeps the ID order of mapInfoList.
        _MapdifficultyInfos = mapInfoList.FindAll(map => diffType == map.DifficultyType);
        // Joining the list with itself and then taking Distinct leaves each map once, in the order
        // it was first seen.
        _MapdifficultyInfos = _MapdifficultyInfos.Concat(_MapdifficultyInfos).Distinct().ToList();
        scrollContent.TryListUpdate(_MapdifficultyInfos.Count);
    }

    private IEnumerator SetRewardRuneSetID(GDS_RuneSet _gdsRuneSet)
    {
        yield return null;
    }
    
    private List<GDS_Map> mapInfoList = new List<GDS_Map>();

    /// <summary>
    /// A difficulty change filters the same mapInfoList again. An index outside 0 to 2 gives None,
    /// which keeps only maps whose type is None.
    /// </summary>
    private void OnChangedDifficultyType(int _index)
    {
        diffType = GetScenarioDiffType(_index);
        ListupHasItem();
    }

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
    /// Inverse of GetScenarioDiffType, and it gives -1 for every other type.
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
    /// The maps that give the rune, for the list.
    /// </summary>
    private void SetRewardID(GDS_Rune _rune)
    {
        mapInfoList.Clear();
        if (null != _rune)
        {
            foreach (GDS_Map map in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MapMgr>().DataList.Values)
            {
                // A map qualifies if either of its two reward rune fields holds the rune's ID.
                if (map.RewardRuneID1 == _rune.ID || map.RewardRuneID2 == _rune.ID)
                    mapInfoList.Add(map);
            }
            // Sorted ascending by map ID, and this order carries into the difficulty-filtered
            // list.
            mapInfoList.Sort((GDS_Map _left, GDS_Map _right) => _left.ID.CompareTo(_right.ID));
        }

        // Shows the empty marker when no map qualifies, which includes the case of a null rune.
        SetEmpty(mapInfoList.Count <= 0);
    }
}
