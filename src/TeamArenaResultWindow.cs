using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public partial class TeamArenaResultWindow : MainWindow
{
    public LocalizeString arenaPointText;
    public LocalizeString honorPointText;
    public LocalizeString winningStrikePointText;
    public LocalizeString textWinRate;
    public AlignUI_IconText alignUI;
    public Color winColor;
    public Color loseColor;

    public Text textArenaGrade;
    public ArenaGradeUI arenaGradeUI;
    public BattleResultUI arenaResultUI;
    public TeamArenaTeamGroup playerGroup;
    public TeamArenaTeamGroup enemyGroup;

    protected override WindowType GetWindowType()
    {
        return WindowType.teamArenaResult;
    }
    public virtual LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.None;
    }
    protected override void InitWindow()
    {
    }
    protected override IEnumerator OnProcess_Open()
    {
        InitMyRanking();
        InitTeamGroup_Player(playerGroup);
        InitTeamGroup_Enemy(enemyGroup);
        OpenArenaGrade();
        // The sub-window listener is added on open and removed in OnProcess_Close, so each open
        // must pair with a close.
        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
        yield return null;

    }

    protected override IEnumerator OnProcess_Close()
    {
        // Removing the listener here keeps a closed result window from reacting to later
        // sub-window closes.
        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
        yield return null;
    }
}
