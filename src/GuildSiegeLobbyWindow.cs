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

        if (null != stateUI)
        {
            stateUI.Init();
        }
        SetActiveDefenseSettingBtn();
        GuildWarMgr.Instance.TryGWarInfo();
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
    /// My attack match's battle opens the siege window.
    /// </summary>
    private void OnUpdatedBattleInfo(GWarMatchInfo _match_info)
    {
        UIMgr.OpenWindow(WindowType.guildSiege);
    }

    /// <summary>
    /// The attack entered starts the match: its battle is asked for, and opens the siege window.
    /// </summary>
    private void OnEntryAttackMember()
    {
        if (null != stateUI)
        {
            stateUI.Init();
        }
        GuildWarMgr.Instance.TryGWarBattleInfo(GuildWarMgr.Instance.curGWarInfo.matchSerial);
    }

    /// <summary>
    /// The members who may attack arrived: pick the attackers among them.
    /// </summary>
    private void OnReceivedBeforeMatchGuildPlayerList()
    {
        MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
        List<ulong> serials = (null != my_guild) ? new List<ulong>(my_guild.members.Keys) : new List<ulong>();
        GuildSiegeSub_Member.data.SetData(GuildSiegeMemberSettingType.Attack, serials, (null != my_guild) ? my_guild.guildSerial : 0);
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeMember);
    }

    /// <summary>
    /// The members with a defense team arrived: pick the defenders among them.
    /// </summary>
    private void OnReceivedHasDefenseTeamMemberList()
    {
        MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
        GuildSiegeSub_Member.data.SetData(GuildSiegeMemberSettingType.Defence,
            new List<ulong>(GuildWarMgr.Instance.hasDefenseTeamMemberList), (null != my_guild) ? my_guild.guildSerial : 0);
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeMember);
    }

    /// <summary>
    /// Defenders are picked among the members with a defense team.
    /// </summary>
    public void OnClickDefenseSetting()
    {
        GuildWarMgr.Instance.TryGWarHasDefenseTeamMemberList();
    }

    private void OnReceivedMatchingList()
    {
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeAttackList);
    }

    /// <summary>
    /// Another match's battle opens in the other tower window.
    /// </summary>
    private void OnUpdatedOtherBattleInfo(GWarMatchInfo _match_info)
    {
        GuildSiegeSub_OtherTower.data.SetData(_match_info, false);
        UIMgr.OpenSubWindow(SubWindowType.guildSiegeOther);
    }

    /// <summary>
    /// Defenders are set by members who may manage members, while the guild is registered.
    /// </summary>
    private void SetActiveDefenseSettingBtn()
    {
        UIMgr.SetActive(defenseSettingObj,
            Helper_Guild.HasAuthority_AcceptJoin() && GuildWarMgr.Instance.seasonInfo.isRegister);
    }

    /// <summary>
    /// Only the registration and defense team changes matter here; other season update types are ignored.
    /// </summary>
    private void OnUpdatedSeasonInfo(GWarSeasonUpdate _update_type)
    {
        switch (_update_type)
        {
            case GWarSeasonUpdate.Register:
            case GWarSeasonUpdate.DefenseTeamInfo:
                SetActiveDefenseSettingBtn();
                break;
        }
    }
}
