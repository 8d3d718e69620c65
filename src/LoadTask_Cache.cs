using System.Collections.Generic;

/// <summary>
/// Loads the listed asset bundles ahead of use, one per frame.
/// </summary>
public sealed class LoadTask_Cache : LoadTask
{
	public List<string> bundleList;

	public LoadTask_Cache() : base( LoadTaskType.Cache )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		if ( bundleList != null )
		{
			for ( int i = 0; i < bundleList.Count; ++ i )
			{
				AssetBundleManager.LoadAssetBundle( bundleList[ i ] );

				// Progress rises per bundle. With four bundles it is 0.25, 0.5, 0.75, 1. A null or
				// empty list ends at once without setting progress.
				SetProgress( (float)( i + 1 ) / bundleList.Count );
				yield return null;
			}
		}

		OnTaskDone();
	}

	public override void Destory()
	{
		if ( bundleList != null )
		{
			bundleList.Clear();
			bundleList = null;
		}
	}

	public void AddBundle( string bundleName )
	{
		if ( bundleList == null )
		{
			bundleList = new List<string>();
		}

		bundleList.Add( bundleName );
	}
}
