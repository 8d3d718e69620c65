/*
 * Lists the maps of the hero dungeon chosen elsewhere. While enabled it listens for the handler's
 * selection event; for a hero-type dungeon it asks the handler for the maps of that group and
 * difficulty, finds the highest cleared map and resizes the scroll view. The row callback then
 * draws each map and blinds those more than one past the last clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class HeroDungeonMapList : MonoBehaviour
{
    public ScrollContent_HeroDungeonMapListItem scrollContent;
    List<DungeonData> _dataList = new List<DungeonData>();
    /// <summary>
    /// Highest cleared index in _dataList, -1 when no map is cleared.
    /// </summary>
    int _lastIndex = -1;

    private void OnEnable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon += OnSelectedHeroDungeon;
    }

    private void OnDisable()
    {
        BattleHandle_HeroDungeon.eventSelectedHeroDungeon -= OnSelectedHeroDungeon;
    }

    void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateHeroDungeonMapListItem;
        }
    }

    void OnScrollUpdateHeroDungeonMapListItem(int _item_index, HeroDungeonMapListItem _instance)
    {
        if (null != _dataList && 0 < _dataList.Count && _item_index < _dataList.Count)
        {
            _instance.Init(_dataList[_item_index]);
            // Rows are open up to one past the last clear: with _lastIndex 1, rows 0 to 2 are open
            // and row 3 is blinded.
            bool isBlind = !(_item_index <= _lastIndex + 1);
            _instance.SetActiveBlind(isBlind);
        }
    }

    void OnSelectedHeroDungeon(DungeonData _data)
    {
        if(null != _data)
        {
            if(_data.eListType == SpeciaDungeonListItemType.hero)
                InitHeroDungeon(_data.iGroupID, _data.iDifficultyID);
        }
    }

    /// <summary>
    /// 발견 그룹과 난이도 그룹의 맵들. 깬 마지막 맵 다음까지 열린다.
    /// </summary>
    void InitHeroDungeon(int _group_id, int _difficulty_id)
    {
        BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
        handle.FindHeroDungeonMapList(_group_id, _difficulty_id, out _dataList);

        _lastIndex = -1;
        // The loop keeps the highest cleared index, not the end of an unbroken run: if only map 2
        // is cleared, maps 0 to 3 are open.
        for (int i = 0; i < _dataList.Count; ++i)
        {
            if (AdventureDataMgr.Instance.IsClearMap(_dataList[i].iMapID))
                _lastIndex = i;
        }

        if (null != scrollContent)
            scrollContent.TryListUpdate(_dataList.Count);
    }
}
