using ProtoNet;
using ProtoDefine.GameProtocol;

/// <summary>
/// Requests sent through a given HTTP API (NetworkMgr.mHttp2_API); the replies reach
/// NetworkMgr like any other.
/// </summary>
public static class Protocol
{
	public static bool RequestAccountChangePushOption(ProtoClientHttp _api, int _event_push)
	{
		C2S_AccountChangePushOption req = new C2S_AccountChangePushOption();
		req.eventPush = _event_push;
		return NetworkMgr.GetInstance().Request(_api, req);
	}
}
