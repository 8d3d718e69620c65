// Stand-in for the game server's dungeons: the friends' hero dungeons, the special dungeons'
// rotation with their end times and the ancient god raid's open group, answered from the seed. No game rules.
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    public partial class Seed
    {
        public List<DefHeroDungeon> heroDungeons { get; set; } = new List<DefHeroDungeon>();
        public int specialDungeonRotation { get; set; }
        public List<DefSpecialDungeonExpire> specialDungeonExpires { get; set; } = new List<DefSpecialDungeonExpire>();
        public DefAncientGodRaidActiveInfo ancientGodRaid { get; set; }
    }

    static class DungeonAnswers
    {
        [Answer(Protocol.HERO_DUNGEON_LIST_ACK)]
        static S2C_HeroDungeonList HeroDungeonList(Seed seed, C2S_HeroDungeonList req)
        {
            S2C_HeroDungeonList res = new S2C_HeroDungeonList();
            res.dungeons.AddRange(seed.heroDungeons);
            return res;
        }
    }
}
