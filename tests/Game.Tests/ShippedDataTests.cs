using System;
using System.IO;
using System.Linq;
using GDS_ClientDefine;
using GDS_ClientReader;
using UnityEngine;
using Xunit;

// The shipped sheets and the server seed hold together: every id a job joins on names a row that is there.
public class ShippedDataTests
{
    static T Row<T>(int _id) where T : class { return GameDataSheetManager.GetData<T>(_id); }

    static System.Collections.Generic.IEnumerable<TRow> Rows<TMgr, TRow>(Func<TMgr, System.Collections.Generic.Dictionary<int, TRow>> _list) where TMgr : GDS_ManagerReader
    {
        return _list(GameDataSheetManager.GetReader<TMgr>()).Values;
    }

    static void AssertRows<T>(params int[] _ids) where T : class
    {
        foreach (int id in _ids.Where(id => 0 != id))
            Assert.True(null != Row<T>(id), typeof(T).Name + " " + id);
    }

    [Fact]
    public void ShippedSheetsAndSeedJoinOnIdsThatExist()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "data", "GameBinData"))) dir = Path.GetDirectoryName(dir);
        EngineLoop.DataPath = Path.Combine(dir, "data");
        GameDataSheetManager.LoadAll();

        // every map but an arena's (it fights the matched player's team) places its monsters; heroes and monsters have their skills, an animated one its animation
        GDE_MapType[] arenas = { GDE_MapType.Arena, GDE_MapType.ArenaMinor, GDE_MapType.TeamArena, GDE_MapType.ArenaWorld };
        foreach (GDS_Map map in Rows<GDS_MapMgr, GDS_Map>(m => m.DataList).Where(m => !arenas.Contains(m.MapType)))
        {
            GDS_MapMobInfo mob = Row<GDS_MapMobInfo>(map.ID);
            Assert.True(null != mob, "MapMobInfo " + map.ID);
            AssertRows<GDS_Actor>(typeof(GDS_MapMobInfo).GetFields().Where(f => f.Name == "BossActor" || (f.Name.Length == 8 && f.Name.Contains("Actor")))
                .Select(f => (int)f.GetValue(mob)).ToArray());
        }
        foreach (GDS_Actor actor in Rows<GDS_ActorMgr, GDS_Actor>(m => m.DataList))
        {
            AssertRows<GDS_Skill>(actor.Skill1, actor.Skill2, actor.Skill3, actor.LeaderSkill, Helper_Actor.FindTransSkillID(actor.TransSkill, 1));
            foreach (GDS_Skill skill in new[] { actor.Skill1, actor.Skill2, actor.Skill3 }.Select(Row<GDS_Skill>).Where(s => null != s && Helper_Skill.IsNeedAnimation(s)))
                Assert.InRange(skill.SkillAniID, 1, 3);
            GDS_Actor next = Row<GDS_Actor>(actor.NextGradeActor);
            Assert.True(0 == actor.NextGradeActor || (null != next && next.Grade == actor.Grade + 1 && next.ID / 10 == actor.ID / 10), "next grade of " + actor.ID);
        }

        // the maps the modes select
        AssertRows<GDS_Map>(Rows<GDS_EndlessTowerMgr, GDS_EndlessTower>(m => m.DataList).SelectMany(t => new[] { t.NormalMapID, t.HardMapID, t.HellMapID })
            .Concat(Rows<GDS_DailyDungeonMgr, GDS_DailyDungeon>(m => m.DataList).SelectMany(d => new[] { d.Difficulty1Map, d.Difficulty2Map, d.Difficulty3Map }))
            .Concat(Rows<GDS_SpecialDungeonMgr, GDS_SpecialDungeon>(m => m.DataList).Select(d => d.Map1))
            .Concat(Rows<GDS_HeroDungeonMgr, GDS_HeroDungeon>(m => m.DataList).Select(d => d.Map1))
            .Concat(Rows<GDS_AncientGodRaidMgr, GDS_AncientGodRaid>(m => m.DataList).Select(d => d.MapID))
            .Concat(Rows<GDS_GuildRaidBossMgr, GDS_GuildRaidBoss>(m => m.DataList).SelectMany(b => new[] { b.MapID1, b.MapID2, b.MapID3 }))
            .Concat(Rows<GDS_ExpeditionStageMgr, GDS_ExpeditionStage>(m => m.DataList).Select(s => s.MapID))
            .Concat(Rows<GDS_ExploreMgr, GDS_Explore>(m => m.DataList).Select(e => e.ReqMap)).ToArray());

        // runes and accessories: their sets, abilities and the first enchant step
        foreach (GDS_Rune rune in Rows<GDS_RuneMgr, GDS_Rune>(m => m.DataList))
        {
            AssertRows<GDS_RuneSet>(rune.RuneSet);
            Assert.Contains(Rows<GDS_RuneEnchantMgr, GDS_RuneEnchant>(m => m.DataList), e => e.GroupID == rune.RuneEnchant && 1 == e.EnchantLevel);
            Assert.Contains(Rows<GDS_AbilityGroupMgr, GDS_AbilityGroup>(m => m.DataList), a => a.Group == rune.MainAbilityGroup);
        }
        foreach (GDS_Accessory accessory in Rows<GDS_AccessoryMgr, GDS_Accessory>(m => m.DataList))
            AssertRows<GDS_AccessorySet>(accessory.AccSet);
        AssertRows<GDS_Accessory>(Rows<GDS_AccessoryMgr, GDS_Accessory>(m => m.DataList).Select(a => a.NextGradeAcc).ToArray());

        // the server seed's account: what it owns and what its goods and slots name
        GameServerStandIn.Seed seed = GameServerStandIn.Seed.Load(Path.Combine(dir, "data", "server", "seed.json"));
        AssertRows<GDS_Actor>(seed.heroes.Select(h => h.heroId).ToArray());
        AssertRows<GDS_Rune>(seed.runes.Select(r => r.runeId).Concat(seed.randomShop.Select(r => r.runeId)).ToArray());
        AssertRows<GDS_Accessory>(seed.accessories.Select(a => a.accessoryId).ToArray());
        AssertRows<GDS_AbilityGroup>(seed.runes.SelectMany(r => r.abilitys).Concat(seed.accessories.SelectMany(a => a.abilitys)).Select(a => a.abilityId).ToArray());
        AssertRows<GDS_Item>(seed.items.Select(i => i.itemId).ToArray());
        AssertRows<GDS_Shop>(seed.shopGoods.Select(g => g.shopId).ToArray());
        AssertRows<GDS_RandomShop>(seed.randomShop.Select(r => r.scriptId).ToArray());
        AssertRows<GDS_Map>(seed.clearMapIds.Append(seed.lastMapId).Append(seed.expedition.mapId).ToArray());
    }
}
