using ProtoBuf;
using ProtoDefine;
using UnityEngine;
using UnityEngine.UI;

public partial class ChatChannelPopup : MonoBehaviour
{
	/// <summary>
	/// Typed channel ID; every change re-runs the permission colour check.
	/// </summary>
	public InputField channelInputField;
	public LocalizeString placeholderText;
	public Image permissionImg;
	public Color validPermissionColor;
	public Color invalidPermissionColor;

	public void Open()
	{
		if (this.gameObject.activeSelf == false)
		{
			this.gameObject.SetActive(true);
		}
	}

	public void Close()
	{
		if (this.gameObject.activeSelf == true)
		{
			this.gameObject.SetActive(false);
		}
	}

	private void Awake()
	{
		if (null != this.placeholderText)
		{
			// The placeholder shows the channel ID range from 1 to 999.
			this.placeholderText.SetLocaleKey("ui_chat_channel_placeholder", new string[]{ 1.ToString(), 999.ToString() });
		}

		if (null != this.channelInputField)
		{
			this.channelInputField.onValueChange.AddListener((string _channel_id) => { this.RecvChannelID(_channel_id); });
		}
	}

	private void OnEnable()
	{
		// Escape handlers are pushed here and popped in OnDisable, so Escape closes this popup
		// only while it is shown.
		GameMgr.PushEscapeFunc(OnEscapeProcess);

		if (null != this.channelInputField)
		{
			// Cleared on each open, so the permission colour starts from an empty field.
			this.channelInputField.text = string.Empty;
		}

		this.UpdatePermissionColor();
	}
	private void OnDisable()
	{
		GameMgr.PopEscapeFunc(OnEscapeProcess);
	}

	private void OnEscapeProcess()
	{
		Close();
	}

	private void RecvChannelID(string _channel_id)
	{
		this.UpdatePermissionColor();
	}

	private void SetChannelPermission(bool _is_valid)
	{
		if (null != this.permissionImg)
		{
			this.permissionImg.color = (_is_valid) ? this.validPermissionColor : this.invalidPermissionColor;
		}
	}

	private void SetVisiblePermissionImage(bool _is_on)
	{
		if (null != this.permissionImg && this.permissionImg.enabled != _is_on)
		{
			this.permissionImg.enabled = _is_on;
		}
	}
}
