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

    protected override IEnumerator OnProcess_Close()
    {
		// event unregist
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;

        yield return null;
    }
    
    private void SetActiveButton(PVPMatchType _match_type)
    {
       // 리벤지에서는 버튼을 비활성화
        if (null != replayBtn)
        {
            // Replay is hidden for revenge matches.
            bool is_active = PVPMatchType.Revenge != _match_type;
            UIMgr.SetActive(replayBtn, is_active);
        }

        // Arena and guild buttons are opposites: a friendly battle shows only the guild button.
        // The flag read is SingleArenaPrepareWindow's, not the minor window's.
        if (null != arenaBtn)
            UIMgr.SetActive(arenaBtn, !SingleArenaPrepareWindow.isFriendshipBattle);

        if (null != guildBtn)
            UIMgr.SetActive(guildBtn, SingleArenaPrepareWindow.isFriendshipBattle);
    }
}
