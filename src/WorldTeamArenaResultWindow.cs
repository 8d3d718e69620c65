/*
 * Result screen after a world team arena battle, filled from the world arena battle handler on
 * open. It shows the outcome, the current grade with its localized name from the world grade
 * sheet, the score change, the valor reward, the win streak and the win rate. It then draws both
 * sides' three teams and opens the grade-change sub window when the grade moved. While open, it
 * listens for sub window closes to redraw the grade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public partial class WorldTeamArenaResultWindow : MainWindow
{
    public LocalizeString arenaPointText;
    public LocalizeString honorPointText;
    public LocalizeString winningStrikePointText;
    public LocalizeString textWinRate;
    public AlignUI_IconText alignUI;
    public Color winColor;
    public Color loseColor;

    public Text textArenaGrade;
    public ArenaGradeUI arenaGradeUI;
    public BattleResultUI arenaResultUI;
    public TeamArenaTeamGroup playerGroup;
    public TeamArenaTeamGroup enemyGroup;
    protected override WindowType GetWindowType()
    {
        return WindowType.worldteamArenaResult;
    }
    public virtual LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }
    protected override void InitWindow()
    {
    }
    protected override IEnumerator OnProcess_Open()
    {
        // Order: outcome and grade, then both team groups, then the grade-change window, then the
        // close listener.
        InitMyRanking();
        InitTeamGroup_Player(playerGroup);
        InitTeamGroup_Enemy(enemyGroup);
        OpenArenaGrade();
        // Removed in OnProcess_Close so a closed window stops reacting.
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
        yield return null;
    }

    static BattleHandle_WorldTeamArena GetHandle()
    {
        return (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);
    }

    /// <summary>
    /// 결과: 승패, 계급과 점수, 얻은 점수와 용맹 점수, 승률.
    /// </summary>
    private void InitMyRanking()
    {
        BattleHandle_WorldTeamArena handle = GetHandle();
        BattleFinishType result = handle.GetArenaBattleResult();

        if (null != arenaResultUI)
            arenaResultUI.Init(result);
        if (null != arenaGradeUI)
            arenaGradeUI.SetGrade(handle.curGrade, handle.curScore);

        // The world grade sheet row keyed by curGrade gives the name; a missing row leaves the
        // text empty.
        GDS_ClientDefine.GDS_ArenaWorldGrade grade = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaWorldGrade>(handle.curGrade);
        if (null != textArenaGrade)
            textArenaGrade.text = (null != grade) ? LocalizeMgr.GetLocalizeString(grade.InName) : string.Empty;

        // Score change is curScore minus lastScore: 2040 against 2000 shows "+40", 1960 shows
        // "-40", and equal scores show "+0".
        int point = handle.curScore - handle.lastScore;
        if (null != arenaPointText)
            arenaPointText.SetCustomText((0 <= point ? "+" : string.Empty) + point.ToString());
        if (null != honorPointText)
            honorPointText.SetCustomText("+" + handle.rewardValorPoint.ToString());
        if (null != winningStrikePointText)
            winningStrikePointText.SetCustomText(handle.winningStreak.ToString());
        if (null != textWinRate)
            textWinRate.SetCustomText(string.Format("{0}%", (0 < handle.playCount) ? handle.winCount * 100 / handle.playCount : 0));
    }

    /// <summary>
    /// 내 세 팀과 상대 세 팀, 팀마다 그 판의 결과.
    /// </summary>
    private void InitTeamGroup_Player(TeamArenaTeamGroup _group)
    {
        if (null == _group)
            return;

        BattleHandle_WorldTeamArena handle = GetHandle();
        _group.SetNickName(AccountMgr.Instance.level, AccountMgr.Instance.nickName);
        _group.SetArenaGrade(handle.curGrade, handle.curScore);

        // World team arena battle team 0 is read, and GetTeamActorData(i) picks team i; with no
        // team each row gets a null array.
        BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.WorldTeamArena, 0);
        // Three teams per side; slot groups missing from the layout are skipped.
        for (int i = 0; i < 3; ++i)
        {
            TeamArenaSlotGroup slot_group = _group.GetTeamArenaSlotGroupUI(i);
            if (null == slot_group)
                continue;

            slot_group.SetActorSlotArray((null != team) ? team.GetTeamActorData(i) : null);
            BattleFinishType team_result;
            // The result mark is visible when the handler finds a result for team i.
            slot_group.SetVisible_BattleResult(handle.FindTeamBattleResult(i, out team_result));
        }
    }

    private void InitTeamGroup_Enemy(TeamArenaTeamGroup _group)
    {
        if (null == _group)
            return;

        BattleHandle_WorldTeamArena handle = GetHandle();
        BattleUserAccountData enemy = handle.GetEnemyUserAccountData();
        // Without enemy account data the name and grade are left unchanged, but the three enemy
        // teams are still drawn.
        if (null != enemy)
        {
            _group.SetNickName(enemy.accountLevel, enemy.nickName);
            _group.SetArenaGrade(enemy.pvpGrade, enemy.pvpScore);
        }

        for (int i = 0; i < 3; ++i)
        {
            TeamArenaSlotGroup slot_group = _group.GetTeamArenaSlotGroupUI(i);
            if (null != slot_group)
                slot_group.SetActorSlotGroup(handle.GetEnemyActorGroup(i));
        }
    }

    /// <summary>
    /// 계급이 바뀌었으면 계급 변화 창을 띄운다.
    /// </summary>
    private void OpenArenaGrade()
    {
        BattleHandle_WorldTeamArena handle = GetHandle();
        // A lastGrade of 0 or below counts as no earlier grade, so nothing opens. isUp is true
        // when curGrade is the larger number.
        if (0 < handle.lastGrade && handle.lastGrade != handle.curGrade)
        {
            // The static flag is set before the sub window is opened.
            SubWindow_ArenaGradeUp.isUp = handle.lastGrade < handle.curGrade;
            UIMgr.OpenSubWindow(SubWindowType.arenaGradeUp);
        }
    }

    /// <summary>
    /// 계급 변화 창이 닫히면 계급 표시를 다시 한다.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _type)
    {
        if (SubWindowType.arenaGradeUp == _type && null != arenaGradeUI)
            arenaGradeUI.SetGrade(GetHandle().curGrade, GetHandle().curScore);
    }
}
