using System;
using UnityEngine;

/// <summary>
/// Opens the UI's message box (MessageBox, its default box) with localized text. A message named by
/// its action code (ActionCode) reads the key "msgbox_&lt;code&gt;".
/// </summary>
public class Helper_MsgBox
{
    public Helper_MsgBox()
    {
    }

    // 확인 하나 : 알림
    public static void ShowMsg(int _action_code)
    {
        Show(string.Empty, GetMessageKey(_action_code), MessageButtonType.OK, null, true);
    }

    // 확인 / 취소 : 결과는 _result_func(확인 여부)
    public static void ShowAsk(int _action_code, Action<bool> _result_func, bool _is_escape)
    {
        Show(string.Empty, GetMessageKey(_action_code), MessageButtonType.OK_CANCEL, _result_func, _is_escape);
    }

    // 확인 / 취소 : 문구 키로 묻는다
    public static void ShowAsk(string _desc_key, Action<bool> _result_func, bool _is_escape)
    {
        Show(string.Empty, _desc_key, MessageButtonType.OK_CANCEL, _result_func, _is_escape);
    }

    // 확인 하나 : 문구 키와 인자로 알림
    public static void ShowMsg(string _desc_key, params string[] _params)
    {
        Show(string.Empty, _desc_key, MessageButtonType.OK, null, true, _params);
    }

    // 아직 열리지 않은 내용 알림
    public static void Show_UpdateSchedule(string _title_key)
    {
        Show(_title_key, "ui_update_schedule", MessageButtonType.OK, null, true);
    }

    static string GetMessageKey(int _action_code)
    {
        return "msgbox_" + _action_code.ToString();
    }

    static void Show(string _title_key, string _desc_key, MessageButtonType _btn_type, Action<bool> _result_func, bool _is_escape, params string[] _params)
    {
        string title = string.IsNullOrEmpty(_title_key) ? string.Empty : LocalizeMgr.GetLocalizeString(_title_key);
        ShowText(title, LocalizeMgr.GetLocalizeString(_desc_key, _params), _btn_type, _result_func, _is_escape);
    }

    /// <summary>
    /// The default box with texts already localized.
    /// </summary>
    public static void ShowText(string _title, string _desc, MessageButtonType _btn_type, Action<bool> _result_func, bool _is_escape)
    {
        MessageBox box = MessageBox.Instance;
        if (null == box || null == box.messageDefault)
        {
            return;
        }

        UIMgr.SetActive(box.gameObject, true);
        box.SetResultFunction(_result_func);
        box.SetEscape(_is_escape);

        MessageBoxInfo_Default info = new MessageBoxInfo_Default(_title, _desc, (int)_btn_type);
        UIMgr.SetActive(box.messageDefault.gameObject, true);
        box.messageDefault.Init(ref info);
    }
}
