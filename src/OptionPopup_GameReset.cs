using System;

using ProtoDefine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reset confirmation: the reset button turns interactable only when the typed code matches the
/// displayed random code.
/// </summary>
public class OptionPopup_GameReset : MonoBehaviour
{
	public Text captchaText;
	public InputField captchaInputField;
	public Button acceptResetButton;
	ObscuredString _captchaOrg = null;

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	void Awake()
	{
		if (null != captchaInputField)
		{
			// Every edit re-checks the code, so the button follows the input as it is typed.
			captchaInputField.onValueChange.AddListener((string _value) =>
			{
				OnValueChange(_value);
			});
		}
	}

	// 팝업이 열릴 때마다 새 캡차
	void OnEnable()
	{
		ReflashCaptcha();
	}

	/// <summary>
	/// 게임 리셋: 저장된 계정과 설정을 지우고 다시 시작한다 (다음 로그인은 새 계정)
	/// </summary>
	public void OnClick_AcceptReset()
	{
		DataStorage.Manager.Reset(true);
		LoadScene.GotoRestart();
	}

	void OnValueChange(string _value)
	{
		UpdateResetButtonState();
	}

	/// <summary>
	/// 게임 리셋 캡차 기입 확인용 객체 갱신
	/// </summary>
	void ReflashCaptcha()
	{
		// Example: 4207 is stored as "004207" for matching and shown as "0 0 4 2 0 7", so the user
		// types the digits without spaces.
		int _random = UnityEngine.Random.Range(0, 999999);
		_captchaOrg = string.Format("{0,6:000000}", _random);

		if (null != captchaText)
		{
			captchaText.text = string.Format("{0,6:0 0 0 0 0 0}", _random);
		}

		if (null != captchaInputField)
		{
			// Clears old input, so a new code never starts out matching.
			captchaInputField.text = string.Empty;
		}

		UpdateResetButtonState();
	}

	bool CheckInputGaptcha()
	{
		if (null != captchaInputField)
		{
			string _orginalCode = (string)_captchaOrg;

			// 보안 문제로 공백 입력시 true 값으로 반환되 버그성 현상 발견.
			if ( _orginalCode.Length > 0 && captchaInputField.text == _orginalCode)
			{
				return true;
			}
		}

		return false;
	}

	void UpdateResetButtonState()
	{
		if (null != acceptResetButton)
		{
			acceptResetButton.interactable = CheckInputGaptcha();
		}
	}
}
