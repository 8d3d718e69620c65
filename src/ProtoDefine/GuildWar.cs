using System.Collections.Generic;
using ProtoBuf;

// Guild war season, matches, players and logs (GuildWarMgr).
namespace ProtoDefine.GameProtocol
{
	public enum GWarLogType
	{
		ATTACK	= 0,
		Attack	= 0,
		DEFENSE	= 1,
		Defense	= 1,
	}

	[ProtoContract]
	public class DefGWarSeason : Extensible
	{
	}

	[ProtoContract]
	public class DefGWarMatch : Extensible
	{
		[ProtoMember(1)] public ulong matchUid;
		[ProtoMember(2)] public ulong guildUid;
		[ProtoMember(3)] public ulong dGuildUid;
	}

	[ProtoContract]
	public class DefGWarGuild : Extensible
	{
		[ProtoMember(1)] public ulong guildUid;
		[ProtoMember(2)] public string guildName;
		[ProtoMember(3)] public int markType;
		[ProtoMember(4)] public int markColor;
		[ProtoMember(5)] public int markbType;
		[ProtoMember(6)] public int markbColor;
		[ProtoMember(7)] public ulong masterAccountUid;
		[ProtoMember(8)] public string masterNickname;
		[ProtoMember(9)] public int masterLevel;
		[ProtoMember(10)] public int gwarRank;
		[ProtoMember(11)] public int gwarGrade;
		[ProtoMember(12)] public int gwarScore;
		[ProtoMember(13)] public int gwarEntry;
	}

	[ProtoContract]
	public class DefGWarPlayer : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public string nickname;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int heroId;
		[ProtoMember(5)] public int arenaGrade;
		[ProtoMember(6)] public int arenaScore;
		[ProtoMember(7)] public int slot;
	}

	[ProtoContract]
	public class DefGWarAttack : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public int attackSlot;
		[ProtoMember(3)] public long attackStart;
		[ProtoMember(4)] public int damage;
		[ProtoMember(5)] public int play;
		[ProtoMember(6)] public int score;
		[ProtoMember(7)] public int win;
	}

	[ProtoContract]
	public class DefGWarDefense : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public int damage;
		[ProtoMember(3)] public bool isBattle;
		[ProtoMember(4)] public int play;
		[ProtoMember(5)] public int score;
		[ProtoMember(6)] public int win;
	}

	[ProtoContract]
	public class DefGWarPlay : Extensible
	{
		[ProtoMember(1)] public ulong accountUid;
		[ProtoMember(2)] public ulong dAccountUid;
		[ProtoMember(3)] public int damage;
		[ProtoMember(4)] public int dDamage;
		[ProtoMember(5)] public int heroCount;
		[ProtoMember(6)] public int dHeroCount;
		[ProtoMember(7)] public int kill;
		[ProtoMember(8)] public int dKill;
		[ProtoMember(9)] public int score;
		[ProtoMember(10)] public int dScore;
		[ProtoMember(11)] public int playResult;
		[ProtoMember(12)] public long logDate;
	}

	[ProtoContract]
	public class C2S_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}

	[ProtoContract]
	public class S2C_GWarRegister : Extensible
	{
		[ProtoMember(1)] public bool isRegister;
	}
}
