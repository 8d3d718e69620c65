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
        // The same handler serves both ranking updates and season resets, so both must be removed
        // together.
        BattleHandle_TeamArena.eventMyRanking -= UpdateMyRanking;
        BattleHandle_TeamArena.eventResetSeason -= UpdateMyRanking;
    }
}
