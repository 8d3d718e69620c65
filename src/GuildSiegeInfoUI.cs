using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeInfoUI : MonoBehaviour 
{
    public UIAssetIcon actorIcon;
    public Text actorLevel;
    public Text actorName;
    public Text killCountText;
    public GameObject winObj;
    public GameObject loseObj;

    /// <summary>
    /// The win and lose markers are always exclusive; exactly one is shown.
    /// </summary>
    private void SetWinAndLose(bool _isWin)
    {
        UIMgr.SetActive(winObj, _isWin);
        UIMgr.SetActive(loseObj, !_isWin);
    }
}
