/*
 * Clears the stored code and the input field each time the panel is enabled, and again on cancel,
 * which hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine;

public class OptionUI_Coupon : MonoBehaviour
{
	public InputField CouponInputField;

	string _code = string.Empty;

	void OnEnable()
	{
		_code = string.Empty;
		if (null != CouponInputField)
		{
			CouponInputField.text = string.Empty;
		}
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// 취소
	/// </summary>
	public void OnClickCancel()
	{
		Close();
	}

	void Close()
	{
		_code = string.Empty;
		gameObject.SetActive(false);
	}
}
