using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the explorations under way and relays their start to static events.
/// </summary>
public class ExploreMissionMgr
{
	private static ExploreMissionMgr _instance = null;
	public static ExploreMissionMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ExploreMissionMgr();
			return _instance;
		}
	}

	public static event Action	eventStartExploreMission;

	private readonly List<DefExplore> _exploreList = new List<DefExplore>();

	public List<DefExplore> exploreList { get { return _exploreList; } }

	public void TryStartExploreMission(int _explore_id, List<ulong> _actor_serials)
	{
		C2S_StartExploreMission req = new C2S_StartExploreMission();
		req.exploreId = _explore_id;
		req.actor_list.AddRange(_actor_serials);
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_StartExploreMission(S2C_StartExploreMission _res)
	{
		_exploreList.Add(_res.explore);

		if (eventStartExploreMission != null)
			eventStartExploreMission();
	}
}
