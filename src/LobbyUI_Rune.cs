using UnityEngine;

public partial class LobbyUI_Rune : MonoBehaviour
{
    public UnityEngine.UI.Text txtHasRuneCount;

    void OnDisable()
    {
        // The rune count handler is removed while the widget is hidden.
        RuneDataMgr.eventChangeRune -= OnChangeRuneCount;
    }
}
