using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
    public enum HeroTeamSlot
    {
        DefenseArena        = 3,
        DefenseGuildSiege   = 8,
    }

    public enum AccessoryType
    {
    }

    public enum AccessoryEquipType
    {
    }

    /// <summary>
    /// One ability of a rune or an accessory.
    /// </summary>
    [ProtoContract]
    public class DefAbility : Extensible
    {
        [ProtoMember(1)] public int abilityId;
        [ProtoMember(2)] public int value;
        [ProtoMember(3)] public int upgrade;
    }

    /// <summary>
    /// A hero with its equipment, as another player's team or a detail view shows it.
    /// </summary>
    [ProtoContract]
    public class DefHeroDetail : Extensible
    {
        [ProtoContract]
        public class Rune : Extensible
        {
            [ProtoMember(1)] public int runeId;
            [ProtoMember(2)] public int level;
            [ProtoMember(3)] public List<DefAbility> abilitys = new List<DefAbility>();
            [ProtoMember(4)] public int slot;
        }

        [ProtoContract]
        public class Accessory : Extensible
        {
            [ProtoMember(1)] public int accessoryId;
            [ProtoMember(2)] public int level;
            [ProtoMember(3)] public List<DefAbility> abilitys = new List<DefAbility>();
            [ProtoMember(4)] public int slot;
        }

        [ProtoMember(1)] public ulong heroUid;
        [ProtoMember(2)] public int heroId;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public int awakeLevel;
        [ProtoMember(5)] public int leaderSkill;
        [ProtoMember(6)] public int transCount;
        [ProtoMember(7)] public List<Rune> runes = new List<Rune>();
        [ProtoMember(8)] public List<Accessory> accessories = new List<Accessory>();
        [ProtoMember(9)] public List<int> awakeIds = new List<int>();
        [ProtoMember(10)] public List<int> awakeGrades = new List<int>();
    }

    /// <summary>
    /// The state a hero starts a battle with.
    /// </summary>
    [ProtoContract]
    public class DefHeroState : Extensible
    {
        [ProtoMember(1)] public ulong heroUid;
        [ProtoMember(2)] public int health;
        [ProtoMember(3)] public int skillCooltime;
    }

    /// <summary>
    /// Damage a hero dealt in a battle, sent with its result.
    /// </summary>
    [ProtoContract]
    public class DefHeroStats : Extensible
    {
        [ProtoMember(1)] public ulong heroUid;
        [ProtoMember(2)] public int damage;
    }
}
