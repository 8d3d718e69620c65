/// <summary>
/// 시스템 설정.
/// </summary>
public class SystemMgr
{
	static SystemMgr _instance = null;

	public static SystemMgr Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new SystemMgr();
			}
			return _instance;
		}
	}

	// 로고 광고 영상 (없으면 로고 페이드)
	public MediaPlayerCtrl LogoViewClipAD = null;

	// 로비에 중복 로그인 상태
	public bool NetIsUniqueLoginLobby = false;
}
