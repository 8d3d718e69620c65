/*
 * Lets the player enter a new nickname, have the account manager check it, then change it. Before
 * opening, the caller fills the static data with the change type and, for a mail, its serial.
 * Opening resets the field, shows the button for that change type and subscribes to the manager's
 * check and change events, which closing removes. Editing the field clears the check and ending an
 * edit asks for a new one. A usable result with the toggle on enables the button, and a completed
 * change closes the window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class SubWindow_ChangeNickName : SubWindow {
    /// <summary>
    /// Change type and mail serial for the next opening; Clear sets the type to none and the serial
    /// to 0.
    /// </summary>
    public struct NickNameInfo {
        public NickNameType changeType;
        public ulong serialID; // mail 

        public void SetData(NickNameType _change_type, ulong _serial_id) {
            changeType = _change_type;
            serialID = _serial_id;
        }

        public void Clear() {
            changeType = NickNameType.none;
            serialID = 0;
        }
    }

    public static SubWindow_ChangeNickName.NickNameInfo data;

    public Text priceText;
    public Text curNickNameText;
    public InputField inputNickName;
    public Toggle toggle;
    public Image priceImage;
    public SpriteList priceTypeSpriteList;
    public Button[] changeBtnArray;

    /// <summary>
    /// The visible button for the current change type; OnValueChanged and ChangedNickNameText
    /// switch its interactable state.
    /// </summary>
    private Button _changeButton;

    /// <summary>
    /// True only between a usable check result and the next edit of the field; OnClickChange sends
    /// nothing while it is false.
    /// </summary>
    private bool _isCheckNickName;

    protected override SubWindowType GetWindowType() {
        return SubWindowType.changeNickName;
    }

    protected override void InitWindow() {
    }

    protected override IEnumerator OnProcess_Open() {
        InitText();

        InitBtn();

        if (null != toggle) {
            // The toggle starts on only for a mail change.
            toggle.isOn = data.changeType == NickNameType.mail ? true : false;
        }

        if (null != inputNickName) {
            inputNickName.onValueChange.AddListener(ChangedNickNameText);
            inputNickName.onEndEdit.AddListener(ChangedNickName);
        }

        AccountMgr.eventCheckNickName += OnCheckNickName;
        AccountMgr.eventChangedNickName += OnChangedNickName;
        yield return null;
    }

    /// <summary>
    /// Removes what OnProcess_Open subscribes.
    /// </summary>
    protected override IEnumerator OnProcess_Close() {
        AccountMgr.eventCheckNickName -= OnCheckNickName;
        AccountMgr.eventChangedNickName -= OnChangedNickName;
        yield return null;
    }

    /// <summary>
    /// With the toggle off the button is disabled. With the toggle on, the button is enabled only
    /// after a usable check and is otherwise left as it was.
    /// </summary>
    public void OnValueChanged() {
        if (null == _changeButton) {
            return;
        }

        if (toggle.isOn) {
            if (_isCheckNickName) {
                _changeButton.interactable = true;
            }
        } else {
            _changeButton.interactable = false;
        }
    }

    private void InitBtn() {
        CloseBtn();

        // The button index is the change type's value minus one, so a value of 1 picks the first
        // button. A value outside the array shows no button and keeps the previous _changeButton.
        int changeTypeIndex = (int)data.changeType - 1;
        if (0 <= changeTypeIndex && changeTypeIndex < changeBtnArray.Length) {
            if (null != changeBtnArray[changeTypeIndex]) {
                UIMgr.SetActive(changeBtnArray[changeTypeIndex].transform.parent.gameObject, true);
                _changeButton = changeBtnArray[changeTypeIndex];
            }
        }
    }

    private void CloseBtn() {
        for (int i = 0, iCount = changeBtnArray.Length; i < iCount; ++i) {
            if (null != changeBtnArray[i]) {
                UIMgr.SetActive(changeBtnArray[i].transform.parent.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Shows the current name and an empty field that still has to pass the check.
    /// </summary>
    private void InitText() {
        _isCheckNickName = false;

        if (null != curNickNameText) {
            curNickNameText.text = AccountMgr.Instance.nickName;
        }

        if (null != inputNickName) {
            inputNickName.text = string.Empty;
        }
    }

    /// <summary>
    /// A name whose editing ends is sent to be checked.
    /// </summary>
    private void ChangedNickName(string _nick_name) {
        if (false == string.IsNullOrEmpty(_nick_name)) {
            AccountMgr.Instance.TryCheckNickName(_nick_name);
        }
    }

    private void OnCheckNickName(bool _is_usable) {
        _isCheckNickName = _is_usable;
        OnValueChanged();
    }

    private void OnChangedNickName(string _nick_name) {
        CloseWindow();
    }

    /// <summary>
    /// Change button: the checked name replaces the current one, paid as the change type says.
    /// </summary>
    public void OnClickChange() {
        if (_isCheckNickName) {
            AccountMgr.Instance.TryChangeNickName(inputNickName.text, data.changeType, data.serialID);
        }
    }

    private void ChangedNickNameText(string _changed_name) {
        if (_isCheckNickName == true) {
            _isCheckNickName = false;
            if (null != _changeButton) {
                _changeButton.interactable = false;
            }
        }
    }
}
