/*
 * Shows the siege map for a match and the end of the war. While the window is open, my battle info
 * and other matches' battle info both redraw the same scroll view. The finish event shows the win
 * mark and opens the final result naming the defending guild. Opening draws my current attack
 * match at once and hides the win mark until the finish event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GuildSiegeWindow : MainWindow 
{
    public GuildSiegeScrollUI guildSiegeUI;
    public GameObject surrenderObj;
    public GameObject winObj;
    #region MainWindow
    protected override WindowType GetWindowType()
    {
        return WindowType.guildSiege;
    }
    protected override void InitWindow()
    {
    }
    /// <summary>
    /// Subscribes what OnProcess_Close removes.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        GuildWarMgr.eventUpdatedBattleInfo += OnUpdatedBattleInfo;
        GuildWarMgr.eventUpdatedOtherBattleInfo += OnUpdatedOtherBattleInfo;
        GuildWarMgr.eventGWarFinish += OnGWarFinish;

        // Draws the attack match GuildWarMgr already holds without waiting for an update event.
        OnUpdatedBattleInfo(GuildWarMgr.Instance.curGWarInfo.attackInfo);
        UIMgr.SetActive(winObj, false);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        GuildWarMgr.eventUpdatedBattleInfo -= OnUpdatedBattleInfo;
        GuildWarMgr.eventUpdatedOtherBattleInfo -= OnUpdatedOtherBattleInfo;
        GuildWarMgr.eventGWarFinish -= OnGWarFinish;
        yield return null;
    }

    private void OnUpdatedBattleInfo(GWarMatchInfo _match_info)
    {
        if (null != guildSiegeUI)
        {
            guildSiegeUI.Init(_match_info, false);
        }
    }
    /// <summary>
    /// Another match's info replaces my match in the same view; nothing records which match is
    /// shown.
    /// </summary>
    private void OnUpdatedOtherBattleInfo(GWarMatchInfo _match_info)
    {
        if (null != guildSiegeUI)
        {
            guildSiegeUI.Init(_match_info, false);
        }
    }

    /// <summary>
    /// The war is over: the win mark follows the attack match and the final result names the
    /// guild it was fought against.
    /// </summary>
    private void OnGWarFinish()
    {
        GWarMatchInfo attack_info = GuildWarMgr.Instance.curGWarInfo.attackInfo;
        // My attack match's isWinning decides the win mark, and the surrender button is hidden
        // once the war is over.
        UIMgr.SetActive(winObj, attack_info.isWinning);
        UIMgr.SetActive(surrenderObj, false);

        // The static name is set before the sub window opens, so it is in place when the window
        // reads it.
        GuildSiegeSub_FinalResult.guildName = attack_info.defenseGuildInfo.guildName;
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeFinalResult);
    }
    #endregion
}
