/*
 * Keeps a scroll list of hero dungeons. Init rebuilds the data from the hero-dungeon battle handle
 * and puts the player's own dungeon first when there is one. The scroll content calls back for
 * each row to bind its data and selection mark. While enabled, the list listens to the handle's
 * events: a selection change only redraws the rows, while a change in the hero list rebuilds the
 * data.
 */
using System.Collections.Generic;
using UnityEngine;


public partial class HeroDungeonList : MonoBehaviour
{
    public ScrollContent_HeroDungeonListItem scrollContent;
    private List<DungeonData> _dataList = new List<DungeonData>();

    void OnEnable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon += OnSelectedHeroDungeon;
        BattleHandle_HeroDungeon.eventChangedHeroList += OnChangedHeroList;
    }

    void OnDisable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon -= OnSelectedHeroDungeon;
        BattleHandle_HeroDungeon.eventChangedHeroList -= OnChangedHeroList;
    }

    void Awake()
    {
        if (null != scrollContent)
        {
            // Rows are bound only through this callback, so without a scroll content nothing is
            // drawn.
            scrollContent.eventItemUpdate = OnScrollUpdateSpecialDungeonListItem;
        }
    }

    void OnScrollUpdateSpecialDungeonListItem(int _item_index, HeroDungeonListItem _instance)
    {
        if (null != _dataList && 0 < _dataList.Count)
        {
            // Rows past the end of the data are left untouched; e.g. a pooled row at index 5 when
            // only 3 dungeons exist keeps its old content.
            if (_item_index < _dataList.Count)
            {
                _instance.Init(_dataList[_item_index]);
                bool bSelected = IsSelectedDungeon(_item_index);
                _instance.SetActiveSelectedImage(bSelected);
            }
        }
    }

    void OnSelectedHeroDungeon(DungeonData _data)
    {
        // Only redraws the rows so the selection mark moves; the data list is not rebuilt.
        scrollContent.TryListUpdate();
    }

    void OnChangedHeroList()
    {
        Init();
    }

    /// <summary>
    /// 내 영웅 던전(있으면 맨 앞)과 친구들의 영웅 던전.
    /// </summary>
    public void Init()
    {
        BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);

        _dataList.Clear();
        DungeonData myData = handle.GetMyHeroData();
        if (null != myData)
            _dataList.Add(myData);
        _dataList.AddRange(handle.FindHeroDungeonList());

        if (null != scrollContent)
            scrollContent.TryListUpdate(_dataList.Count);
    }

    bool IsSelectedDungeon(int _index)
    {
        BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
        // With no selection, every row shows as unselected.
        return null != handle.selectedDungeonData && _dataList[_index] == handle.selectedDungeonData;
    }
}
