using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the listed prefabs ("bundle/asset") and keeps them across scene loads, one per frame.
/// </summary>
public sealed class LoadTask_Prefab : LoadTask
{
	public List<string> prefabList;

	public LoadTask_Prefab() : base( LoadTaskType.Prefab )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		if ( prefabList != null )
		{
			for ( int i = 0; i < prefabList.Count; ++ i )
			{
				GameObject go = AssetBundleManager.LoadAsGameObject( prefabList[ i ] );
				if ( null != go )
				{
					Object.DontDestroyOnLoad( go );
				}

				SetProgress( (float)( i + 1 ) / prefabList.Count );
				yield return null;
			}
		}

		OnTaskDone();
	}

	public override void Destory()
	{
		if ( prefabList != null )
		{
			prefabList.Clear();
			prefabList = null;
		}
	}

	public void AddPrefab( string prefabName )
	{
		if ( prefabList == null )
		{
			prefabList = new List<string>();
		}

		prefabList.Add( prefabName );
	}
}
