/// <summary>
/// Checks the patch list and collects the bundles that must be downloaded.
/// </summary>
public sealed class LoadTask_PatchInit : LoadTask
{
	public LoadTask_PatchInit() : base( LoadTaskType.PatchInit )
	{
	}

	public override System.Collections.IEnumerator OnProcess()
	{
		AssetBundleManager.TryLoadIndispensable();

		while ( AssetBundleManager.IsTryRunning )
		{
			yield return null;
		}

		OnTaskDone();
	}

	public override void Destory()
	{
	}
}
