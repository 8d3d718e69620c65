/*
 * Sub-window showing the top ranking for each difficulty. On open it subscribes to the manager's
 * ranking event and the shared toggle event. It then selects the tab for the current difficulty,
 * which requests that difficulty's list. When a list arrives it is stored, the scroll content is
 * asked for that many rows, and OnUpdateRankItem fills each one. Tabs map 0 to Normal, 1 to Hard
 * and 2 to Hell, and unknown values fall back to Normal or index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class EndlessTowerRankListWindow : SubWindow {

    [SerializeField]
    public  ScrollRect                                  rankScrollRect;

    [SerializeField]
    private ScrollContent_EndlessTowerRankListItem      rankScrollContent;
    [SerializeField]
    private ToggleGroupUI                               toggleGroupUI;

    GDE_DifficultyType      ActivatedDifficultyType = GDE_DifficultyType.Normal; //현재 선택된 상대 난이도    
        
    protected override SubWindowType GetWindowType() {
        return SubWindowType.endlessTowerRankList;
    }

    protected override WindowType GetParentType() {
        return WindowType.endlessTower;
    }
    
    protected override void InitWindow() {
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open() {
        EndlessTowerDataMgr.eventTopRankingList += UpdateTopRankList;
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        // Assigned rather than added, so reopening does not duplicate the callback.
        rankScrollContent.eventItemUpdate = OnUpdateRankItem;
        SelectDifficulty(GetDiffIndex(EndlessTowerDataMgr.Instance.curDiffType));
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        EndlessTowerDataMgr.eventTopRankingList             -= UpdateTopRankList;
        ToggleGroupUI.eventClickToggle                      -= OnClickToggle;
        yield return null;
    }

    List<EndlessTowerRankingListData> _rankList = new List<EndlessTowerRankingListData>();

    void UpdateTopRankList(List<EndlessTowerRankingListData> _list) {        
        // The incoming list replaces the stored one before TryListUpdate, because row updates read
        // _rankList.
        _rankList = _list;
        rankScrollContent.TryListUpdate(_list.Count);
    }

    void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _sender) {
        // The toggle event is reached through the type name and can come from other toggle groups,
        // so only this window's group switches difficulty.
        if(_sender == toggleGroupUI) {
            SelectDifficulty(_index);
        }
    }

    /// <summary>
    /// 난이도 탭: 그 난이도의 순위를 묻는다.
    /// </summary>
    void SelectDifficulty(int _index) {
        ActivatedDifficultyType = GetDiffType(_index);
        if(null != toggleGroupUI) {
            toggleGroupUI.SetToggleOnIndex(_index);
        }
        EndlessTowerDataMgr.Instance.TryEndlessTowerRankList(ActivatedDifficultyType);
    }

    void OnUpdateRankItem(int _index, EndlessTowerRankListItem _item) {
        // Out-of-range indexes leave the row as it was.
        if(0 <= _index && _index < _rankList.Count) {
            _item.Init(_rankList[_index]);
        }
    }

    private GDE_DifficultyType GetDiffType(int _index) {
        switch(_index) {
        case 0: return GDE_DifficultyType.Normal;
        case 1: return GDE_DifficultyType.Hard;
        case 2: return GDE_DifficultyType.Hell;
        default: return GDE_DifficultyType.Normal;
        }
    }

	private int GetDiffIndex(GDE_DifficultyType _eType) {
		switch(_eType) {
		case GDE_DifficultyType.Normal: 	return 0;
		case GDE_DifficultyType.Hard: 		return 1;
		case GDE_DifficultyType.Hell: 		return 2;
		default: 							return 0;
		}
	}
}
