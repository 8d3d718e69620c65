using System.Collections.Generic;
using ProtoBuf;

namespace ProtoDefine.GameProtocol
{
	/// <summary>
	/// 전투 시작 요청: 선택한 map과 출전 팀
	/// </summary>
	[ProtoContract]
	public class C2S_PlayGameStart : IExtensible
	{
		[ProtoMember(1)] public int mapId;
		[ProtoMember(2)] public int teamIndex;
		[ProtoMember(3)] public List<ulong> heroUids = new List<ulong>();

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}

	[ProtoContract]
	public class S2C_PlayGameStart : IExtensible
	{
		[ProtoMember(1)] public int mapId;

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 이어하기 요청
	/// </summary>
	[ProtoContract]
	public class C2S_PlayGameContinue : IExtensible
	{
		[ProtoMember(1)] public int mapId;

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}

	[ProtoContract]
	public class S2C_PlayGameContinue : IExtensible
	{
		[ProtoMember(1)] public int mapId;

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 전투 종료 요청: 결과(BattleFinishType)와 전장별 전투 시간(초)
	/// </summary>
	[ProtoContract]
	public class C2S_PlayGameFinish : IExtensible
	{
		[ProtoMember(1)] public int mapId;
		[ProtoMember(2)] public int playResult;
		[ProtoMember(3)] public List<int> playTimes = new List<int>();

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}

	[ProtoContract]
	public class S2C_PlayGameFinish : IExtensible
	{
		[ProtoMember(1)] public int mapId;
		[ProtoMember(2)] public int playResult;
		[ProtoMember(3)] public List<DefReward> rewards = new List<DefReward>();
		[ProtoMember(4)] public List<DefDrop> drops = new List<DefDrop>();

		private IExtension _extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref _extensionObject, createIfMissing); }
	}
}
