/// <summary>
/// Waits until the collected bundles are downloaded; progress follows the bundles left.
/// </summary>
public sealed class LoadTask_PatchLoad : LoadTask
{
	public LoadTask_PatchLoad() : base( LoadTaskType.PatchLoad )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		int totalCount = AssetBundleManager.GetDownloadingCount();

		DownloadMgr.Instance.DownloadStart = true;

		while ( 0 < AssetBundleManager.GetDownloadingCount() )
		{
			SetProgress( 1f - (float)AssetBundleManager.GetDownloadingCount() / totalCount );
			yield return null;
		}

		DownloadMgr.Instance.DownloadStart = false;

		OnTaskDone();
	}

	public override void Destory()
	{
	}
}
