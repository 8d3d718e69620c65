/*
 * Result screen for a minor-arena battle. OnProcess_Open reads the current BattleHandle_ArenaMinor
 * and sets which follow-up buttons show. It then polls once per frame until the handle holds a
 * finish type, and only after that fills the win or lose label, gains, win rate, grade and score.
 * If the grade changed, it first opens the grade-up sub window. The subscription to sub-window
 * closing lets the grade display be redrawn when that window closes, and OnProcess_Close removes
 * the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ProtoDefine;
using ProtoDefine.GameProtocol;

public partial class ArenaMinorResultWindow : MainWindow
{
    public LocalizeString arenaPointText;
    public LocalizeString honorPointText;
    public LocalizeString winningStrikePointText;
    public LocalizeString textWinRate;

    public AlignUI_IconText alignUI;

    public Color winColor;
    public Color loseColor;

    public BattleResultUI battleResultUI;
    public ArenaGradeUI arenaGradeUI;

    public Text currentLeagueText;

    public GameObject replayBtn;
    public GameObject arenaBtn;
    public GameObject guildBtn;

    public ActorScoreSlotGroupUI playerScoreGroup;
    public ActorScoreSlotGroupUI enemyScoreGroup;

    protected override WindowType GetWindowType()
    {
        return WindowType.singleArenaMinorResult;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// 방금 끝난 마이너 아레나 대전의 결과: 승패, 얻은 점수와 명예, 연승, 승률, 지금 계급과 점수.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_ArenaMinor handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_ArenaMinor>();
        // Without a minor-arena handler the screen shows no results, and the buttons are set as
        // for a non-revenge match.
        if (null == handle)
        {
            SetActiveButton(PVPMatchType.ChapterStage);
            yield break;
        }

        SetActiveButton(handle.selectedMatchData.matchType);
        // Subscribed before the wait so the closing of the grade-up window opened below is caught.
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;

        // 서버의 결과 응답을 받을 때까지 기다린다
        while (BattleFinishType.None == handle.lastBattleFinishType)
            yield return null;

        // A lastGrade of 0 or below skips the grade window. lastGrade 3 with curGrade 4 opens it
        // with isUp true, and 4 to 3 opens it with isUp false. The static flag is set before
        // opening so the sub window can read it.
        if (0 < handle.lastGrade && handle.lastGrade != handle.curGrade)
        {
            SubWindow_ArenaGradeUp.isUp = handle.lastGrade < handle.curGrade;
            UIMgr.OpenSubWindow(SubWindowType.arenaGradeUp);
        }

        bool isWin = BattleFinishType.Win == handle.lastBattleFinishType;
        // The result label is the Text on the align helper's text transform. Its preferred width
        // is handed to AlignIconText so icon and text are realigned after the text changes.
        Text resultText = (null != alignUI && null != alignUI.textRectTransform) ? alignUI.textRectTransform.GetComponent<Text>() : null;
        if (null != resultText)
        {
            resultText.text = LocalizeMgr.GetLocalizeString(isWin ? "ui_win" : "ui_lose");
            resultText.color = isWin ? winColor : loseColor;
            alignUI.AlignIconText(resultText.preferredWidth);
        }

        // Gains are shown only on a win; a loss shows " -". The arena points are curScore minus
        // lastScore, so 1250 after 1200 shows "50".
        if (null != arenaPointText)
            arenaPointText.SetCustomText(isWin ? (handle.curScore - handle.lastScore).ToString() : " -");
        if (null != honorPointText)
            honorPointText.SetCustomText(isWin ? handle.rewardHonorPoint.ToString() : " -");
        if (null != winningStrikePointText)
            winningStrikePointText.SetCustomText(isWin ? handle.winningStreak.ToString() : " -");
        // Integer percentage rounded down, with 0 games shown as 0 to avoid dividing by zero. For
        // example, 7 wins in 9 games gives 700 / 9 = 77, shown as "77%".
        if (null != textWinRate)
            textWinRate.SetCustomText(((0 < handle.playCount) ? handle.winCount * 100 / handle.playCount : 0).ToString() + "%");

        if (null != battleResultUI)
            battleResultUI.Init(handle.lastBattleFinishType);
        if (null != arenaGradeUI)
            arenaGradeUI.SetGrade(handle.curGrade, handle.curScore);
        if (null != currentLeagueText)
            currentLeagueText.text = handle.curScore.ToString();
    }

    /// <summary>
    /// 계급 변화 창이 닫히면 계급 표시를 다시 한다.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _type)
    {
        BattleHandle_ArenaMinor handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_ArenaMinor>();
        // Only the grade-up window triggers the redraw, and only while a minor-arena handler still
        // exists.
        if (SubWindowType.arenaGradeUp == _type && null != arenaGradeUI && null != handle)
            arenaGradeUI.SetGrade(handle.curGrade, handle.curScore);
    }

    protected override IEnumerator OnProcess_Close()
    {
		// event unregist
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;

        yield return null;
    }
    
    /// <summary>
    /// Replay is hidden only for revenge matches. The arena and guild buttons are mutually
    /// exclusive and are chosen by SingleArenaPrepareWindow's static friendship flag.
    /// </summary>
    private void SetActiveButton(PVPMatchType _match_type)
    {
       // 리벤지에서는 버튼을 비활성화
        if (null != replayBtn)
        {
            bool is_active = PVPMatchType.Revenge != _match_type;
            UIMgr.SetActive(replayBtn, is_active);
        }

        if (null != arenaBtn)
            UIMgr.SetActive(arenaBtn, !SingleArenaPrepareWindow.isFriendshipBattle);

        if (null != guildBtn)
            UIMgr.SetActive(guildBtn, SingleArenaPrepareWindow.isFriendshipBattle);
    }
}
