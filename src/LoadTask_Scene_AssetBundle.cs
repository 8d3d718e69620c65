/*
 * Loads each listed asset-bundle scene into the game content cache one at a time, advancing task
 * progress after each, then marks the task done. Scenes are queued with AddSceneData before
 * OnProcess runs, and Destory empties and drops the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;



[Serializable]
public struct AssetBundleSceneData
{
	public AssetBundleSceneType		sceneType;
	public string					sceneName;
	public string					localeKeyDesc;

	public AssetBundleSceneData(AssetBundleSceneType _scene_type, string _name, string _locale_key_desc = "")
	{
		sceneType = _scene_type;
		sceneName = _name;
		localeKeyDesc = _locale_key_desc;
	}
}


public sealed class LoadTask_Scene_AssetBundle : LoadTask
{
	public List<AssetBundleSceneData>	sceneList;


	public LoadTask_Scene_AssetBundle() : base(LoadTaskType.Scene) {}


	public override IEnumerator OnProcess()
	{
		float thisProgressMax = _progress + 0.4f;
		if(null == sceneList)
		{
			sceneList = new List<AssetBundleSceneData>();
		}
		// The ticks sum to 0.1 over the whole list. With 4 scenes, each adds 0.025, so from 0
		// progress reaches 0.1, under the 0.4 cap, before OnTaskDone sets it to 1. An empty list
		// makes this infinite, but the loop then never runs.
		float thisProgressTick = 0.1f / (float)sceneList.Count;

		for(int i=0; i<sceneList.Count; ++i)
		{
			AssetBundleSceneData data = sceneList[i];

			// Each scene's load coroutine finishes before the next scene starts.
			yield return CoroutinePool.Start(this, GameContents.instance.AddAsCache_AssetBundleSceneData(data));

			IncreaseProgress(thisProgressMax, thisProgressTick);
		}

		OnTaskDone();
	}

	public override void Destory()
	{
		if(null != sceneList)
		{
			sceneList.Clear();
			sceneList = null;
		}
	}

	public void AddSceneData(AssetBundleSceneType _scene_type, string _scene_name, string _locale_key = "")
	{
		AddSceneData(new AssetBundleSceneData(_scene_type, _scene_name, _locale_key));
	}

	public void AddSceneData(AssetBundleSceneData data)
	{
		if(null == sceneList)
		{
			sceneList = new List<AssetBundleSceneData>();
		}

		sceneList.Add(data);
	}
}
