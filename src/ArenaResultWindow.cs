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
            SetActiveButton(arenaHandler.selectedMatchData.matchType);
            UIMgr.eventClosedSubWindow += OnClosedSubWindow;

            // The streak after this match, as the finish reply set it.
            int currentWinningStrike = arenaHandler.winningStreak;    // 연승 수치

            StringBuilder arenaExpStr = new StringBuilder();
            StringBuilder honorExpStr = new StringBuilder();
            StringBuilder winningStrikeStr = new StringBuilder();

            GDS_ClientDefine.GDS_ArenaGrade arenaGrade = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(arenaHandler.curGrade);

            // The point strings start with the score change and the honor reward of the finish
            // reply. On a loss, " -" is then appended after that text.
            arenaExpStr.Append(arenaHandler.curScore - arenaHandler.lastScore);
            honorExpStr.Append(arenaHandler.rewardHonorPoint);

            if (BattleFinishType.Win == arenaHandler.lastBattleFinishType)
            {
                SetResultText("ui_win", winColor);

                // Only a win looks up a streak reward. If the grade table has no entry for this
                // streak, the streak text stays empty.
                GDS_ClientDefine.GDS_ArenaWinningStreak winningStrikeData = FindWinningStreakData(currentWinningStrike);    // 연승 수치에 따른 명예포인트
                if (null != winningStrikeData)
                {
                    winningStrikeStr.Append(LocalizeMgr.GetLocalizeString("ui_money_honor"));
                    winningStrikeStr.Append(" x");
                    winningStrikeStr.Append(winningStrikeData.BonusHonor_Arena);
                }
            }
            else
            {
                arenaExpStr.Append(" -");
                honorExpStr.Append(" -");

                SetResultText("ui_lose", loseColor);

                winningStrikeStr.Append(" -");
            }

            if (null != arenaPointText)     // 아레나 획득 포인트
            {
                arenaPointText.SetCustomText(arenaExpStr.ToString());
            }

            if (null != honorPointText)     // 명예 획득 포인트 
            {
                honorPointText.SetCustomText(honorExpStr.ToString());
            }

            if (null != winningStrikePointText) // 연승 보상 포인트
            {
                winningStrikePointText.SetCustomText(winningStrikeStr.ToString());
            }

            battleResultUI.Init(arenaHandler.lastBattleFinishType);   // 상단 라운드 승패 표시
            // The win rate of the season so far.
            int nextWinRate = (0 < arenaHandler.playCount) ? arenaHandler.winCount * 100 / arenaHandler.playCount : 0;
              
            if (null != textWinRate)    // 승률
            {
                textWinRate.SetCustomText(nextWinRate.ToString() + "%");
            }

            // Rank, score and grade below must wait until the server's finish reply has arrived,
            // otherwise they would show the values from before the match. The loop checks once per
            // frame.
            bool isReceiveReward = BattleFinishType.None == arenaHandler.lastBattleFinishType;
            while (true == isReceiveReward)
            {
                 yield return null;

                if (BattleFinishType.None != arenaHandler.lastBattleFinishType)
                {
                    isReceiveReward = false;
                }
            }

            if (0 < arenaHandler.lastGrade && arenaHandler.lastGrade != arenaHandler.curGrade)
            {
                SubWindow_ArenaGradeUp.isUp = arenaHandler.lastGrade < arenaHandler.curGrade;
                UIMgr.OpenSubWindow(SubWindowType.arenaGradeUp);
            }
            
            if (null != arenaGradeUI)   // 현재 등급 표시
            {
                arenaGradeUI.SetGrade(arenaHandler.curGrade, arenaHandler.curScore);
            }

            if (null != currentLeagueText)  // 현재 등급에 따른 Score 표시
            {
                // The score as it stands after the reply wait above.
                currentLeagueText.text = arenaHandler.curScore.ToString();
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

    /// <summary>
    /// 승/패 글자: alignUI의 글자에 쓰고 색을 입힌 뒤 아이콘과 맞춘다.
    /// </summary>
    private void SetResultText(string _key, Color _color)
    {
        Text text = (null != alignUI && null != alignUI.textRectTransform) ? alignUI.textRectTransform.GetComponent<Text>() : null;
        if (null == text)
            return;

        text.text = LocalizeMgr.GetLocalizeString(_key);
        text.color = _color;
        alignUI.AlignIconText(text.preferredWidth);
    }

    /// <summary>
    /// 연승 수치의 연승 보상 줄. 없으면 null.
    /// </summary>
    private static GDS_ClientDefine.GDS_ArenaWinningStreak FindWinningStreakData(int _winning_streak)
    {
        foreach (GDS_ClientDefine.GDS_ArenaWinningStreak data in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ArenaWinningStreakMgr>().DataList.Values)
        {
            if (data.WinningStreak == _winning_streak)
                return data;
        }
        return null;
    }

    /// <summary>
    /// 계급 변화 창이 닫히면 계급 표시를 다시 한다.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _type)
    {
        BattleHandle_Arena arenaHandler = BattleHandle.GetCurrentBattleHandler<BattleHandle_Arena>();
        if (SubWindowType.arenaGradeUp == _type && null != arenaGradeUI && null != arenaHandler)
            arenaGradeUI.SetGrade(arenaHandler.curGrade, arenaHandler.curScore);
    }
}
