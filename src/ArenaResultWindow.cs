using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine;
using ProtoDefine.GameProtocol;

public partial class ArenaResultWindow : MainWindow
{
    public LocalizeString arenaPointText;    // 아레나 획득 포인트
    public LocalizeString honorPointText;    // 명예 획득 포인트
    public LocalizeString winningStrikePointText;    // 연승 보상 포인트
    public LocalizeString textWinRate;       // 승률

    public AlignUI_IconText alignUI;
    public Color winColor;
    public Color loseColor;

    public BattleResultUI battleResultUI;
    public ArenaGradeUI arenaGradeUI;
    public Text currentLeagueText;  // 현재 등급
    
    public GameObject replayBtn;
    public GameObject arenaBtn;     /**< (친선전)아레나 상대 선택 창 열기 */
    public GameObject guildBtn;     /**< (친선전)길드 모임 창 열기 */

    public ActorScoreSlotGroupUI playerScoreGroup;
    public ActorScoreSlotGroupUI enemyScoreGroup;

    protected override WindowType GetWindowType()
    {
        return WindowType.singleArenaResult;
    }

    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Shows the result of the match that just ended. The arena handler is read once up front, and
    /// every field below is filled from it.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_Arena arenaHandler = BattleHandle.GetCurrentBattleHandler<BattleHandle_Arena>();
        if (null != arenaHandler)
        {
            SetActiveButton(arenaHandler.curMatchType);

            // The streak counts the streak carried in from earlier matches plus this match's wins.
            // For example, 3 carried in plus 1 now gives 4, and 4 is the value used to look up the
            // streak reward.
            int currentWinningStrike = BattleHandle_Arena.prevWinningStrike + arenaHandler.winningStrike;    // 연승 수치

            StringBuilder arenaExpStr = new StringBuilder();
            StringBuilder honorExpStr = new StringBuilder();
            StringBuilder winningStrikeStr = new StringBuilder();

            GDS_ClientDefine.GDS_ArenaGrade arenaGrade = GameDBTable.Get_ClientDefineData<GDS_ClientDefine.GDS_ArenaGrade>(GDH_ClientDefine.SINGLE_PVP);

            if (null != arenaHandler.pvpResult)
            {
                // The point strings start with whatever the result object writes. On a loss, " -"
                // is then appended after that text.
                arenaHandler.pvpResult.GetExp(ref arenaExpStr, ref honorExpStr);
            }

            if (true == arenaHandler.IsWin())
            {
                alignUI.SetText(LocalizeKey.WIN.ToText(), winColor);

                // Only a win looks up a streak reward. If the grade table has no entry for this
                // streak, the streak text stays empty.
                GDS_GameOptionHonor winningStrikeData = arenaGrade.GetWinningStrikeData(currentWinningStrike);    // 연승 수치에 따른 명예포인트
                if (null != winningStrikeData)
                {
                    winningStrikeStr.Append(GameDBTable.GetItemData(winningStrikeData.i32HonorDataId).name);
                    winningStrikeStr.Append(" x");
                    winningStrikeStr.Append(winningStrikeData.i32Reward);
                }
            }
            else
            {
                arenaExpStr.Append(" -");
                honorExpStr.Append(" -");

                alignUI.SetText(LocalizeKey.LOSE.ToText(), loseColor);

                winningStrikeStr.Append(" -");
            }

            if (null != arenaPointText)     // 아레나 획득 포인트
            {
                arenaPointText.text = arenaExpStr.ToString();
            }

            if (null != honorPointText)     // 명예 획득 포인트 
            {
                honorPointText.text = honorExpStr.ToString();
            }

            if (null != winningStrikePointText) // 연승 보상 포인트
            {
                winningStrikePointText.text = winningStrikeStr.ToString();
            }

            battleResultUI.Init(arenaHandler);   // 상단 라운드 승패 표시
            // The win rate is computed against the same grade data that was used for the streak
            // reward.
            int nextWinRate = arenaHandler.GetNextWinRate(arenaGrade);
              
            if (null != textWinRate)    // 승률
            {
                textWinRate.SetValue(nextWinRate);
            }

            // Rank, score and grade below must wait until the server has sent the last rewards,
            // otherwise they would show the values from before the match. The loop checks once per
            // frame.
            bool isReceiveReward = BattleServerManager.WaitReceiveLastRewards();
            while (true == isReceiveReward)
            {
                 yield return null;

                if (false == BattleServerManager.WaitReceiveLastRewards())
                {
                    // 서버로 부터 보상 메세지 받은 후 초기화 및 시간 간격 두기
                    BattleHandle_Arena.eventSelectedRecordData = null;
                    // The sub-window events are cleared only after the rewards have arrived. This
                    // drops any handlers left over from the arena window.
                    UIMgr.eventOpenSubWindow = null;
                    UIMgr.eventClosedSubWindow = null;
                    isReceiveReward = false;
                }
            }
            
            if (null != arenaGradeUI)   // 현재 등급 표시
            {
                arenaGradeUI.SetData(BattleHandle_Arena.currentGradeIndex);
            }

            if (null != currentLeagueText)  // 현재 등급에 따른 Score 표시
            {
                ProtoDefine.GameProtocol.RankingData currentRankingData = BattleHandle_Arena.GetCurrentRankingData();
                // The score comes from the ranking data as it stands after the reward wait above.
                currentLeagueText.text = currentRankingData.iScore.ToString();
            }

            if (null != playerScoreGroup)
            {
                playerScoreGroup.SetScoreData(arenaHandler.myScoreData, true);
            }
            
            if (null != enemyScoreGroup)
            {
                enemyScoreGroup.SetScoreData(arenaHandler.enemyScoreData, false);
            }

            if (null != battleResultUI)
            {
                // The win stamp reads HP totals from pvpResult. It is guarded only on the two
                // score data objects, not on pvpResult itself.
                if (null != arenaHandler.myScoreData && null != arenaHandler.enemyScoreData)
                {
                    battleResultUI.Set_ResultWinStamp(
                        arenaHandler.pvpResult.ArmyTotalHP, 
                        arenaHandler.pvpResult.EnemyArmyTotalHP);
                }
            }
        }
        else
        {
            // 아레나 핸들러 없는 상황. 사실상 발생 할 수 없는 상황
            // SetActiveButton의 경우 chapterStage일 경우를 대비
            SetActiveButton(PVPMatchType.ChapterStage);
        }

        yield break;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // 서브 윈도우 관련 이벤트 등록 해지
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
         
        yield return null;
    }
    
    /// <summary>
    /// A friendship battle always hides replay and arena and shows the guild button. Otherwise,
    /// replay is hidden only for guild friendship matches.
    /// </summary>
    private void SetActiveButton(PVPMatchType _match_type)
    {
        if( null != replayBtn)
        {
            if(SingleArenaPrepareWindow.isFriendshipBattle)
            {
                UIMgr.SetActive(replayBtn, false);
            }
            else
            {
                bool isActive = PVPMatchType.FriendshipGuild != _match_type;
                UIMgr.SetActive(replayBtn, isActive);
            }
        }

        if( null != arenaBtn)
        {
            UIMgr.SetActive(arenaBtn, !SingleArenaPrepareWindow.isFriendshipBattle);
        }

        if( null != guildBtn )
        {
            UIMgr.SetActive(guildBtn, SingleArenaPrepareWindow.isFriendshipBattle);
        }
    }
}
