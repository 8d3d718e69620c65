using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Keeps which contents the server has switched off.
/// </summary>
public class ContentsUnlockChecker
{
	private static ContentsUnlockChecker _instance = null;
	public static ContentsUnlockChecker Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ContentsUnlockChecker();
			return _instance;
		}
	}

	/// <summary>
	/// The argument is true when no content is switched off.
	/// </summary>
	public static event Action<Boolean>	eventChangedUnlockContent;

	private readonly HashSet<GDE_MapType> _lockContents = new HashSet<GDE_MapType>();

	public bool IsLockContents(GDE_MapType _map_type)
	{
		return _lockContents.Contains(_map_type);
	}

	public void TryContentsOnOff()
	{
		NetworkMgr.GetInstance().Request(new C2S_ContentsOnOff());
	}

	public void Recv_ContentsOnOff(S2C_ContentsOnOff _res)
	{
		_lockContents.Clear();
		for (int i = 0; i < _res.lockMapTypes.Count; ++i)
			_lockContents.Add((GDE_MapType)_res.lockMapTypes[i]);

		if (eventChangedUnlockContent != null)
			eventChangedUnlockContent(_lockContents.Count == 0);
	}
}
