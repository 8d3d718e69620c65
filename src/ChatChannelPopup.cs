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

	/// <summary>
	/// Enter button: moves to the typed channel in the chat language the player uses.
	/// </summary>
	public void OnClickEnter()
	{
		OnEnterChannel(DataStorage.Option_ChatLanguage.useChatLanguage);
	}

	/// <summary>
	/// Moves the account to the typed channel in the language; without a valid channel typed it
	/// stays in its channel, in the language.
	/// </summary>
	public void OnEnterChannel(LanguageType _type)
	{
		int channelID;
		if (false == TryGetChannelID(out channelID))
		{
			channelID = ChatDataMgr.Instance.channelID;
		}

		ChatNetworkMgr.client.SendChannelMove((ulong)channelID, _type.ToString());
		Close();
	}

	private bool TryGetChannelID(out int _channel_id)
	{
		_channel_id = 0;
		return null != this.channelInputField &&
			int.TryParse(this.channelInputField.text, out _channel_id) &&
			ChatConst.MIN_CHANNEL_ID <= _channel_id && _channel_id <= ChatConst.MAX_CHANNEL_ID;
	}

	/// <summary>
	/// The mark shows once something is typed, coloured by whether it names a channel.
	/// </summary>
	private void UpdatePermissionColor()
	{
		int channelID;
		SetChannelPermission(TryGetChannelID(out channelID));
		SetVisiblePermissionImage(null != this.channelInputField && false == string.IsNullOrEmpty(this.channelInputField.text));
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
