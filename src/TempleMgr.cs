using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends hero summons and relays their results to static events.
/// </summary>
public class TempleMgr
{
	private static TempleMgr _instance = null;
	public static TempleMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new TempleMgr();
			return _instance;
		}
	}

	public static event Action	eventUpdateActorSummonList;

	public void TryActorSummon(int _shop_id)
	{
		C2S_ActorSummon req = new C2S_ActorSummon();
		req.shopId = _shop_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The summoned heroes join the account and the price is taken before the summon list refreshes.
	/// </summary>
	public void Recv_ActorSummon(S2C_ActorSummon _res)
	{
		for (int i = 0; i < _res.heroes.Count; ++i)
			ActorDataMgr.Instance.AddActorData(_res.heroes[i]);
		CurrencyMgr.Instance.InitCurrency(_res.currencies);

		if (eventUpdateActorSummonList != null)
			eventUpdateActorSummonList();
	}
}
