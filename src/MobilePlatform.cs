using UnityEngine;

/// <summary>
/// 모바일 플랫폼 기능.
/// </summary>
public class MobilePlatform
{
	static MobilePlatform _instance = null;

	public static MobilePlatform Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new MobilePlatform();
			}
			return _instance;
		}
	}

	// 로고 영상을 보이게 한다
	public void LogoVidoeClipVisible()
	{
		if (null != SystemMgr.Instance.LogoViewClipAD)
		{
			SystemMgr.Instance.LogoViewClipAD.gameObject.SetActive(true);
		}
	}
}
