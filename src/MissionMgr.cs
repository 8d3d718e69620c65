using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends mission reward claims and relays their results to static events.
/// </summary>
public class MissionMgr
{
	private static MissionMgr _instance = null;
	public static MissionMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new MissionMgr();
			return _instance;
		}
	}

	public static event Action<GDE_MissionType>	eventReceiveReward;

	public void TryMissionReward(GDE_MissionDayType _day_type, GDE_MissionType _type)
	{
		C2S_MissionReward req = new C2S_MissionReward();
		req.dayType = (int)_day_type;
		req.missionType = (int)_type;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The reward's balances are applied before listeners refresh the mission list.
	/// </summary>
	public void Recv_MissionReward(S2C_MissionReward _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventReceiveReward != null)
			eventReceiveReward((GDE_MissionType)_res.missionType);
	}
}
