using UnityEngine;

public class BattleGotoLobbyButton : MonoBehaviour
{
    /// <summary>
    /// Window to open after returning to the lobby; none means no reservation.
    /// </summary>
    public WindowType reserveWindow = WindowType.none;

    /// <summary>
    /// Leaves the battle for the lobby, which then opens the reserved window.
    /// </summary>
    public void OnClick()
    {
        WindowType window = reserveWindow;
        BattleMgr.instance.GotoLobby(() => { if (WindowType.none != window) UIMgr.OpenWindow(window); });
    }
}
