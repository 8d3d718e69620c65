/*
 * Opens the device's on-screen keyboard when the attached InputField is pressed, and copies the
 * keyboard's text into the field every frame while the keyboard stays open. The placeholder shown
 * is the localized text for LocalKeyPlaceHold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class InputFieldKeyboard : MonoBehaviour, IPointerDownHandler
{
    [TextArea(4, 8)]
    public string LocalKeyPlaceHold;
    
    private InputField _InputField;
    
    private TouchScreenKeyboard mKeyboard;

    void OnEnable ()
    {
       
        // The field is looked up once; if this object has no InputField, presses are ignored.
        if (null == _InputField)
            _InputField = GetComponent<InputField>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (null == _InputField)
            return;

        mKeyboard = TouchScreenKeyboard.Open(_InputField.text, TouchScreenKeyboardType.Default, false, false, false, false, LocalizeMgr.GetLocalizeString(LocalKeyPlaceHold));
    }

    void Update()
    {
        // The keyboard's text goes into the field while the keyboard is open.
        if (null != mKeyboard && mKeyboard.active)
            _InputField.text = mKeyboard.text;
    }

}
