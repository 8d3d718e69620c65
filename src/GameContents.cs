using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 번들 씬(윈도우 씬) 캐시.
/// 씬 번들을 읽고 씬을 추가 로드한 뒤, 씬의 루트 오브젝트를 꺼둔 채로 보관한다.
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
		if (null == GetCache_AssetBundleScene(_data.sceneName))
		{
			AssetBundleManager.LoadAssetBundle(AssetBundlePath.GetPath(_data.sceneType));

			yield return Application.LoadLevelAdditiveAsync(_data.sceneName);

			AddCache(_data.sceneName);
		}
	}

	/// <summary>
	/// 캐시된 씬 오브젝트 (없으면 null).
	/// </summary>
	public GameObject GetCache_AssetBundleScene(string _scene_name)
	{
		GameObject go;
		_sceneCache.TryGetValue(_scene_name, out go);
		return go;
	}

	void AddCache(string _scene_name)
	{
		GameObject go = GameObject.Find(_scene_name);
		if (null != go)
		{
			go.SetActive(false);
			Object.DontDestroyOnLoad(go);
			_sceneCache[_scene_name] = go;
		}
	}
}
