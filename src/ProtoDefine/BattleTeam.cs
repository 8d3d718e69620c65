using System.Collections.Generic;
using ProtoBuf;

// Saved battle teams (BattleTeamMgr).
namespace ProtoDefine.GameProtocol
{
	[ProtoContract]
	public class C2S_SaveBattleTeam : Extensible
	{
		[ProtoMember(1)] public int teamType;
		[ProtoMember(2)] public int teamIndex;
		[ProtoMember(3)] public List<ulong> heroUids = new List<ulong>();
	}

	[ProtoContract]
	public class S2C_SaveBattleTeam : Extensible
	{
		/// <summary>
		/// Repeats all three request fields at the same tags; heroUids decodes as empty, never
		/// null.
		/// </summary>
		[ProtoMember(1)] public int teamType;
		[ProtoMember(2)] public int teamIndex;
		[ProtoMember(3)] public List<ulong> heroUids = new List<ulong>();
	}
}
