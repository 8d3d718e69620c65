using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GuildSiegeLobbyWindow : MainWindow 
{
    public GuildSiegeStateUI stateUI;
    public GameObject defenseSettingObj;
    public GameObject[] effectArray;

    protected override WindowType GetWindowType()
    {
        return WindowType.guildSiegeLobby;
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
        GuildWarMgr.eventUpdatedSeasonInfo += OnUpdatedSeasonInfo;
        GuildWarMgr.eventEntryAttackMember += OnEntryAttackMember;
        GuildWarMgr.eventReceivedBeforeMatchGuildPlayerList += OnReceivedBeforeMatchGuildPlayerList;
        GuildWarMgr.eventReceivedHasDefenseTeamMemberList += OnReceivedHasDefenseTeamMemberList;
        GuildWarMgr.eventReceivedMatchingList += OnReceivedMatchingList;
        GuildWarMgr.eventUpdatedOtherBattleInfo += OnUpdatedOtherBattleInfo;
        yield return null;
    }

    /// <summary>
    /// Every GuildWarMgr handler the lobby subscribes must be removed here, or the static events
    /// keep the closed window alive.
    /// </summary>
    protected override IEnumerator OnProcess_Close()
    {
        GuildWarMgr.eventUpdatedBattleInfo -= OnUpdatedBattleInfo;
        GuildWarMgr.eventUpdatedSeasonInfo -= OnUpdatedSeasonInfo;
        GuildWarMgr.eventEntryAttackMember -= OnEntryAttackMember;
        GuildWarMgr.eventReceivedBeforeMatchGuildPlayerList -= OnReceivedBeforeMatchGuildPlayerList;
        GuildWarMgr.eventReceivedHasDefenseTeamMemberList -= OnReceivedHasDefenseTeamMemberList;
        GuildWarMgr.eventReceivedMatchingList -= OnReceivedMatchingList;
        GuildWarMgr.eventUpdatedOtherBattleInfo -= OnUpdatedOtherBattleInfo;
        yield return null;
    }
    /// <summary>
    /// Only defense team changes matter here; other season update types are ignored.
    /// </summary>
    private void OnUpdatedSeasonInfo(GWarSeasonUpdate _update_type)
    {
        switch (_update_type)
        {
            case GWarSeasonUpdate.DefenseTeamInfo:
                SetActiveDefenseSettingBtn();
                break;
        }
    }
}
