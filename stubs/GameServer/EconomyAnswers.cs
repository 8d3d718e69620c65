// Stand-in for the game server's handling of equipment and economy requests: shop, random shop,
// mail, missions, attendance, summons and the account's runes and accessories, answered from the
// seed. Prices and rewards are those the seed's goods, mails, the request and the sheet rows it
// names (transmute, rune craft, enchant and option change, random shop, special dungeon shop, combine, rune,
// attendance) give; no other game rules.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    using ProtoDefine.GameProtocol;

    static class EconomyAnswers
    {
        /// <summary>
        /// Adds a reward to the account: a currency of the same name as the reward type, stamina, an item,
        /// runes or a hero under a new uid.
        /// </summary>
        internal static void GiveReward(Seed seed, int rewardType, int rewardValue, int rewardCount)
        {
            string name = ((GDE_RewardType)rewardType).ToString();
            GDE_PriceType priceType;
            if (Enum.TryParse(name, out priceType) && Enum.IsDefined(typeof(GDE_PriceType), priceType))
            {
                AddCurrency(seed, (int)priceType, rewardCount);
            }
            else if (GDE_RewardType.Stamina == (GDE_RewardType)rewardType)
            {
                seed.account.stamina += rewardCount;
            }
            else if (GDE_RewardType.Item == (GDE_RewardType)rewardType)
            {
                AddItem(seed, rewardValue, Math.Max(1, rewardCount));
            }
            else if (GDE_RewardType.Rune == (GDE_RewardType)rewardType)
            {
                for (int i = 0; i < Math.Max(1, rewardCount); ++i)
                    NewRune(seed, rewardValue);
            }
            else if (GDE_RewardType.Actor == (GDE_RewardType)rewardType)
            {
                DefHero hero = new DefHero();
                hero.heroUid = NextHeroUid(seed);
                hero.heroId = rewardValue;
                seed.heroes.Add(hero);
            }
        }

        internal static void AddCurrency(Seed seed, int type, int value)
        {
            DefCurrency currency = seed.currencies.Find(c => c.type == type);
            if (currency == null)
            {
                currency = new DefCurrency();
                currency.type = type;
                seed.currencies.Add(currency);
            }
            currency.value += value;
        }

        internal static void AddItem(Seed seed, int itemId, int count)
        {
            DefItem item = seed.items.Find(i => i.itemId == itemId);
            if (item == null)
            {
                item = new DefItem();
                item.itemId = itemId;
                seed.items.Add(item);
            }
            item.count += count;
        }

        /// <summary>
        /// The row of the given id in the client's sheets, or null (also while they are not loaded).
        /// </summary>
        internal static T FindRow<T>(int id) where T : class
        {
            return GameDataSheetManager.isLoaded ? GameDataSheetManager.GetData<T>(id) : null;
        }

        /// <summary>
        /// The enchant row of the rune's next level: the rune row's enchant group at that level.
        /// </summary>
        static GDS_ClientDefine.GDS_RuneEnchant FindEnchant(DefRune rune)
        {
            GDS_ClientDefine.GDS_Rune script = FindRow<GDS_ClientDefine.GDS_Rune>(rune.runeId);
            if (script == null)
                return null;
            foreach (GDS_ClientDefine.GDS_RuneEnchant row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneEnchantMgr>().DataList.Values)
            {
                if (row.GroupID == script.RuneEnchant && row.EnchantLevel == rune.level + 1)
                    return row;
            }
            return null;
        }

        /// <summary>
        /// A new rune of the id joins the account under a new uid: its main ability (slot 0) a row of the
        /// rune row's main ability group, then one sub ability a row of its sub ability group.
        /// </summary>
        static DefRune NewRune(Seed seed, int runeId)
        {
            DefRune rune = new DefRune { runeUid = NextEquipUid(seed), runeId = runeId };
            GDS_ClientDefine.GDS_Rune script = FindRow<GDS_ClientDefine.GDS_Rune>(runeId);
            foreach (int group in (script != null) ? new[] { script.MainAbilityGroup, script.SubAbilityGroup } : new int[0])
            {
                DefAbility ability = NewAbility(group);
                if (ability != null)
                    rune.abilitys.Add(ability);
            }
            seed.runes.Add(rune);
            return rune;
        }

        /// <summary>
        /// A row of the ability group at its base value (the client reads values times ten), or null.
        /// </summary>
        static DefAbility NewAbility(int group)
        {
            List<GDS_ClientDefine.GDS_AbilityGroup> rows = new List<GDS_ClientDefine.GDS_AbilityGroup>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AbilityGroupMgr>().DataList.Values);
            rows.RemoveAll(row => row.Group != group);
            if (rows.Count == 0)
                return null;
            GDS_ClientDefine.GDS_AbilityGroup pick = rows[Random.Shared.Next(rows.Count)];
            return new DefAbility { abilityId = pick.ID, value = (int)Math.Round(pick.BaseAbility * 10) };
        }

        internal static ulong NextHeroUid(Seed seed)
        {
            ulong uid = 1;
            foreach (DefHero held in seed.heroes)
                uid = Math.Max(uid, held.heroUid + 1);
            return uid;
        }

        static ulong NextEquipUid(Seed seed)
        {
            ulong uid = 1;
            foreach (DefRune held in seed.runes)
                uid = Math.Max(uid, held.runeUid + 1);
            foreach (DefAccessory held in seed.accessories)
                uid = Math.Max(uid, held.accessoryUid + 1);
            return uid;
        }

        /// <summary>
        /// The special dungeon shop row of the id as goods: its price and its goods (a reward type
        /// of the same name), or null.
        /// </summary>
        static SeedGoods SpecialDungeonGoods(int shopId)
        {
            GDS_ClientDefine.GDS_ShopSpecialDungeon row = FindRow<GDS_ClientDefine.GDS_ShopSpecialDungeon>(shopId);
            GDE_RewardType rewardType;
            if (row == null || !Enum.TryParse(row.GoodsType.ToString(), out rewardType))
                return null;
            return new SeedGoods { shopId = shopId, priceType = (int)row.PriceType, price = row.Price, rewardType = (int)rewardType, rewardValue = row.GoodsID, rewardCount = row.Count };
        }

        /// <summary>
        /// Goods the seed sells, or else the special dungeon shop sheet, are paid with their price
        /// and give their reward; goods neither knows leave the account as it is.
        /// </summary>
        [Answer(Protocol.SHOP_BUY_ACK)]
        static S2C_ShopBuy ShopBuy(Seed seed, C2S_ShopBuy req)
        {
            SeedGoods goods = seed.shopGoods.Find(g => g.shopId == req.shopId) ?? SpecialDungeonGoods(req.shopId);
            int count = Math.Max(1, req.count);
            int heroCount = seed.heroes.Count, runeCount = seed.runes.Count;
            if (goods != null)
            {
                AddCurrency(seed, goods.priceType, -goods.price * count);
                for (int i = 0; i < count; ++i)
                    GiveReward(seed, goods.rewardType, goods.rewardValue, goods.rewardCount);

                int bought;
                seed.shopBuyCounts.TryGetValue(req.shopId, out bought);
                seed.shopBuyCounts[req.shopId] = bought + count;
            }

            S2C_ShopBuy res = new S2C_ShopBuy();
            res.shopId = req.shopId;
            seed.shopBuyCounts.TryGetValue(req.shopId, out res.buyCount);
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.durations.AddRange(seed.durations);
            res.account = seed.account;
            AddedGoods(seed, heroCount, runeCount, res.heroes, res.runes);
            return res;
        }

        [Answer(Protocol.SHOP_LIMIT_LIST_ACK)]
        static S2C_ShopLimitList ShopLimitList(Seed seed, C2S_ShopLimitList req)
        {
            S2C_ShopLimitList res = new S2C_ShopLimitList();
            foreach (KeyValuePair<int, int> pair in seed.shopBuyCounts)
            {
                DefShopLimit limit = new DefShopLimit();
                limit.shopId = pair.Key;
                limit.count = pair.Value;
                res.limits.Add(limit);
            }
            res.durations.AddRange(seed.durations);
            res.levelupRewardLevels.AddRange(seed.levelupRewardLevels);
            return res;
        }

        /// <summary>
        /// The slots on sale, until the stand-in's next midnight (UTC).
        /// </summary>
        [Answer(Protocol.RANDOM_SHOP_LIST_ACK)]
        static S2C_RandomShopList RandomShopList(Seed seed, C2S_RandomShopList req)
        {
            S2C_RandomShopList res = new S2C_RandomShopList();
            res.items.AddRange(seed.randomShop);
            res.resetTime = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 + 1) * 86400;
            return res;
        }

        /// <summary>
        /// A slot on sale is paid with its random shop row's price and gives the row's goods (an
        /// item, the slot's rune or a hero).
        /// </summary>
        [Answer(Protocol.RANDOM_SHOP_BUY_ACK)]
        static S2C_RandomShopBuy RandomShopBuy(Seed seed, C2S_RandomShopBuy req)
        {
            DefRandomShopItem item = seed.randomShop.Find(i => i.seqId == req.seqId && !i.isBuy && !i.isLock);
            GDS_ClientDefine.GDS_RandomShop row = (item != null) ? FindRow<GDS_ClientDefine.GDS_RandomShop>(item.scriptId) : null;
            int heroCount = seed.heroes.Count, runeCount = seed.runes.Count;
            if (row == null)
                item = null;
            if (item != null)
            {
                item.isBuy = true;
                AddCurrency(seed, (int)row.PriceType, -row.Price);
                if (GDE_ShopGoodsType.Item == row.GoodsType)
                    AddItem(seed, row.GoodsID, Math.Max(1, row.Count));
                else if (GDE_ShopGoodsType.Rune == row.GoodsType)
                    seed.runes.Add(new DefRune { runeUid = NextEquipUid(seed), runeId = item.runeId, abilitys = item.abilitys });
                else if (GDE_ShopGoodsType.Actor == row.GoodsType)
                    GiveReward(seed, (int)GDE_RewardType.Actor, row.GoodsID, 1);
            }

            S2C_RandomShopBuy res = new S2C_RandomShopBuy();
            res.seqId = item != null ? req.seqId : 0;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            AddedGoods(seed, heroCount, runeCount, res.heroes, res.runes);
            return res;
        }

        /// <summary>
        /// The heroes and runes the account got since it held the given counts.
        /// </summary>
        static void AddedGoods(Seed seed, int heroCount, int runeCount, List<DefHero> heroes, List<DefRune> runes)
        {
            heroes.AddRange(seed.heroes.GetRange(heroCount, seed.heroes.Count - heroCount));
            runes.AddRange(seed.runes.GetRange(runeCount, seed.runes.Count - runeCount));
        }

        /// <summary>
        /// Each mail of the account gives its reward and leaves the box.
        /// </summary>
        [Answer(Protocol.MAIL_RECEIVE_ACK)]
        static S2C_MailReceive MailReceive(Seed seed, C2S_MailReceive req)
        {
            S2C_MailReceive res = new S2C_MailReceive();
            int heroCount = seed.heroes.Count;
            foreach (ulong uid in req.mailUids)
            {
                DefMail mail = seed.mails.Find(m => m.mailUid == uid);
                if (mail == null)
                    continue;

                GiveReward(seed, mail.rewardType, mail.rewardValue, mail.rewardCount);
                seed.mails.Remove(mail);
                res.mailUids.Add(uid);
            }
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.heroes.AddRange(seed.heroes.GetRange(heroCount, seed.heroes.Count - heroCount));
            return res;
        }

        [Answer(Protocol.MISSION_LIST_ACK)]
        static S2C_MissionList MissionList(Seed seed, C2S_MissionList req)
        {
            S2C_MissionList res = new S2C_MissionList();
            res.missions.AddRange(seed.missions);
            res.achieves.AddRange(seed.achieves);
            return res;
        }

        /// <summary>
        /// The mission is marked rewarded once and gives, that once, the reward of its mission sheet
        /// row (of the day type and mission type), which the client shows.
        /// </summary>
        [Answer(Protocol.MISSION_REWARD_ACK)]
        static S2C_MissionReward MissionReward(Seed seed, C2S_MissionReward req)
        {
            DefMission mission = seed.missions.Find(m => m.dayType == req.dayType && m.missionType == req.missionType);
            if (mission == null)
            {
                mission = new DefMission();
                mission.dayType = req.dayType;
                mission.missionType = req.missionType;
                seed.missions.Add(mission);
            }
            if (!mission.isReward && GameDataSheetManager.isLoaded)
            {
                foreach (GDS_ClientDefine.GDS_Mission row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_MissionMgr>().DataList.Values)
                {
                    if ((int)row.MissionDayType == req.dayType && (int)row.MissionType == req.missionType && row.TeamLevel <= seed.account.level)
                    {
                        GiveReward(seed, (int)row.ClearRewardType, row.ClearReward, row.ClearRewardCount);
                        break;
                    }
                }
            }
            mission.isReward = true;

            S2C_MissionReward res = new S2C_MissionReward();
            res.dayType = req.dayType;
            res.missionType = req.missionType;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        [Answer(Protocol.ACHIEVE_REWARD_ACK)]
        static S2C_AchieveReward AchieveReward(Seed seed, C2S_AchieveReward req)
        {
            DefAchieve achieve = seed.achieves.Find(a => a.achieveId == req.achieveId);
            if (achieve == null)
            {
                achieve = new DefAchieve();
                achieve.achieveId = req.achieveId;
                seed.achieves.Add(achieve);
            }
            GDS_ClientDefine.GDS_Achieve row = FindRow<GDS_ClientDefine.GDS_Achieve>(req.achieveId);
            if (!achieve.isReward && row != null)
                GiveReward(seed, (int)row.ClearRewardType, row.ClearReward, GDE_RewardType.Item == row.ClearRewardType ? 1 : row.ClearReward);
            achieve.isReward = true;

            S2C_AchieveReward res = new S2C_AchieveReward();
            res.achieveId = req.achieveId;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        /// <summary>
        /// A new check happens once and gives its day's reward: the attendance sheet row of that day (id
        /// order), its value a count (an item or hero, one); later asks only report the days. The answer carries the
        /// balances, items and stamina after it and the hero it gave.
        /// </summary>
        [Answer(Protocol.ATTENDANCE_INFO_ACK)]
        static S2C_AttendanceInfo AttendanceInfo(Seed seed, C2S_AttendanceInfo req)
        {
            S2C_AttendanceInfo res = new S2C_AttendanceInfo();
            res.attendanceCount = seed.attendanceCount;
            res.beginnerAttendanceCount = seed.beginnerAttendanceCount;
            res.isNewAttendance = seed.isNewAttendance;
            int heroCount = seed.heroes.Count;
            if (seed.isNewAttendance && GameDataSheetManager.isLoaded)
            {
                List<GDS_ClientDefine.GDS_Check_Attendance> rows = new List<GDS_ClientDefine.GDS_Check_Attendance>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Check_AttendanceMgr>().DataList.Values);
                rows.Sort((a, b) => a.ID.CompareTo(b.ID));
                if (0 < seed.attendanceCount && seed.attendanceCount <= rows.Count)
                {
                    GDS_ClientDefine.GDS_Check_Attendance row = rows[seed.attendanceCount - 1];
                    GiveReward(seed, (int)row.RewardType, row.Reward, GDE_RewardType.Item == row.RewardType ? 1 : row.Reward);
                }
            }
            seed.isNewAttendance = false;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            res.stamina = seed.account.stamina;
            res.heroes.AddRange(seed.heroes.GetRange(heroCount, seed.heroes.Count - heroCount));
            return res;
        }

        [Answer(Protocol.ACTOR_COMBINE_ACK)]
        static S2C_ActorCombine ActorCombine(Seed seed, C2S_ActorCombine req)
        {
            S2C_ActorCombine res = new S2C_ActorCombine();
            GDS_ClientDefine.GDS_ActorCombine row = FindRow<GDS_ClientDefine.GDS_ActorCombine>(req.combineId);
            res.materialUids.AddRange(HeroAnswers.UseUpHeroes(seed, req.materialUids));
            if (res.materialUids.Count > 0 && req.resultHeroId > 0)
            {
                res.hero = new DefHero();
                res.hero.heroUid = NextHeroUid(seed);
                res.hero.heroId = req.resultHeroId;
                seed.heroes.Add(res.hero);
                if (row != null)
                    AddCurrency(seed, (int)GDE_PriceType.Gold, -row.Price);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.MILEAGE_INFO_ACK)]
        static S2C_MileageInfo MileageInfo(Seed seed, C2S_MileageInfo req)
        {
            S2C_MileageInfo res = new S2C_MileageInfo();
            res.mileages.AddRange(seed.mileages);
            return res;
        }

        /// <summary>
        /// The step's mileage is taken and its item given, when the mileage reaches it.
        /// </summary>
        [Answer(Protocol.MILEAGE_REWARD_ACK)]
        static S2C_MileageReward MileageReward(Seed seed, C2S_MileageReward req)
        {
            if (req.mileType < seed.mileages.Count && req.reqMile > 0 && req.reqMile <= seed.mileages[req.mileType])
            {
                seed.mileages[req.mileType] -= req.reqMile;
                AddItem(seed, req.itemId, 1);
            }

            S2C_MileageReward res = new S2C_MileageReward();
            res.mileType = req.mileType;
            res.mileages.AddRange(seed.mileages);
            res.items.AddRange(seed.items);
            return res;
        }

        /// <summary>
        /// The rune goes on the hero (or off with no hero); only held runes and heroes count.
        /// </summary>
        [Answer(Protocol.RUNE_EQUIP_ACK)]
        static S2C_RuneEquip RuneEquip(Seed seed, C2S_RuneEquip req)
        {
            DefRune rune = seed.runes.Find(r => r.runeUid == req.runeUid);
            bool hasHero = req.heroUid == 0 || seed.heroes.Exists(h => h.heroUid == req.heroUid);
            if (rune != null && hasHero)
                rune.heroUid = req.heroUid;

            S2C_RuneEquip res = new S2C_RuneEquip();
            res.runeUid = rune != null ? rune.runeUid : 0;
            res.heroUid = rune != null ? rune.heroUid : 0;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.RUNE_SELL_ACK)]
        static S2C_RuneSell RuneSell(Seed seed, C2S_RuneSell req)
        {
            S2C_RuneSell res = new S2C_RuneSell();
            res.isDisassemble = req.isDisassemble;
            foreach (ulong uid in req.runeUids)
            {
                DefRune rune = seed.runes.Find(r => r.runeUid == uid && r.heroUid == 0);
                if (rune == null)
                    continue;
                GDS_ClientDefine.GDS_Rune script = FindRow<GDS_ClientDefine.GDS_Rune>(rune.runeId);
                if (!req.isDisassemble && script != null)
                    AddCurrency(seed, (int)GDE_PriceType.Gold, script.SellPrice);
                seed.runes.Remove(rune);
                res.runeUids.Add(uid);
            }
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        /// <summary>
        /// The first sub slot (from 1) not fixed takes a new ability of the rune row's sub ability group, as
        /// a new rune's sub ability is made.
        /// </summary>
        [Answer(Protocol.RUNE_OPTION_CHANGE_ACK)]
        static S2C_RuneOptionChange RuneOptionChange(Seed seed, C2S_RuneOptionChange req)
        {
            S2C_RuneOptionChange res = new S2C_RuneOptionChange();
            res.runeUid = req.runeUid;
            DefRune rune = seed.runes.Find(r => r.runeUid == req.runeUid);
            // the option change row of the rune row's grade and quality names the price
            GDS_ClientDefine.GDS_Rune script = (rune != null) ? EconomyAnswers.FindRow<GDS_ClientDefine.GDS_Rune>(rune.runeId) : null;
            GDS_ClientDefine.GDS_RuneOptionChange row = null;
            if (script != null)
            {
                foreach (GDS_ClientDefine.GDS_RuneOptionChange each in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_RuneOptionChangeMgr>().DataList.Values)
                {
                    if (row == null && each.RuneGrade == script.RuneGrade && each.RuneBaseQuality == script.RuneBaseQuality)
                        row = each;
                }
            }
            if (row == null)
                rune = null;
            for (int slot = 1; rune != null && slot < rune.abilitys.Count; ++slot)
            {
                if (req.fixSlots.Contains(slot))
                    continue;

                DefAbility ability = NewAbility(script.SubAbilityGroup) ?? rune.abilitys[slot];
                rune.abilitys[slot] = ability;
                res.slot = slot;
                res.ability = ability;
                res.optionChangeCount = 1;
                EconomyAnswers.AddCurrency(seed, (int)row.PriceType, -row.BasePrice);
                break;
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// The rune goes one level up for the gold and rune dust of its enchant row (the rune row's
        /// enchant group at the next level).
        /// </summary>
        [Answer(Protocol.RUNE_ENHANCE_ACK)]
        static S2C_RuneEnhance RuneEnhance(Seed seed, C2S_RuneEnhance req)
        {
            DefRune rune = seed.runes.Find(r => r.runeUid == req.runeUid);
            GDS_ClientDefine.GDS_RuneEnchant row = (rune != null) ? FindEnchant(rune) : null;
            bool paid = row != null;
            if (paid)
            {
                AddCurrency(seed, (int)GDE_PriceType.Gold, -row.Gold);
                AddCurrency(seed, (int)GDE_PriceType.RuneDust, -row.RuneDust);
                rune.level += 1;
            }

            S2C_RuneEnhance res = new S2C_RuneEnhance();
            res.runeUid = req.runeUid;
            res.level = rune != null ? rune.level : 0;
            res.isSuccess = paid;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// The crafted rune, a new rune of the rune id the craft names, joins the account for the craft
        /// row's jewels, rune dust and gold.
        /// </summary>
        [Answer(Protocol.RUNE_CRAFT_ACK)]
        static S2C_RuneCraft RuneCraft(Seed seed, C2S_RuneCraft req)
        {
            S2C_RuneCraft res = new S2C_RuneCraft();
            GDS_ClientDefine.GDS_RuneCraft row = FindRow<GDS_ClientDefine.GDS_RuneCraft>(req.craftId);
            if (req.runeId > 0 && row != null)
            {
                AddItem(seed, row.ReqRuneJewel, -row.ReqRuneJewelCount);
                AddCurrency(seed, (int)GDE_PriceType.RuneDust, -row.ReqRuneDustCount);
                AddCurrency(seed, (int)GDE_PriceType.Gold, -row.ReqGold);
                res.rune = NewRune(seed, req.runeId);
            }
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        /// <summary>
        /// The transmute row the request names takes its material and gold and gives one result
        /// item.
        /// </summary>
        [Answer(Protocol.TRANSMUTE_ACK)]
        static S2C_Transmute Transmute(Seed seed, C2S_Transmute req)
        {
            GDS_ClientDefine.GDS_Transmute row = FindRow<GDS_ClientDefine.GDS_Transmute>(req.transmuteId);
            if (row != null)
            {
                AddItem(seed, row.MaterialID, -row.MaterialCount);
                AddCurrency(seed, (int)GDE_PriceType.Gold, -row.ReqCost);
                AddItem(seed, row.ResultItem, 1);
            }

            S2C_Transmute res = new S2C_Transmute();
            res.transmuteId = req.transmuteId;
            res.currencies.AddRange(seed.currencies);
            res.items.AddRange(seed.items);
            return res;
        }

        [Answer(Protocol.ACCESSORY_EQUIP_ACK)]
        static S2C_AccessoryEquip AccessoryEquip(Seed seed, C2S_AccessoryEquip req)
        {
            DefAccessory accessory = seed.accessories.Find(a => a.accessoryUid == req.accessoryUid);
            bool hasHero = req.heroUid == 0 || seed.heroes.Exists(h => h.heroUid == req.heroUid);
            if (accessory != null && hasHero)
                accessory.heroUid = req.heroUid;

            S2C_AccessoryEquip res = new S2C_AccessoryEquip();
            res.accessoryUid = accessory != null ? accessory.accessoryUid : 0;
            res.heroUid = accessory != null ? accessory.heroUid : 0;
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        [Answer(Protocol.ACCESSORY_SELL_ACK)]
        static S2C_AccessorySell AccessorySell(Seed seed, C2S_AccessorySell req)
        {
            S2C_AccessorySell res = new S2C_AccessorySell();
            foreach (ulong uid in req.accessoryUids)
            {
                DefAccessory accessory = seed.accessories.Find(a => a.accessoryUid == uid && a.heroUid == 0);
                if (accessory == null)
                    continue;
                // the accessory row's sell price and the Constance sheet's price per level
                GDS_ClientDefine.GDS_Accessory script = FindRow<GDS_ClientDefine.GDS_Accessory>(accessory.accessoryId);
                if (script != null)
                    AddCurrency(seed, (int)GDE_PriceType.Gold, script.SellPrice + accessory.level * GameDB.AccessoryPriceCompensation);
                seed.accessories.Remove(accessory);
                res.accessoryUids.Add(uid);
            }
            res.currencies.AddRange(seed.currencies);
            return res;
        }

        /// <summary>
        /// The materials (held, not worn) go; the accessory takes the level and exp the request
        /// names, or becomes the next accessory of a promotion, for the gold of its row (its enchant
        /// price per material, or its promote price).
        /// </summary>
        [Answer(Protocol.ACCESSORY_ENHANCE_ACK)]
        static S2C_AccessoryEnhance AccessoryEnhance(Seed seed, C2S_AccessoryEnhance req)
        {
            S2C_AccessoryEnhance res = new S2C_AccessoryEnhance();
            DefAccessory accessory = seed.accessories.Find(a => a.accessoryUid == req.accessoryUid);
            if (accessory != null)
            {
                foreach (ulong uid in req.materialUids)
                {
                    if (uid != req.accessoryUid && seed.accessories.RemoveAll(a => a.accessoryUid == uid && a.heroUid == 0) > 0)
                        res.materialUids.Add(uid);
                }

                if (res.materialUids.Count > 0)
                {
                    GDS_ClientDefine.GDS_Accessory script = FindRow<GDS_ClientDefine.GDS_Accessory>(accessory.accessoryId);
                    if (script != null)
                        AddCurrency(seed, (int)GDE_PriceType.Gold, -(req.isPromote ? script.AccPromotePrice : script.AccEnchantPrice * res.materialUids.Count));
                    if (req.isPromote && req.nextAccessoryId > 0)
                        accessory.accessoryId = req.nextAccessoryId;
                    else if (!req.isPromote)
                        accessory.level = req.level;
                }
            }

            res.accessory = accessory;
            res.exp = req.exp;
            res.isPromote = req.isPromote;
            res.currencies.AddRange(seed.currencies);
            return res;
        }
    }
}
