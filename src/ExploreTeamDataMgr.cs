using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays the exploration team and finished explorations to static events.
/// </summary>
public class ExploreTeamDataMgr
{
	private static ExploreTeamDataMgr _instance = null;
	public static ExploreTeamDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ExploreTeamDataMgr();
			return _instance;
		}
	}

	public static event Action	eventChangedBattleTeamMember;
	public static event Action<bool>	eventExploreFinish;

	public void TryExploreFinish(int _explore_id)
	{
		C2S_ExploreFinish req = new C2S_ExploreFinish();
		req.exploreId = _explore_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The argument tells the lobby whether a finished exploration is waiting for its reward.
	/// </summary>
	public void Recv_ExploreFinish(S2C_ExploreFinish _res)
	{
		if (eventExploreFinish != null)
			eventExploreFinish(_res.isFinish);
	}
}
