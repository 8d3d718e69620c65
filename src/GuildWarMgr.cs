using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the guild war season and relays guild war changes to static
/// events. The info classes raise eventUpdatedSeasonInfo and eventChangedRemainPlayAttackChance
/// themselves, so those two are plain delegates.
/// </summary>
public class GuildWarMgr
{
	private static GuildWarMgr _instance = null;
	public static GuildWarMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new GuildWarMgr();
			return _instance;
		}
	}

	public static Action<GWarSeasonUpdate>	eventUpdatedSeasonInfo;
	public static Action<int>	eventChangedRemainPlayAttackChance;
	public static event Action<int>	eventChangedRemainWildCard;
	public static event Action<GWarMatchInfo>	eventUpdatedBattleInfo;
	public static event Action<GWarMatchInfo>	eventUpdatedOtherBattleInfo;
	public static event Action<GWarLogType, Dictionary<ulong, GWarMatchLogInfo>>	eventUpdatedMatchLogList;
	public static event Action	eventUpdatedPlayLogList;
	public static event Action	eventUpdatedTowerLog;
	public static event Action	eventUpdatedSiegeRankList;
	public static event Action	eventEntryAttackMember;
	public static event Action	eventEntryDefenseMember;
	public static event Action	eventReceivedMatchingList;
	public static event Action	eventReceivedBeforeMatchGuildPlayerList;
	public static event Action	eventReceivedBeforeMatchGuildTowerLog;
	public static event Action	eventReceivedHasDefenseTeamMemberList;
	public static event Action	eventGWarFinish;

	private readonly GWarSeasonInfo _seasonInfo = new GWarSeasonInfo();

	public GWarSeasonInfo seasonInfo { get { return _seasonInfo; } }

	public void TryGWarRegister(Boolean _is_register)
	{
		C2S_GWarRegister req = new C2S_GWarRegister();
		req.isRegister = _is_register;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_GWarRegister(S2C_GWarRegister _res)
	{
		_seasonInfo.Update_IsRegister(_res.isRegister);
	}
}
