// Stand-in for the game server's store of the account's equipment and economy state: the shop's
// goods and purchases, the random shop, missions, attendance and summon mileage of the seed file.
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    /// <summary>
    /// One goods of the shop as the server sells it: its price and what it gives (a reward type of
    /// GDE_RewardType, its value and count).
    /// </summary>
    public class SeedGoods
    {
        public int shopId { get; set; }
        public int priceType { get; set; }
        public int price { get; set; }
        public int rewardType { get; set; }
        public int rewardValue { get; set; }
        public int rewardCount { get; set; }
    }

    public partial class Seed
    {
        public List<SeedGoods> shopGoods { get; set; } = new List<SeedGoods>();
        /// <summary>Purchases by shop id.</summary>
        public Dictionary<int, int> shopBuyCounts { get; set; } = new Dictionary<int, int>();
        public List<DefItemDuration> durations { get; set; } = new List<DefItemDuration>();
        public List<int> levelupRewardLevels { get; set; } = new List<int>();
        public List<DefRandomShopItem> randomShop { get; set; } = new List<DefRandomShopItem>();
        public List<DefMission> missions { get; set; } = new List<DefMission>();
        public List<DefAchieve> achieves { get; set; } = new List<DefAchieve>();
        public int attendanceCount { get; set; }
        public int beginnerAttendanceCount { get; set; }
        public bool isNewAttendance { get; set; }
        /// <summary>Summon mileage by eMileageType.</summary>
        public List<int> mileages { get; set; } = new List<int>();
    }
}
