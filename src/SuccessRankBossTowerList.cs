/*
 * Builds the boss floor list of the endless tower ranking for one difficulty and fills its rows.
 * Awake binds the row callback, and Init collects the maps and sizes the scroll content. Each row
 * then gets its floor, the handler and whether it is the chosen floor.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class SuccessRankBossTowerList : MonoBehaviour {
    public ScrollContent_EndlessTowerLevelListItem scrollContent;

    const int ENDLESS_TOWER_BOSS_FLOOR = 5;

    private List<GDS_ClientDefine.GDS_Map> _bossTowerList;
    private int _selectGroupID;
    private Action<int> _eventFunc;

    /// <summary>
    /// Lists the boss floors' maps of the difficulty, floor 5 upward while the tower sheet has the
    /// floor; a chosen row reports its floor to _event_func.
    /// </summary>
    public void Init(GDE_DifficultyType _diff_type, int _group_id, Action<int> _event_func) {
        _selectGroupID = _group_id;
        _eventFunc = _event_func;
        _bossTowerList = new List<GDS_ClientDefine.GDS_Map>();

        // Floors 5, 10, 15 and so on are looked up until one has no map for the difficulty; for
        // example, maps up to floor 30 give 6 rows.
        for (int floor = ENDLESS_TOWER_BOSS_FLOOR; ; floor += ENDLESS_TOWER_BOSS_FLOOR) {
            GDS_ClientDefine.GDS_EndlessTower tower = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(floor);
            GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(EndlessTowerDataMgr.GetMapID(tower, _diff_type));
            if (null == map) {
                break;
            }
            _bossTowerList.Add(map);
        }

        if (null != scrollContent) {
            scrollContent.TryListUpdate(_bossTowerList.Count);
        }
    }

    private void OnScrollUpdateListItem(int _item_index, EndlessTowerLevelListItem _instance) {
        GDS_ClientDefine.GDS_Map script = GetMapData(_item_index);
        if (script != null) {
            _instance.SetEvent(_eventFunc);

            // Row index 0 is floor 5 and index 2 is floor 15.
            int showFloor = (_item_index + 1) * ENDLESS_TOWER_BOSS_FLOOR;
            _instance.Init(showFloor);

            // A chosen floor that is not a multiple of 5, such as floor 1, highlights no row.
            bool isSelected = showFloor == _selectGroupID;
            _instance.SetActiveSelect(isSelected);
        }
    }

    private GDS_ClientDefine.GDS_Map GetMapData(int _index) {
        if (_bossTowerList != null && 0 <= _index && _index < _bossTowerList.Count) {
            return _bossTowerList[_index];
        }

        return null;
    }

    private void Awake() {
        if (null != scrollContent) {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
}
