using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Sends friendship point roulette spins and relays them to static events.
/// </summary>
public class RouletteDataMgr
{
	private static RouletteDataMgr _instance = null;
	public static RouletteDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new RouletteDataMgr();
			return _instance;
		}
	}

	public static event Action	eventRollingStart;
	public static event Action<int>	eventRollingStop;

	/// <summary>
	/// Unix time from which the next spin is free.
	/// </summary>
	public long nextFreeTime { get; private set; }

	public void TryRouletteInfo()
	{
		NetworkMgr.GetInstance().Request(new C2S_RouletteInfo());
	}

	public void Recv_RouletteInfo(S2C_RouletteInfo _res)
	{
		nextFreeTime = _res.nextFreeTime;
	}

	public void TryRoulette(bool _is_free)
	{
		C2S_Roulette req = new C2S_Roulette();
		req.isFree = _is_free;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The wheel starts and is told where to stop; the price and the reward are in the balances,
	/// items and stamina of the reply, and the next free spin's time comes with it.
	/// </summary>
	public void Recv_Roulette(S2C_Roulette _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		AccountMgr.Instance.SetStamina(_res.stamina);
		nextFreeTime = _res.nextFreeTime;

		if (eventRollingStart != null)
			eventRollingStart();

		if (eventRollingStop != null)
			eventRollingStop(_res.stopIndex);
	}
}
