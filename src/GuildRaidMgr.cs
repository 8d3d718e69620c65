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

	// 지금 상대하는 보스와 그 전에 잡은 보스
	public readonly GuildRaidBossInfo curBossInfo = new GuildRaidBossInfo();
	public readonly GuildRaidBossInfo beforeBossInfo = new GuildRaidBossInfo();
	public long beforeDamage { get; private set; }
	public int beforePlaySeconds { get; private set; }
	// 시즌 기간(초)
	public long seasonStartTime { get; private set; }
	public long seasonEndTime { get; private set; }
	// 남은 도전 횟수와 보상 상자
	public int remainCount { get; set; }
	public int rewardBoxCount { get; private set; }

	public void TryGuildRaidInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_GuildRaidInfo());
	}

	public void Recv_GuildRaidInfo(S2C_GuildRaidInfo _res)
	{
		Helper_GuildRaid.SetBossInfo(curBossInfo, _res.bossId, _res.step, _res.bossLevel, _res.bossHP, _res.bossMaxHP);
		// Only the previous boss's id and step are kept. Its level and HP are passed as 0.
		Helper_GuildRaid.SetBossInfo(beforeBossInfo, _res.beforeBossId, _res.beforeStep, 0, 0, 0);
		beforeDamage = _res.beforeDamage;
		beforePlaySeconds = _res.beforePlaySeconds;
		seasonStartTime = _res.seasonStart;
		seasonEndTime = _res.seasonEnd;
		remainCount = _res.remainCount;
		rewardBoxCount = _res.rewardBoxCount;
		// The ticket change is sent after every field above is set and before
		// eventUpdateGuildRaidInfo.
		AccountMgr.SendEvent_ChangedGuildRaidTicket(remainCount);

		if (eventUpdateGuildRaidInfo != null)
			eventUpdateGuildRaidInfo();
	}

	public void TryGuildRaidMemberRankList()
	{
		NetworkMgr.GetInstance().Request(new C2S_GuildRaidMemberRankList());
	}

	public void Recv_GuildRaidMemberRankList(S2C_GuildRaidMemberRankList _res)
	{
		// The ranking lists are not stored, so listeners subscribed later never see them.
		if (eventUpdateMemberRankList != null)
			eventUpdateMemberRankList(_res.memberRanks);
	}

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
