// Stand-in for the game server's handling of hero growth (feeding, promotion, transcendence, awake
// skills), the profile hero and hero slots, answered from the one account of the seed. No game rules:
// the exp gained, the next grade, the skills, the prices and the slots added are what the client sends;
// the stand-in keeps them and uses up the heroes named.
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class HeroAnswers
    {
        [Answer(Protocol.HERO_GROWUP_ACK)]
        static S2C_HeroGrowup HeroGrowup(Seed seed, C2S_HeroGrowup req)
        {
            S2C_HeroGrowup res = new S2C_HeroGrowup();
            res.hero = seed.heroes.Find(h => h.heroUid == req.heroUid);
            if (res.hero != null)
            {
                res.hero.exp += req.addExp;
                // the client's awake bar: 100 points a level
                res.hero.awakePoint += req.addAwakePoint;
                res.hero.awakeLevel += res.hero.awakePoint / 100;
                res.hero.awakePoint %= 100;
                res.ingredientUids.AddRange(UseUpHeroes(seed, req.ingredientUids));
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, -req.gold);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.HERO_PROMOTE_ACK)]
        static S2C_HeroPromote HeroPromote(Seed seed, C2S_HeroPromote req)
        {
            S2C_HeroPromote res = new S2C_HeroPromote();
            res.hero = seed.heroes.Find(h => h.heroUid == req.heroUid);
            if (res.hero != null)
            {
                res.hero.heroId = req.nextHeroId;
                res.hero.exp = 0;
                res.ingredientUids.AddRange(UseUpHeroes(seed, req.ingredientUids));
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, -req.gold);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.HERO_TRANSCEND_ACK)]
        static S2C_HeroTranscend HeroTranscend(Seed seed, C2S_HeroTranscend req)
        {
            S2C_HeroTranscend res = new S2C_HeroTranscend();
            res.hero = seed.heroes.Find(h => h.heroUid == req.heroUid);
            if (res.hero != null && UseUpHeroes(seed, new List<ulong> { req.ingredientUid }).Count == 1)
            {
                res.hero.transCount += 1;
                res.ingredientUid = req.ingredientUid;
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, -req.gold);

                DefItem item = seed.items.Find(i => i.itemId == req.itemId);
                if (item != null)
                {
                    item.count -= 1;
                    res.items.Add(item);
                }
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.CHANGE_PROFILE_HERO_ACK)]
        static S2C_ChangeProfileHero ChangeProfileHero(Seed seed, C2S_ChangeProfileHero req)
        {
            S2C_ChangeProfileHero res = new S2C_ChangeProfileHero();
            if (seed.heroes.Exists(h => h.heroUid == req.heroUid))
                res.heroUid = req.heroUid;
            return res;
        }

        [Answer(Protocol.EXPAND_HERO_SLOT_ACK)]
        static S2C_ExpandHeroSlot ExpandHeroSlot(Seed seed, C2S_ExpandHeroSlot req)
        {
            if (0 < req.addCount)
            {
                seed.account.maxHeroSlot += req.addCount;
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gem, -req.gem);
            }

            S2C_ExpandHeroSlot res = new S2C_ExpandHeroSlot();
            res.maxHeroSlot = seed.account.maxHeroSlot;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.SET_AWAKE_SKILL_ACK)]
        static S2C_SetAwakeSkill SetAwakeSkill(Seed seed, C2S_SetAwakeSkill req)
        {
            S2C_SetAwakeSkill res = new S2C_SetAwakeSkill();
            DefHero hero = seed.heroes.Find(h => h.heroUid == req.heroUid);
            if (hero != null)
            {
                // the hero keeps the slot's skill and grade
                while (hero.awakeIds.Count <= req.slotIndex)
                    hero.awakeIds.Add(0);
                while (hero.awakeGrades.Count <= req.slotIndex)
                    hero.awakeGrades.Add(0);
                hero.awakeIds[req.slotIndex] = req.skillId;
                hero.awakeGrades[req.slotIndex] = req.grade;

                res.heroUid = req.heroUid;
                res.slotIndex = req.slotIndex;
                res.skillId = req.skillId;
                res.grade = req.grade;
                EconomyAnswers.AddCurrency(seed, (int)GDE_PriceType.Gold, -req.gold);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// Only heroes the account holds and has not locked are used up.
        /// </summary>
        internal static List<ulong> UseUpHeroes(Seed seed, List<ulong> uids)
        {
            List<ulong> used = new List<ulong>();
            foreach (ulong uid in uids)
            {
                if (seed.heroes.RemoveAll(h => h.heroUid == uid && !h.isLock) > 0)
                    used.Add(uid);
            }
            return used;
        }
    }
}
