/*
 * Main endless tower screen holding the difficulty buttons, the floor stage groups and the
 * elevator that scrolls between floors. Init refreshes every stage group and marks the current
 * difficulty's button. Opening jumps the elevator to the cleared floor and subscribes to the
 * monthly reset, which reruns the stage refresh and the jump. Choosing a difficulty stores it in
 * the manager, moves the selection marker and runs the same refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class EndlessTowerWindow : MainWindow {

	public CombatIconGroup				iconGroup;
	public EndlessTowerDifficulty[]     diffGroup;

    public GameObject                   selectRewardImg;

    [SerializeField]
    private EndlessTowerElevator		EndlessTowerElevator;
	[SerializeField]
	private EndlessTowerStageGroup[]    stageGroup;

	protected override WindowType GetWindowType() {
		return WindowType.endlessTower;
	}
	public override LobbyViewType GetLobbyViewType() {
		return LobbyViewType.None;
	}

	protected override void InitWindow() {
		StageGroupInit();
		SetActiveDifficultyButton();
	}

    /// <summary>
    /// Opens at the last cleared floor and follows the monthly reset while open.
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Open() {
        EndlessTowerDataMgr.eventResetMonthly += InitForMonthlyReset;
        GoToLastClearFloor();
        yield return null;
    }

    protected override System.Collections.IEnumerator OnProcess_Close() {
        EndlessTowerDataMgr.eventResetMonthly -= InitForMonthlyReset;
        yield return null;
    }

    void InitForMonthlyReset() {
		StageGroupInit();
        GoToLastClearFloor();
    }

    public void OnClickRewardOn() {
        if(null != iconGroup) { iconGroup.TryRewardOnOff(); }
    }

    /// <summary>
    /// 난이도 버튼 (0 보통, 1 어려움, 2 지옥): 층 표시를 그 난이도로 다시 한다.
    /// </summary>
    public void OnClickDifficulty(int _index) {
        GDE_DifficultyType diffType = GetDiffType(_index);
        // Indexes outside 0 to 2 map to None and are ignored.
        if(GDE_DifficultyType.None == diffType) { return; }

        EndlessTowerDataMgr.Instance.SetDifficulty(diffType);
        SetSelectDifficultyButton(_index);
        // Reuses the monthly-reset refresh, because a new difficulty changes the cleared floor and
        // the state of every icon.
        InitForMonthlyReset();
    }

    private void SetActiveDifficultyButton() {
        // A current difficulty outside the three gives index -1, which matches no button, so all
        // are deselected.
        SetSelectDifficultyButton(GetDiffIndex(EndlessTowerDataMgr.Instance.curDiffType));
    }

    /// <summary>
    /// 지금 난이도에서 깬 층의 다음 층 (층 0부터 센 자리).
    /// </summary>
    private int FindLastStageFloor() {
        return EndlessTowerDataMgr.Instance.GetClearFloor(EndlessTowerDataMgr.Instance.curDiffType);
    }

    void GoToLastClearFloor() {
		// The cleared-floor count is used directly as the elevator item index, e.g. 3 cleared
		// floors jump to Items[3]; GoFloor ignores values at or past Items.Length.
		if(null != EndlessTowerElevator)
			EndlessTowerElevator.GoFloor(FindLastStageFloor());
    }

	private void StageGroupInit() {
		for(int j = 0; j < stageGroup.Length; ++j) {
			stageGroup[j].StageInit();
		}		
	}

    private void SetActiveRewardImg(bool _active) {
        UIMgr.SetActive(selectRewardImg, _active);
    }

    private void SetSelectDifficultyButton(int _index) {
        // Selection is applied only when exactly three buttons are assigned, matching the three
        // difficulty indexes.
        if(diffGroup.Length == 3) {
            bool _bActive   = false;
            int _DifficultyCount = diffGroup.Length;
            for(int i = 0; i < _DifficultyCount; i++) {
                _bActive = _index == i;
                diffGroup[i].SetActive_Select(_bActive);
            }                     
        }        
    }

    /// <summary>
    /// Unlike the rank list window, an unknown index returns None rather than Normal.
    /// </summary>
    private GDE_DifficultyType GetDiffType(int _index) {
        switch(_index) {
        case 0: return GDE_DifficultyType.Normal;
        case 1: return GDE_DifficultyType.Hard;
        case 2: return GDE_DifficultyType.Hell;
        default: return GDE_DifficultyType.None;
        }
    }


    private int GetDiffIndex(GDE_DifficultyType _type) {
        switch(_type) {
        case GDE_DifficultyType.Normal:return 0;
        case GDE_DifficultyType.Hard:  return 1;
        case GDE_DifficultyType.Hell:  return 2;
        default: return -1;
        }
    }
}
