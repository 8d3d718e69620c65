using UnityEngine;

/// <summary>
/// 토스트 메시지 (잠깐 보였다 사라지는 알림).
/// </summary>
public class ToastManager
{
	// 토스트 표시 시간(초)
	public static float s_toastInterval = 2f;

	static ToastManager _instance = null;

	public static ToastManager Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new ToastManager();
			}
			return _instance;
		}
	}

	bool _isShow = false;

	// 보이고 있는 메시지
	public string message { get; private set; }

	public void Show(string _message)
	{
		message = _message;
		_isShow = true;
		Debug.Log("[Toast] " + _message);
	}

	public bool IsShow()
	{
		return _isShow;
	}

	public void Close()
	{
		_isShow = false;
	}
}
