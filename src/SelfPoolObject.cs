using System.Collections.Generic;

/// <summary>
/// 스스로 만들어 쓰는 오브젝트 풀 : 비어 있으면 새로 만들고, 돌려받은 것은 다시 쓴다
/// </summary>
public class SelfPoolObject<T> where T : class, new()
{
	private readonly Stack<T> _pool = new Stack<T>();

	public T Load()
	{
		return (0 < _pool.Count) ? _pool.Pop() : new T();
	}

	public void Unload(T _instance)
	{
		if (null != _instance && !_pool.Contains(_instance))
		{
			_pool.Push(_instance);
		}
	}
}
