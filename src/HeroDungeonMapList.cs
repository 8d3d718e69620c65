using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class HeroDungeonMapList : MonoBehaviour
{
    public ScrollContent_HeroDungeonMapListItem scrollContent;
    List<DungeonData> _dataList = new List<DungeonData>();
    int _lastIndex = -1;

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
        // Indices past the list leave the item as it was, so a list that shrank before the scroll
        // view refreshed does not throw.
        if (null != _dataList && 0 < _dataList.Count && _item_index < _dataList.Count)
        {
            _instance.Init(_dataList[_item_index]);
            // Maps up to one past the last index stay visible; with _lastIndex at -1 only index 0
            // shows, and with _lastIndex 2 indices 0 to 3 show.
            bool isBlind = !(_item_index <= _lastIndex + 1);
            _instance.SetActiveBlind(isBlind);
        }
    }

    void OnSelectedHeroDungeon(DungeonData _data)
    {
        if(null != _data)
        {
            // Only hero-type entries rebuild the map list; other list types are ignored.
            if(_data.eListType == SpeciaDungeonListItemType.hero)
                InitHeroDungeon(_data.iGroupID, _data.iDifficultyID);
        }
    }
}
