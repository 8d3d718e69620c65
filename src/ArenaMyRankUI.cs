/*
 * Shows the player's own arena standing (best, last and current grade, rank, score, win/loss
 * record and play count), read from the Arena battle handler. Enabling hooks the redraw to the
 * handler's my-ranking and season-reset events, draws at once from the handler's current values,
 * and then asks the handler for fresh ranking info. Disabling unhooks both events. Any unassigned
 * UI field is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

//---------------------------------------<< MyRank >>--------------------------------------
public partial class ArenaMyRankUI : MonoBehaviour
{
    public ArenaGradeUI bestGrade;      /**< 최고 등급 UI */
    public ArenaGradeUI lastGrade;      /**< 지난주 등급 UI */
    public ArenaGradeUI grade;          /**< 현재 등급 UI */
    public Text rankText;               /**< 현재 랭킹 텍스트 */
    public Text scoreText;              /**< 현재 점수 텍스트 */
    public Text recordText;             /**< 승/무/패에 따른 텍스트 */
    public Text playCountText;          /**< 남은 플레이 횟수 */

    //----------------------------------------------------
    private void OnDisable()
    {
        // Paired with OnEnable, so repeated enables never leave duplicate handlers on these
        // events.
        BattleHandle_Arena.eventMyRanking -= UpdateMyRanking;
        BattleHandle_Arena.eventResetSeason -= UpdateMyRanking;
    }

    //----------------------------------------------------
    private void OnEnable()
    {
        BattleHandle_Arena.eventMyRanking += UpdateMyRanking;
        BattleHandle_Arena.eventResetSeason += UpdateMyRanking;

        // The immediate draw shows the handler's cached values before the request is sent.
        UpdateMyRanking();
        ((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).TryPVPRankingInfo();
    }

    /// <summary>
    /// 최고, 지난 시즌, 지금 등급과 순위, 점수, 승/패, 한 판 수.
    /// </summary>
    private void UpdateMyRanking()
    {
        BattleHandle_Arena handle = (BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena);

        if (null != bestGrade)
            bestGrade.SetGrade(handle.bestGrade, handle.bestScore);
        if (null != lastGrade)
            lastGrade.SetGrade(handle.lastGrade, handle.lastScore);
        if (null != grade)
            grade.SetGrade(handle.curGrade, handle.curScore);

        // A rank of 0 or below is shown as "-". A positive rank such as 5 prints "5".
        if (null != rankText)
            rankText.text = (0 < handle.curRank) ? handle.curRank.ToString() : "-";
        if (null != scoreText)
            scoreText.text = handle.curScore.ToString();
        // Losses are playCount minus winCount. For example, 4 wins of 6 plays gives "4W 2L".
        if (null != recordText)
            recordText.text = string.Format("{0}W {1}L", handle.winCount, handle.playCount - handle.winCount);
        if (null != playCountText)
            playCountText.text = handle.playCount.ToString();
    }
}
