/*
 * Loads a prefab with Resources.Load and instantiates it under the given name, using a shared
 * instance created on first access.
 */
using UnityEngine;

/// <summary>
/// 리소스 로드 / 생성.
/// </summary>
public class GCManager
{
	// 경로의 리소스 폴더 이하가 Resources.Load 경로
	const string RESOURCES_FOLDER = "/Resources/";

	static GCManager _instance = null;

	public static GCManager Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new GCManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// 프리팹을 읽어 생성한다.
	/// </summary>
	public GameObject Load_AndInst(string _path, string _name)
	{
		string path = _path;
		int index = path.IndexOf(RESOURCES_FOLDER);
		if (0 <= index)
		{
			// Keeps what follows the first /Resources/, so Assets/Game/Resources/UI/Popup loads as
			// UI/Popup; other paths are used unchanged.
			path = path.Substring(index + RESOURCES_FOLDER.Length);
		}

		GameObject prefab = Resources.Load(path) as GameObject;
		if (null == prefab)
		{
			Debug.LogWarning("GCManager: not found " + _path);
			// A missing prefab returns an empty object with that name instead of null.
			return new GameObject(_name);
		}

		GameObject go = Object.Instantiate(prefab) as GameObject;
		go.name = _name;
		return go;
	}
}
