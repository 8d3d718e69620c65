using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays the state of the web mission (collection event) reward to static events.
/// </summary>
public class WebMissionDataMgr
{
	private static WebMissionDataMgr _instance = null;
	public static WebMissionDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new WebMissionDataMgr();
			return _instance;
		}
	}

	public static event Action<bool, bool>	eventwebMissionReward;

	/// <summary>
	/// The event's state as last heard: its count completed, its reward taken.
	/// </summary>
	public bool isCompleteCount { get; private set; }
	public bool isReward { get; private set; }

	public void TryWebMissionReward(int _web_mission_id)
	{
		C2S_WebMissionReward req = new C2S_WebMissionReward();
		req.webMissionId = _web_mission_id;
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_WebMissionReward(S2C_WebMissionReward _res)
	{
		isCompleteCount = _res.isCompleteCount;
		isReward = _res.isReward;

		if (eventwebMissionReward != null)
			eventwebMissionReward(_res.isCompleteCount, _res.isReward);
	}
}
