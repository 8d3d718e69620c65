using UnityEngine;
using UnityEngine.UI;

public partial class GuildSub_DestroyGuild : GuildSubWindow {

	// =================
	public Text		sampleText;
	public InputField	inputField;
	public Button		acceptDestroyButton;

	// =================
	// initialize
	protected override void Init() {
		// Refresh runs before the listener is added, so it does not trigger OnInputChanged.
		Refresh();

		if(null != inputField) {
			// Fires on end of edit, not on each keystroke.
			inputField.onEndEdit.AddListener(OnInputChanged);
		}
	}

	/// <summary>
	/// Removing here stops listeners stacking up over repeated opens.
	/// </summary>
	protected override void Clear() {
		if(null != inputField) {
			inputField.onEndEdit.RemoveListener(OnInputChanged);
		}
	}

	// ==================
	// click
	public void OnClick_Close() {
		Close();
	}

	/// <summary>
	/// The accept button, live once the guild's name is typed, asks to disband my guild.
	/// </summary>
	public void OnClick_Destroy() {
		GuildMgr.Instance.TryGuildDestroy(false);
		Close();
	}

	// =================
	// 
	void OnInputChanged(string _value) {
		_inputTextKey = _value;
		UpdateDestroyButtonState();
	}

	void UpdateDestroyButtonState() {
		if(null != acceptDestroyButton) {
			acceptDestroyButton.interactable = IsAble_Destroy();
		}
	}

	/// <summary>
	/// The guild's own name is the text to type; the input starts empty.
	/// </summary>
	void Refresh() {
		MyGuildInfo _my_guild = GuildMgr.Instance.myGuildInfo;
		_destroyTextKey = (null != _my_guild) ? _my_guild.guildName : string.Empty;
		_inputTextKey = string.Empty;

		if(null != sampleText) {
			sampleText.text = _destroyTextKey;
		}

		if(null != inputField) {
			inputField.text = string.Empty;
		}

		UpdateDestroyButtonState();
	}

	/// <summary>
	/// Destroy is allowed only when the typed text matches the key exactly, case included.
	/// </summary>
	bool IsAble_Destroy() {
		return _destroyTextKey.Equals(_inputTextKey);
	}

	string		_destroyTextKey = string.Empty;
	string		_inputTextKey = string.Empty;
}
