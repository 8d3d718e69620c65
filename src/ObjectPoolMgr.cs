using System;

/// <summary>
/// 오브젝트 풀 관리 : 풀을 비울 때 풀에 든 오브젝트들에 알린다
/// </summary>
public static class ObjectPoolMgr
{
	public static event Action eventClearObjectPool;

	/// <summary>
	/// 풀을 비운다 (씬 전환 시)
	/// </summary>
	public static void ClearObjectPool()
	{
		if (null != eventClearObjectPool)
		{
			eventClearObjectPool();
		}
	}
}
