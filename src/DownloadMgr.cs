/// <summary>
/// 번들 다운로드 상태.
/// 모든 번들은 데이터 폴더에 있으므로 받을 것이 없다: 길이 확인과 준비가 끝난 상태, 진행도 100%.
/// </summary>
public class DownloadMgr
{
	static DownloadMgr _instance = null;

	public static DownloadMgr Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new DownloadMgr();
			}
			return _instance;
		}
	}

	// 받을 번들 크기 확인 끝
	public bool InitAssetLength { get { return 0 == AssetBundleManager.GetDownloadingCount(); } }
	// 다운로드 준비 끝
	public bool DownloadReady { get { return InitAssetLength; } }
	// 다운로드 시작됨
	public bool DownloadStart = false;
	// 다운로드 진행도 (0 ~ 1)
	public float _progried { get { return InitAssetLength ? 1f : 0f; } }
}
