using System;
using UnityEngine;
using System.Collections.Generic;

public partial class SuccessRankBossTowerList : MonoBehaviour {
    public ScrollContent_EndlessTowerLevelListItem scrollContent;

    /// <summary>
    /// Boss floors come every 5 floors, so list row i stands for floor (i + 1) * 5, and row 0 is
    /// floor 5.
    /// </summary>
    const int ENDLESS_TOWER_BOSS_FLOOR = 5;

    private List<GDS_ClientDefine.GDS_Map> _bossTowerList;
    private int _selectGroupID;
    private Action<int> _eventFunc;

    private void OnScrollUpdateListItem(int _item_index, EndlessTowerLevelListItem _instance) {
        GDS_ClientDefine.GDS_Map script = GetMapData(_item_index);
        if (script != null) {
            _instance.SetEvent(_eventFunc);

            int showFloor = (_item_index + 1) * ENDLESS_TOWER_BOSS_FLOOR;
            _instance.Init(showFloor);

            // A row is selected when its floor number equals the selected group id, so group ids
            // are compared as floor numbers.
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

    /// <summary>
    /// The row callback is set once in Awake, before any list update can ask for rows.
    /// </summary>
    private void Awake() {
        if (null != scrollContent) {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
}
