// Stand-in for the game server's store of the account's goods, social and content state: the
// managers' part of the seed file, and what their requests leave behind (comments, explorations).
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        public List<DefRune> runes { get; set; } = new List<DefRune>();
        public List<DefAccessory> accessories { get; set; } = new List<DefAccessory>();
        public List<DefMail> mails { get; set; } = new List<DefMail>();
        public List<DefFriend> friends { get; set; } = new List<DefFriend>();
        public DefGuild guild { get; set; }
        public List<DefGuildMember> guildMembers { get; set; } = new List<DefGuildMember>();
        public List<DefGRaidGuildRankInfo> guildRaidRanks { get; set; } = new List<DefGRaidGuildRankInfo>();
        /// <summary>The endless tower's top climbers of each difficulty (a GDE_DifficultyType).</summary>
        public Dictionary<int, List<DefEndlessTowerRankInfo>> endlessTowerRanks { get; set; } = new Dictionary<int, List<DefEndlessTowerRankInfo>>();
        /// <summary>The success rate ranking every dungeon answers with: heroes, then teams.</summary>
        public List<DefBattleStatHeroRank> successHeroRanks { get; set; } = new List<DefBattleStatHeroRank>();
        public List<DefBattleStatFormation> successFormations { get; set; } = new List<DefBattleStatFormation>();
        /// <summary>GDE_MapType values of the contents switched off.</summary>
        public List<int> lockMapTypes { get; set; } = new List<int>();
        /// <summary>The saved battle teams, as their saves were answered.</summary>
        public List<S2C_SaveBattleTeam> teams { get; set; } = new List<S2C_SaveBattleTeam>();
        public int lastMapId { get; set; }
        public List<int> clearMapIds { get; set; } = new List<int>();

        public List<DefHeroCommunityComment> comments { get; set; } = new List<DefHeroCommunityComment>();
        /// <summary>Explorations under way, by exploration id.</summary>
        public Dictionary<int, DefExplore> explores { get; set; } = new Dictionary<int, DefExplore>();
    }
}
