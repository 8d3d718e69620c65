using System;
using UnityEngine;

/// <summary>
/// 시스템 메시지 박스 (번들 UI 가 준비되기 전에도 쓰는 알림).
/// </summary>
public class SystemMessageManager
{
	public enum EMessageBoxTpye
	{
		OK,
		YesNo,
	}

	static SystemMessageManager _instance = null;

	public static SystemMessageManager Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new SystemMessageManager();
			}
			return _instance;
		}
	}

	// 열린 메시지 박스의 결과 함수
	Action<bool> _notifyResult = null;

	public void ShowMessageBox(string _msg, string _title = "", Action<bool> _result_func = null, EMessageBoxTpye _type = EMessageBoxTpye.OK)
	{
		_notifyResult = _result_func;

		Debug.LogWarning(string.Format("[MessageBox:{0}] {1} {2}", _type, _title, _msg));

		// UI 메시지 박스(기본 박스)로 보여주고, 그 버튼이 OnClickButton 으로 온다
		Helper_MsgBox.ShowText(_title, _msg, EMessageBoxTpye.YesNo == _type ? MessageButtonType.YES_NO : MessageButtonType.OK, OnClickButton, true);
	}

	/// <summary>
	/// 메시지 박스 버튼 (OK/Yes = true)
	/// </summary>
	public void OnClickButton(bool _is_ok)
	{
		Action<bool> notify = _notifyResult;
		_notifyResult = null;

		if (null != notify)
		{
			notify(_is_ok);
		}
	}

	public string GetLocalizeString(string _key)
	{
		return LocalizeMgr.GetLocalizeString(_key);
	}
}
