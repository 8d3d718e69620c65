/*
 * Shows the player's team arena standing from the team arena battle handler: best, last and
 * current grade with their scores, the current rank and score, a win/loss record and the play
 * count. While enabled it redraws on the handler's my-ranking and season-reset events. Each enable
 * draws once from the values the handler already holds, then asks the handler for fresh ranking
 * info.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class TeamArenaMyRankUI : MonoBehaviour
{
    public ArenaGradeUI bestGrade;
    public ArenaGradeUI lastGrade;
    public ArenaGradeUI grade;
    public Text rankText;
    public Text scoreText;
    public Text recordText;
    public Text playCountText;
    //========================================================================
    private void OnDisable()
    {
        // The events are static, so they are removed here to stop a disabled panel from being
        // redrawn.
        BattleHandle_TeamArena.eventMyRanking -= UpdateMyRanking;
        BattleHandle_TeamArena.eventResetSeason -= UpdateMyRanking;
    }

    //----------------------------------------------------
    private void OnEnable()
    {
        BattleHandle_TeamArena.eventMyRanking += UpdateMyRanking;
        BattleHandle_TeamArena.eventResetSeason += UpdateMyRanking;

        // Draws the cached values first so the panel is filled before fresh data comes in; a later
        // eventMyRanking redraws it.
        UpdateMyRanking();
        ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena)).TryPVPRankingInfo();
    }

    /// <summary>
    /// 최고, 지난 시즌, 지금 등급과 순위, 점수, 승/패, 한 판 수.
    /// </summary>
    private void UpdateMyRanking()
    {
        BattleHandle_TeamArena handle = (BattleHandle_TeamArena)BattleHandle.GetBattleHandler(GDE_MapType.TeamArena);

        if (null != bestGrade)
            bestGrade.SetGrade(handle.bestGrade, handle.bestScore);
        if (null != lastGrade)
            lastGrade.SetGrade(handle.lastGrade, handle.lastScore);
        if (null != grade)
            grade.SetGrade(handle.curGrade, handle.curScore);

        if (null != rankText)
            rankText.text = (0 < handle.curRank) ? handle.curRank.ToString() : "-";
        if (null != scoreText)
            scoreText.text = handle.curScore.ToString();
        if (null != recordText)
            recordText.text = string.Format("{0}W {1}L", handle.winCount, handle.playCount - handle.winCount);
        if (null != playCountText)
            playCountText.text = handle.playCount.ToString();
    }
}
