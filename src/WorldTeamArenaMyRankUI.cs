/*
 * Shows the player's world team arena standing from the world arena battle handler: three grades
 * with scores, rank, score, a win/loss record and play count. On enable it caches the handler,
 * subscribes to its my-ranking and season-reset events, draws once and requests fresh ranking
 * info; disabling removes the subscriptions. SetGrade draws the grades and returns early without a
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class WorldTeamArenaMyRankUI : MonoBehaviour
{
    public ArenaGradeUI bestGrade;
    public ArenaGradeUI lastGrade;
    public ArenaGradeUI grade;
    public Text rankText;
    public Text scoreText;
    public Text recordText;
    public Text playCountText;
    //========================================================================
    private BattleHandle_WorldTeamArena _arena_handle;

    private void OnDisable()
    {
        // The events are static, so they are removed here to stop redraws on a disabled panel.
        BattleHandle_WorldTeamArena.eventMyRanking -= UpdateMyRanking;
        BattleHandle_WorldTeamArena.eventResetSeason -= UpdateMyRanking;
    }
    private void SetGrade()
    {
        if (_arena_handle == null)
        {
            return;
        }

        if (null != bestGrade)
        {
            bestGrade.SetGrade(_arena_handle.bestGrade, _arena_handle.bestScore);
        }
        if (null != lastGrade)
        {
            lastGrade.SetGrade(_arena_handle.lastGrade, _arena_handle.lastScore);
        }
        if (null != grade)
        {
            grade.SetGrade(_arena_handle.curGrade, _arena_handle.curScore);
        }
    }

    private void OnEnable()
    {
        // Looked up on each enable and kept for the event callbacks, which read this field instead
        // of looking the handler up again.
        _arena_handle = (BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(GDE_MapType.ArenaWorld);
        BattleHandle_WorldTeamArena.eventMyRanking += UpdateMyRanking;
        BattleHandle_WorldTeamArena.eventResetSeason += UpdateMyRanking;

        // Draws held values before the request, so the panel is filled until new ranking data
        // arrives.
        UpdateMyRanking();
        _arena_handle.TryPVPRankingInfo();
    }

    /// <summary>
    /// 등급들, 순위, 점수, 승/패, 한 판 수.
    /// </summary>
    private void UpdateMyRanking()
    {
        SetGrade();

        if (null != rankText)
            rankText.text = (0 < _arena_handle.curRank) ? _arena_handle.curRank.ToString() : "-";
        if (null != scoreText)
            scoreText.text = _arena_handle.curScore.ToString();
        if (null != recordText)
            recordText.text = string.Format("{0}W {1}L", _arena_handle.winCount, _arena_handle.playCount - _arena_handle.winCount);
        if (null != playCountText)
            playCountText.text = _arena_handle.playCount.ToString();
    }
}
