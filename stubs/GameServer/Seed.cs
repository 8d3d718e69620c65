// Stand-in for the game server's account store: the one account, read from a seed file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    /// <summary>
    /// The one account the stand-in keeps, in memory. An empty nickname makes a login a new
    /// account that must register first.
    /// </summary>
    public partial class Seed
    {
        public DefAccount account { get; set; }
        public List<DefHero> heroes { get; set; }
        public List<DefCurrency> currencies { get; set; }
        public List<DefItem> items { get; set; }
        public List<int> loginTypes { get; set; }
        /// <summary>The three lines of GET /versioninfo.</summary>
        public List<string> versionInfo { get; set; }

        public static Seed Load(string path)
        {
            var options = new JsonSerializerOptions { IncludeFields = true };
            return JsonSerializer.Deserialize<Seed>(File.ReadAllText(path), options);
        }
    }
}
