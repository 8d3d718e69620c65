/*
 * Shows one side of a battle detail row: the player's hero icon, level and name, a kill count and
 * a win or lose marker. A null player leaves the row as it was, and each widget that is not
 * assigned is skipped.
 */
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
    /// One side of a battle: the player, the heroes it killed and whether it won.
    /// </summary>
    public void Init(GWarPlayerInfo _player, int _kill_count, bool _is_win)
    {
        if (null == _player)
        {
            return;
        }

        if (null != actorIcon)
        {
            actorIcon.LoadActorIcon(_player.heroID, false);
        }
        if (null != actorLevel)
        {
            actorLevel.text = _player.accountLevel.ToString();
        }
        if (null != actorName)
        {
            actorName.text = _player.nickName;
        }
        if (null != killCountText)
        {
            killCountText.text = _kill_count.ToString();
        }
        SetWinAndLose(_is_win);
    }

    /// <summary>
    /// Exactly one of the two markers shows, so the losing side gets loseObj.
    /// </summary>
    private void SetWinAndLose(bool _isWin)
    {
        UIMgr.SetActive(winObj, _isWin);
        UIMgr.SetActive(loseObj, !_isWin);
    }
}
