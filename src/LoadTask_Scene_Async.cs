/// <summary>
/// Loads scenes like the synchronous task: the first list entry replaces the current scenes and
/// later entries load additively. Each load runs through an AsyncOperation that is polled once per
/// frame until it finishes. Every entry gets an equal share of the progress bar, filled in
/// proportion to the operation's own progress.
/// </summary>
public sealed class LoadTask_Scene_Async : LoadTask
{
	public System.Collections.Generic.List< SLoadSceneData > sceneList;

	public LoadTask_Scene_Async() : base( LoadTaskType.Scene )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		if ( sceneList != null && sceneList.Count > 0 )
		{
			GameMgr.OnChangeScene_Begin();

			int loadSceneCount = sceneList.Count;

			float beginProgress = 0.0f;
			// This is each scene's share of the bar; with 4 entries it is 0.25.
			float maxProgress = 1.0f / loadSceneCount;

			UnityEngine.AsyncOperation operation = null;

			for ( int i = 0; i < loadSceneCount; ++ i )
			{
				SLoadSceneData data = sceneList[ i ];

				if ( ELoadSceneType.LoadType_None != data.scene_type )
				{
					SetDescription_Locale( data.localeKey_desc );

					if ( 0 == i )
					{
						// As in the synchronous task, only index 0 replaces, so a None first entry
						// leaves every other entry additive.
						operation = ( ELoadSceneType.LoadType_Index == data.scene_type ) ?
							UnityEngine.Application.LoadLevelAsync( data.scene_index ) :
							UnityEngine.Application.LoadLevelAsync( data.scene_name );
					}
					else
					{
						operation = ( ELoadSceneType.LoadType_Index == data.scene_type ) ?
							UnityEngine.Application.LoadLevelAdditiveAsync( data.scene_index ) :
							UnityEngine.Application.LoadLevelAdditiveAsync( data.scene_name );
					}

					if ( operation != null )
					{
						// This marks where this entry's share begins. For entry 2 of 4 at
						// operation progress 0.5, the bar shows 0.5 + 0.25 * 0.5 = 0.625.
						beginProgress = ( (float)i / (float)loadSceneCount );

						while ( false == operation.isDone ) 
						{ 
							SetProgress( beginProgress + maxProgress * operation.progress );

							yield return null;
						}
					}
					else if ( ELoadSceneType.LoadType_Index == data.scene_type )
					{
						// A null operation, from an unknown index or name, is only logged in debug
						// builds, and the loop moves on to the next entry.
						if ( UnityEngine.Debug.isDebugBuild )
						{
							UnityEngine.Debug.LogError( "Unknown sceneIndex : " + data.scene_index );
						}
					}
					else if ( UnityEngine.Debug.isDebugBuild )
					{
						UnityEngine.Debug.LogError( "Unknown sceneName : " + data.scene_name );
					}
				}
			}

			GameMgr.OnChangeScene_End();
		}

		OnTaskDone();
	}

	public override void Destory()
	{
		if ( sceneList != null )
		{
			sceneList.Clear();
			sceneList = null;
		}
	}

	public void AddSceneData( int sceneIndex, string localeKey = "" )
	{
		AddSceneData( new SLoadSceneData( sceneIndex, localeKey ) );
	}

	public void AddSceneData( string sceneName, string localeKey = "" )
	{
		AddSceneData( new SLoadSceneData( sceneName, localeKey ) );
	}

	public void AddSceneData( SLoadSceneData data )
	{
		if ( sceneList == null )
		{
			sceneList = new System.Collections.Generic.List<SLoadSceneData>();
		}

		sceneList.Add( data );
	}
}
