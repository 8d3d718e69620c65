using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays the endless tower's ranking and stage selection to static events.
/// </summary>
public class EndlessTowerDataMgr
{
	private static EndlessTowerDataMgr _instance = null;
	public static EndlessTowerDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new EndlessTowerDataMgr();
			return _instance;
		}
	}

	public static event Action<List<EndlessTowerRankingListData>>	eventTopRankingList;
	public static event Action	eventResetMonthly;
	public static event Action	eventSelectedIcon;
	public static event Action	eventStartPrepareAni;
	public static event Action	eventEndPrepareAni;

	public void TryEndlessTowerRankList()
	{
		NetworkMgr.GetInstance().Request(new C2S_EndlessTowerRankList());
	}

	public void Recv_EndlessTowerRankList(S2C_EndlessTowerRankList _res)
	{
		List<EndlessTowerRankingListData> list = new List<EndlessTowerRankingListData>();
		for (int i = 0; i < _res.ranks.Count; ++i)
		{
			EndlessTowerRankingListData data = new EndlessTowerRankingListData();
			data.SetData(_res.ranks[i]);
			list.Add(data);
		}

		if (eventTopRankingList != null)
			eventTopRankingList(list);
	}
}
