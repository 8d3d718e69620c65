/// <summary>
/// Loads a list of scenes synchronously as one load task, by build index or by name, and calls
/// OnTaskDone even when nothing was loaded. AddSceneData creates the list on first use; Destory
/// clears and drops it.
/// </summary>
public sealed class LoadTask_Scene : LoadTask
{
	public System.Collections.Generic.List< SLoadSceneData > sceneList;

	public LoadTask_Scene() : base( LoadTaskType.Scene )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		if ( sceneList != null && sceneList.Count > 0 )
		{
			GameMgr.OnChangeScene_Begin();

			int loadSceneCount = sceneList.Count;

			for ( int i = 0; i < loadSceneCount; ++ i )
			{
				SLoadSceneData data = sceneList[ i ];

				if ( ELoadSceneType.LoadType_None != data.scene_type )
				{
					SetDescription_Locale( data.localeKey_desc );

					// Only list index 0 replaces the loaded scenes. If the first entry is
					// LoadType_None, no replacing load happens and the later entries load
					// additively on top.
					if ( 0 == i )
					{
						if ( ELoadSceneType.LoadType_Index == data.scene_type )
						{
							UnityEngine.Application.LoadLevel( data.scene_index );
						}
						else
						{
							UnityEngine.Application.LoadLevel( data.scene_name );
						}
					}
					else
					{
						if ( ELoadSceneType.LoadType_Index == data.scene_type )
						{
							UnityEngine.Application.LoadLevelAdditive( data.scene_index );
						}
						else
						{
							UnityEngine.Application.LoadLevelAdditive( data.scene_name );
						}
					}

					// Progress counts entries, so with 4 entries the second one sets 2/4 = 0.5.
					// None entries skip both this step and the frame yield.
					SetProgress((float)( i + 1 ) / (float)loadSceneCount);

					yield return null;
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
