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

	// =================
	// 
	void OnInputChanged(string _value) {
		_inputTextKey = _value;
		UpdateDestroyButtonState();
	}

	void UpdateDestroyButtonState() {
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
