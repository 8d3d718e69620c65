using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 번들 씬(윈도우 씬) 캐시.
/// 씬 번들에서 씬 오브젝트를 읽어 꺼둔 채로 보관한다.
/// </summary>
public class GameContents
{
	static GameContents _instance = null;

	public static GameContents instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new GameContents();
			}
			return _instance;
		}
	}

	readonly Dictionary<string, GameObject> _sceneCache = new Dictionary<string, GameObject>();

	public IEnumerator AddAsCache_AssetBundleSceneData(AssetBundleSceneData _data)
	{
		GetCache_AssetBundleScene(_data.sceneType, _data.sceneName);
		yield return null;
	}

	/// <summary>
	/// 캐시된 씬 오브젝트. 없으면 이미 읽힌 씬의 루트, 그것도 없으면 번들에서 읽는다 (없는 씬은 null).
	/// </summary>
	public GameObject GetCache_AssetBundleScene(AssetBundleSceneType _scene_type, string _scene_name)
	{
		GameObject go;
		if (false == _sceneCache.TryGetValue(_scene_name, out go) || null == go)
		{
			go = GameObject.Find(_scene_name);
			if (null == go)
			{
				go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.GetPath(_scene_type) + "/" + _scene_name);
			}
			if (null != go)
			{
				go.name = _scene_name;
				go.SetActive(false);
				Object.DontDestroyOnLoad(go);
				_sceneCache[_scene_name] = go;
			}
		}
		return go;
	}
}
