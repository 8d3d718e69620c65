/*
 * Sub-window with details of the selected floor: map name, enemy team, and either the boss or the
 * normal reward panel. It refreshes on open and again when the manager reports a monthly reset or
 * a new icon selection, and removes those subscriptions on close. The combat prepare button is
 * interactive only for a found map on an open floor. It opens the preparation window and closes
 * this one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GDS_EndlessTower = GDS_ClientDefine.GDS_EndlessTower;

public partial class EndlessTowerStageInfoWindow : SubWindow {
	[SerializeField]
	private Text            MapName;
    [SerializeField]
	private Text            ClearCondition;

    [SerializeField]
	public EnemyTeamUI      enemyTeam;
    [SerializeField]
	private EndlessTowerRewardInfo bossRewardInfo;
    [SerializeField]
	private EndlessTowerRewardInfo normalRewardInfo;
    [SerializeField]
	private Button          CombatPrepare;

	protected override SubWindowType GetWindowType() {
		return SubWindowType.endlessTowerStageInfo;
	}

	protected override WindowType GetParentType() {
		return WindowType.endlessTower;
	}

    protected override void InitWindow() { }
    protected override IEnumerator OnProcess_Open() {
        EndlessTowerDataMgr.eventResetMonthly       += Reset;
        EndlessTowerDataMgr.eventSelectedIcon       += Reset;

        RefreshWindow();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        EndlessTowerDataMgr.eventResetMonthly       -= Reset;
        EndlessTowerDataMgr.eventSelectedIcon       -= Reset;

        yield return null;
    }

    private void Reset() {
        RefreshWindow();
    }

    private void        InitClearReward(GDS_EndlessTower _tower) {
        bool bIsBoss    = _tower.IsBoss;
        // Exactly one of the two panels is visible, chosen by the floor's IsBoss flag.
        UIMgr.SetActive(bossRewardInfo.gameObject, bIsBoss);
        UIMgr.SetActive(normalRewardInfo.gameObject, !bIsBoss);

        if(bIsBoss)
            bossRewardInfo.SetRewardInfo();
        else
            normalRewardInfo.SetRewardInfo();
    }

    /// <summary>
    /// 고른 층: 맵 이름, 적 팀, 보상. 고른 층이 없거나 열리지 않았으면 전투 준비를 막는다.
    /// </summary>
    private void RefreshWindow() {
        EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
        GDS_EndlessTower tower = GameDataSheetManager.GetData<GDS_EndlessTower>(mgr.selectedFloor);
        GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(EndlessTowerDataMgr.GetMapID(tower, mgr.curDiffType));

        if(null != MapName) { MapName.text = (null != map) ? LocalizeMgr.GetLocalizeString(map.InName) : string.Empty; }
        if(null != enemyTeam) { enemyTeam.Init(0); }
        // Without tower data the reward panels are left as they were.
        if(null != tower) { InitClearReward(tower); }

        UIMgr.SetInteractiveButton(CombatPrepare, null != map && mgr.IsOpenFloor(mgr.selectedFloor));
    }

    /// <summary>
    /// 층 정보에서 전투 준비 창으로.
    /// </summary>
    public void OnClickCombatPrepare() {
        UIMgr.OpenWindow(WindowType.endlessTowerPrepare);
        CloseWindow();
    }
}
