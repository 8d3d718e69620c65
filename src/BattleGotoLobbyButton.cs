using UnityEngine;

public class BattleGotoLobbyButton : MonoBehaviour
{
    /// <summary>
    /// Window to open after returning to the lobby; none means no reservation.
    /// </summary>
    public WindowType reserveWindow = WindowType.none;
}
