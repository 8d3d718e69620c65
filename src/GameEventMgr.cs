using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends game event reward claims and relays them to static events.
/// </summary>
public class GameEventMgr
{
	private static GameEventMgr _instance = null;
	public static GameEventMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new GameEventMgr();
			return _instance;
		}
	}

	public static event Action	eventLevelupPackageReward;

	public void TryLevelupPackageReward(int _shop_id, int _level)
	{
		C2S_LevelupPackageReward req = new C2S_LevelupPackageReward();
		req.shopId = _shop_id;
		req.level = _level;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_LevelupPackageReward(S2C_LevelupPackageReward _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventLevelupPackageReward != null)
			eventLevelupPackageReward();
	}
}
