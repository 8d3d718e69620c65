using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the success rate rankings and relays their arrival to static events.
/// </summary>
public class SuccessRankMgr
{
	private static SuccessRankMgr _instance = null;
	public static SuccessRankMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new SuccessRankMgr();
			return _instance;
		}
	}

	public static event Action	eventChangedRankData;

	private readonly SuccessRankData _rankData = new SuccessRankData();

	public SuccessRankData rankData { get { return _rankData; } }

	public void TrySuccessRank(int _script_id, GDE_MapType _map_type, int _diff)
	{
		C2S_SuccessRank req = new C2S_SuccessRank();
		req.scriptId = _script_id;
		// Sent as an int. Recv_SuccessRank casts the echoed value back to GDE_MapType.
		req.mapType = (int)_map_type;
		req.diff = _diff;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_SuccessRank(S2C_SuccessRank _res)
	{
		// Both lists are stored under the same scriptId, map type and diff before the event fires,
		// so listeners see both updated together.
		_rankData.SetHeroRankData(_res.scriptId, _res.heroRanks, (GDE_MapType)_res.mapType, _res.diff);
		_rankData.SetFormationRankData(_res.scriptId, _res.formations, (GDE_MapType)_res.mapType, _res.diff);

		if (eventChangedRankData != null)
			eventChangedRankData();
	}
}
