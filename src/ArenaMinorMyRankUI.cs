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
        // Both events are bound to the same handler, so a season reset redraws the whole rank
        // panel. Unsubscribing on disable stops a hidden panel from being updated.
        BattleHandle_ArenaMinor.eventMyRanking -= UpdateMyRanking;
        BattleHandle_ArenaMinor.eventResetSeason -= UpdateMyRanking;
    }
}
