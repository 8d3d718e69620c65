/*
 * Shows the endless tower success ranking: a list of boss floors for the difficulty, and a ranking
 * group for the chosen floor, difficulty and rank type. Opening takes the difficulty and floor
 * from the tower data manager, fills both parts and subscribes to the difficulty dropdown and the
 * shared toggle event. Picking a floor, a difficulty or a toggle updates the matching state and
 * refreshes the affected parts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public partial class SubWindow_EndlessTowerSuccessRank : SubWindow {
    public SuccessRankBossTowerList bossTowerList;
    public SuccessRankGroup rankGroup;
    public ToggleGroupUI toggleGroupUI;
    public DropDownMenuUI dropdownMenu;

    /// <summary>
    /// Kept across openings; the toggle group is set to it on each opening.
    /// </summary>
    private SuccessRankType _rankType;
    private int _groupID;

    private GDE_DifficultyType _diffType = GDE_DifficultyType.Normal;

    protected override SubWindowType GetWindowType() {
        return SubWindowType.endlessTowerSuccessRank;
    }

    protected override void InitWindow() {
    }

    protected override IEnumerator OnProcess_Open() {
        if (null != dropdownMenu) {
            dropdownMenu.eventClickBtn += OnClickDifficult;
        }
        if (null != toggleGroupUI) {
            toggleGroupUI.SetToggleOnIndex((int)_rankType);
        }
        // FindSelectedFloor also sets _diffType from the manager, so it must run before
        // OnSelectedFloor fills the lists.
        int tmp_floor = FindSelectedFloor();
        OnSelectedFloor(tmp_floor);
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        if (null != dropdownMenu) {
            dropdownMenu.eventClickBtn -= OnClickDifficult;
        }
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        yield return null;
    }

    private void OnSelectedFloor(int _group_id) {
        _groupID = _group_id;
        SetBossTowerList();
        SetRankGroup();
    }

    private void OnClickDifficult(int _index) {
        _diffType = GetConvertDropdownIndex(_index);
        SetBossTowerList();
        SetRankGroup();
    }

    private void SetBossTowerList() {
        if (null != bossTowerList) {
            bossTowerList.Init(_diffType, _groupID, OnSelectedFloor);
        }
    }

    private void SetRankGroup() {
        if (null != rankGroup) {
            rankGroup.Init(_diffType, _groupID, _rankType, GDE_MapType.EndlessTower);
        }
    }

    /// <summary>
    /// Dropdown indexes 0, 1 and 2 are Normal, Hard and Hell; any other index gives None.
    /// </summary>
    private GDE_DifficultyType GetConvertDropdownIndex(int _index) {
        switch (_index) {
        case 0:
            return GDE_DifficultyType.Normal;
        case 1:
            return GDE_DifficultyType.Hard;
        case 2:
            return GDE_DifficultyType.Hell;
        default:
            return GDE_DifficultyType.None;
        }
    }

    /// <summary>
    /// 고른 층이 있으면 그 층, 없으면 지금 난이도에서 깬 층 (없으면 1층).
    /// </summary>
    private int FindSelectedFloor() {
        EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
        _diffType = mgr.curDiffType;
        if (0 < mgr.selectedFloor) {
            return mgr.selectedFloor;
        }
        // For example, with no selected floor and a clear floor of 0, floor 1 is used.
        return Mathf.Max(1, mgr.GetClearFloor(mgr.curDiffType));
    }

    private void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _sender) {
        // The toggle event is static and shared, so clicks from other groups are ignored.
        if (_sender != toggleGroupUI) {
            return;
        }
        _rankType = (SuccessRankType)_index;
        SetRankGroup();
    }
}
