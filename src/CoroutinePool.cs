using System.Collections;
using UnityEngine;

/// <summary>
/// MonoBehaviour 가 아닌 곳(LoadTask 등)에서 코루틴을 돌린다.
/// </summary>
public class CoroutinePool : MonoBehaviour
{
	static CoroutinePool _instance = null;

	static CoroutinePool Instance
	{
		get
		{
			if (null == _instance)
			{
				GameObject go = new GameObject("CoroutinePool");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<CoroutinePool>();
			}
			return _instance;
		}
	}

	/// <param name="_owner">코루틴을 시작한 객체</param>
	public static Coroutine Start(object _owner, IEnumerator _routine)
	{
		return Instance.StartCoroutine(_routine);
	}

	/// <param name="_routine">Start 로 넘긴 코루틴</param>
	public static void Stop(IEnumerator _routine)
	{
		if (null != _instance)
			_instance.StopCoroutine(_routine);
	}
}
