using System.Linq;
using UnityEngine;
using Xunit;
using ProtoDefine.GameProtocol;

namespace Game.Tests
{
    /// <summary>
    /// Who is in my guild, changed from the guild window's buttons: the master's place handed over,
    /// a member banished, leaving, disbanding.
    /// </summary>
    public class GuildMemberTests : ManagerFixture
    {
        /// <summary>
        /// Members are seeded before the window opens so that the guild load carries them. Their
        /// account uids count up from 20001 in the order given, all at level 9 and of Member grade.
        /// </summary>
        GuildWindow OpenMyGuildWindow(params string[] _other_members)
        {
            for (int i = 0; i < _other_members.Length; i++)
                server.seed.guildMembers.Add(new DefGuildMember { accountUid = 20001 + (ulong)i, nickname = _other_members[i], level = 9, guildGrade = (int)GDE_GuildMemberType.Member });
            GuildWindow window = GuildTests.OpenGuild();
            GuildTests.LoadMyGuild();
            return window;
        }

        // the member editor opened from the member's row of the info panel's member list
        GuildSub_EditGuildMember EditMember(GuildWindow _window, ulong _account_uid)
        {
            Touch(_window, "After/Info/MemberList");
            ScrollContent_GuildMemberListItem rows = _window.subGuildMember.scrollContent;
            // First throws when no row carries the uid, so the test fails here.
            Touch(Enumerable.Range(0, rows.itemCount).Select(rows.GetInstance).First(row => row.serialID == _account_uid), "Edit");
            Assert.True(_window.subEditGuildMember.gameObject.activeSelf);
            return _window.subEditGuildMember;
        }

        [Fact]
        public void Master_HandsTheGuildOverAndThenLeavesIt()
        {
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GuildWindow window = OpenMyGuildWindow("Heir");
            After_GuildInfo info = window.guildJoinAfter.guildInfo;
            // The master has no Leave button while holding the place.
            Assert.False(info.LeaveBtn.activeSelf);

            Touch(EditMember(window, 20001), "Master");
            RunUntil(() => !window.subEditGuildMember.gameObject.activeSelf);

            // a notice tells of the new master; the guild's history holds it
            Assert.Equal("Heir is now the guild master.", MessageBox.Instance.messageDefault.descText.text);
            Touch(MessageBox.Instance, "Default/TypeOk/Ok");
            Touch(window, "After/Tabs/History");
            // The new history entry is listed first.
            RunUntil(() => 2 == window.guildJoinAfter.guildHistory.scrollContent.itemCount);
            Assert.Equal("Heir is now the guild master", window.guildJoinAfter.guildHistory.scrollContent.GetInstance(0).historyText.text);
            Touch(window, "After/Tabs/Info");
            Assert.Equal(GDE_GuildMemberType.Member, Helper_Guild.GetMyGrade());
            Assert.Equal(GDE_GuildMemberType.GuildMaster, GuildMgr.Instance.myGuildInfo.members[20001].memberGrade);
            Assert.Equal("Lv.9 Heir", info.guildInfoUI.guildMaster.text);
            // Once a Member, the former master may leave.
            Assert.True(info.LeaveBtn.activeSelf);

            Touch(window, "After/Info/Leave");
            // Leaving clears myGuildInfo and the account's guild uid on the server, and the window
            // goes back to its not-joined page.
            RunUntil(() => null == GuildMgr.Instance.myGuildInfo);

            Assert.True(window.guildJoinBefore.gameObject.activeSelf);
            Assert.False(window.guildJoinAfter.gameObject.activeSelf);
            Assert.Equal(0ul, server.seed.account.guildUid);
        }

        [Fact]
        public void Master_BanishesAMemberAndDisbandsTheGuildUntilCancelled()
        {
            LocalizeMgr.ChangeLanguage(LanguageType.English, false);
            GuildWindow window = OpenMyGuildWindow("Stays", "Goes");
            After_GuildInfo info = window.guildJoinAfter.guildInfo;

            Touch(EditMember(window, 20002), "Deport");
            RunUntil(() => !window.subEditGuildMember.gameObject.activeSelf);

            Assert.False(GuildMgr.Instance.myGuildInfo.members.ContainsKey(20002));
            // Of the three members, Tester and Stays are left.
            Assert.Equal("2/30", info.guildInfoUI.guildMemberCount.text);
            Assert.Equal(new[] { "Tester", "Stays" }, server.seed.guildMembers.ConvertAll(m => m.nickname));
            // the guild's history holds the deport
            Touch(window, "After/Tabs/History");
            RunUntil(() => 2 == window.guildJoinAfter.guildHistory.scrollContent.itemCount);
            Assert.Equal("Goes was deported from the guild", window.guildJoinAfter.guildHistory.scrollContent.GetInstance(0).historyText.text);
            Touch(window, "After/Tabs/Info");

            Touch(window, "After/Info/Destroy");
            GuildSub_DestroyGuild destroy = window.subDestroyGuild;
            Assert.True(destroy.gameObject.activeSelf);
            // Accept stays off until the confirmation text has been entered.
            Assert.False(destroy.acceptDestroyButton.interactable);
            destroy.inputField.onEndEdit.Invoke("Testers");
            Assert.True(destroy.acceptDestroyButton.interactable);
            Touch(window, "Subs/Destroy/Accept");
            // Disbanding is only scheduled: the guild stays, its state turns non-zero, and the
            // buttons swap to Cancel.
            RunUntil(() => 0 != GuildMgr.Instance.myGuildInfo.guildState);

            Assert.False(destroy.gameObject.activeSelf);
            Assert.False(info.destoryBtn.activeSelf);
            Assert.True(info.cancleDestoryBtn.activeSelf);
            // The expiry is taken from the guild's updateDate as the server sends it.
            Assert.Equal(server.seed.guild.updateDate, GuildMgr.Instance.myGuildInfo.destroyExpireTime);

            Touch(window, "After/Info/CancelDestroy");
            RunUntil(() => 0 == GuildMgr.Instance.myGuildInfo.guildState);

            Assert.True(info.destoryBtn.activeSelf);
            Assert.False(info.cancleDestoryBtn.activeSelf);
            // the member list the editor hid left no Back behind: one Back closes the guild window
            GameMgr.OnEscapeFunc();
            Assert.False(window.isVisible);
        }
    }
}
