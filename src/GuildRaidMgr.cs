using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays guild raid rankings and state to static events.
/// </summary>
public class GuildRaidMgr
{
	private static GuildRaidMgr _instance = null;
	public static GuildRaidMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new GuildRaidMgr();
			return _instance;
		}
	}

	public static event Action	eventUpdateGuildRaidInfo;
	public static event Action<List<DefGRaidGuildRankInfo>>	eventUpdateGuildRankList;
	public static event Action<List<DefGRaidMemberRankInfo>>	eventUpdateMemberRankList;

	public void TryGuildRaidRankList()
	{
		NetworkMgr.GetInstance().Request(new C2S_GuildRaidRankList());
	}

	public void Recv_GuildRaidRankList(S2C_GuildRaidRankList _res)
	{
		if (eventUpdateGuildRankList != null)
			eventUpdateGuildRankList(_res.guildRanks);
	}
}
