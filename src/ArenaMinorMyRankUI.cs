/*
 * Shows the player's own minor-arena standing (best, last and current grade, rank, score, win/loss
 * record and play count), all read from the ArenaMinor battle handler. Enabling subscribes the
 * redraw to the handler's my-ranking and season-reset events, draws once from the handler's
 * current values, and then asks the handler for fresh ranking info. Disabling removes both
 * subscriptions. Every UI field is optional and skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

//---------------------------------------<< ArenaMinorMyRankUI >>--------------------------------------
public partial class ArenaMinorMyRankUI : MonoBehaviour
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
        // Mirrors the two subscriptions in OnEnable, so each enable adds exactly one handler per
        // event and a disabled panel is no longer redrawn.
        BattleHandle_ArenaMinor.eventMyRanking -= UpdateMyRanking;
        BattleHandle_ArenaMinor.eventResetSeason -= UpdateMyRanking;
    }

    //----------------------------------------------------
    private void OnEnable()
    {
        BattleHandle_ArenaMinor.eventMyRanking += UpdateMyRanking;
        BattleHandle_ArenaMinor.eventResetSeason += UpdateMyRanking;

        // Drawing before the request fills the panel at once from whatever the handler already
        // holds.
        UpdateMyRanking();
        ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor)).TryPVMRankingInfo();
    }

    /// <summary>
    /// 최고, 지난 시즌, 지금 등급과 순위, 점수, 승/패, 한 판 수.
    /// </summary>
    private void UpdateMyRanking()
    {
        BattleHandle_ArenaMinor handle = (BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(GDE_MapType.ArenaMinor);

        if (null != bestGrade)
            bestGrade.SetGrade(handle.bestGrade, handle.bestScore);
        if (null != lastGrade)
            lastGrade.SetGrade(handle.lastGrade, handle.lastScore);
        if (null != grade)
            grade.SetGrade(handle.curGrade, handle.curScore);

        // A rank of 0 or less shows "-": curRank 0 gives "-", and 12 gives "12".
        if (null != rankText)
            rankText.text = (0 < handle.curRank) ? handle.curRank.ToString() : "-";
        if (null != scoreText)
            scoreText.text = handle.curScore.ToString();
        // Every play that is not a win is shown as a loss. For example, 7 wins in 10 plays gives
        // "7W 3L".
        if (null != recordText)
            recordText.text = string.Format("{0}W {1}L", handle.winCount, handle.playCount - handle.winCount);
        if (null != playCountText)
            playCountText.text = handle.playCount.ToString();
    }
}
