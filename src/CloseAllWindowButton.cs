using UnityEngine;
using UnityEngine.UI;

public class CloseAllWindowButton : MonoBehaviour {
  /// <summary>
  /// This field is not used in the class as shown.
  /// </summary>
  private Button   _lobbyBtn;

  /// <summary>
  /// Home: every open window closes, back to the lobby.
  /// </summary>
  public void CloseAllWindow()
  {
    UIMgr.CloseAllWindow();
  }
}
