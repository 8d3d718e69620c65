/*
 * Lays out a message panel with a title, a description and one of three button groups holding one,
 * two or three buttons. InitText stores its arguments, fills the texts, shows the group for the
 * button type, labels the buttons from locale keys and grows the panel to fit the description.
 * Awake records the default panel and text sizes that AlignSize measures against. Each time the
 * panel is enabled, InitText runs again with the stored values 0.01 s later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//버튼 3개까지

public partial class MessageBoxUI : MonoBehaviour
{


    public Text titleText;
    public Text descText;

    public GameObject type_ok;
    public GameObject type_ok_cancel;
    public GameObject type_third_ok_cancel_desc;

    public Text onlyOkBtnText;

    public Text okBtnText;
    public Text cancelBtnText;

    public Text okthridBtnText;
    public Text cancelthridBtnText;
    public Text etcthridbtnText;

    /// <summary>
    /// Sizes and text position read in Awake; AlignSize treats them as the minimum layout.
    /// </summary>
    float _defaultTextHeight;
    float _defaultHeight;
    Vector2 _defaultTextPos;
    RectTransform _rectTransform;

    string _tempTitle;
    string _tempDesc;
    int _tempBtnType;
    string _tempOkBtnLocal;
    string _tempCancelBtnLocal;
    string _tempThridBtnLocal;

    /// <summary>
    /// Last shown button layout; AlignButtons skips work while it is unchanged, and ClearBtn sets
    /// it back to None so the next call shows a group again.
    /// </summary>
    MessageButtonType _type = MessageButtonType.None;

    /// <summary>
    /// Grows the panel and description by how far the text's preferred height exceeds its default,
    /// never going below the defaults. Example: default panel 300, text 100 and preferredHeight 160
    /// give gap 60, panel 360 and text 160; preferredHeight 80 keeps 300 and 100. The panel is
    /// recentred and the text returns to its saved position.
    /// </summary>
    void AlignSize()
    {
        if (null != _rectTransform && null != descText)
        {
            float gap = descText.preferredHeight - _defaultTextHeight;
            float height = 0 < gap ? _defaultHeight + gap : _defaultHeight;

            _rectTransform.sizeDelta = new Vector2(_rectTransform.sizeDelta.x, height);
            _rectTransform.anchoredPosition = Vector2.zero;

            float textHeight = 0 < gap ? _defaultTextHeight + gap : _defaultTextHeight;

            descText.rectTransform.sizeDelta = new Vector2(descText.rectTransform.sizeDelta.x, textHeight);
            descText.rectTransform.anchoredPosition = _defaultTextPos;
        }
    }

    void AlignButtons(MessageButtonType _btn_type)
    {
        if (_type != _btn_type)
        {
            _type = _btn_type;

            SetActiveButtonGroup(type_ok, false);
            SetActiveButtonGroup(type_ok_cancel, false);
            SetActiveButtonGroup(type_third_ok_cancel_desc, false);

            // Types not listed leave all three groups hidden; OK_CANCEL, YES_NO and ACCEPT_REFUSE
            // share one two-button group, and only the label keys tell them apart.
            switch (_btn_type)
            {
                case MessageButtonType.OK:
                    {
                        SetActiveButtonGroup(type_ok, true);
                    }break;

                case MessageButtonType.OK_CANCEL:
                case MessageButtonType.YES_NO:
                case MessageButtonType.ACCEPT_REFUSE:
                    {
                        SetActiveButtonGroup(type_ok_cancel, true);
                    }
                    break;

                case MessageButtonType.THIRD:
                    {
                        SetActiveButtonGroup(type_third_ok_cancel_desc, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Title, description, button layout and button labels (locale keys; an empty key keeps the
    /// prefab's label). The values are kept so the delayed align can apply them again.
    /// </summary>
    public void InitText(string _title, string _desc, int _btn_type, string _ok_btn_local, string _cancel_btn_local, string _thrid_btn_local)
    {
        _tempTitle = _title;
        _tempDesc = _desc;
        _tempBtnType = _btn_type;
        _tempOkBtnLocal = _ok_btn_local;
        _tempCancelBtnLocal = _cancel_btn_local;
        _tempThridBtnLocal = _thrid_btn_local;

        if (null != titleText)
        {
            titleText.text = _title;
        }
        if (null != descText)
        {
            descText.text = _desc;
        }

        AlignButtons((MessageButtonType)_btn_type);

        // The ok key labels the ok button in all three groups, and the cancel key labels both
        // cancel buttons.
        SetBtnText(onlyOkBtnText, _ok_btn_local);
        SetBtnText(okBtnText, _ok_btn_local);
        SetBtnText(cancelBtnText, _cancel_btn_local);
        SetBtnText(okthridBtnText, _ok_btn_local);
        SetBtnText(cancelthridBtnText, _cancel_btn_local);
        SetBtnText(etcthridbtnText, _thrid_btn_local);

        AlignSize();
    }

    void SetBtnText(Text _btn_text, string _local_key)
    {
        if (null != _btn_text && false == string.IsNullOrEmpty(_local_key))
        {
            _btn_text.text = LocalizeMgr.GetLocalizeString(_local_key);
        }
    }

    void SetActiveButtonGroup(GameObject group, bool bActive)
    {
        // SetActive is called only when the state actually changes.
        if ( null != group && group.activeSelf != bActive)
        {
            group.SetActive(bActive);
        }
    }

    public void ClearBtn()
    {
        SetActiveButtonGroup(type_ok, false);
        SetActiveButtonGroup(type_ok_cancel, false);
        SetActiveButtonGroup(type_third_ok_cancel_desc, false);

        _type = MessageButtonType.None;
    }

    /// <summary>
    /// Applies the stored arguments again after a short delay; before any InitText call they are
    /// the fields' default values.
    /// </summary>
    IEnumerator OnProcess_TryAlign()
    {
        yield return new WaitForSeconds(0.01f);
        InitText(_tempTitle, _tempDesc, _tempBtnType, _tempOkBtnLocal, _tempCancelBtnLocal, _tempThridBtnLocal);
    }

    void OnEnable()
    {
        StartCoroutine(OnProcess_TryAlign());
    }

    /// <summary>
    /// Default sizes are captured here, before AlignSize first changes them.
    /// </summary>
    void Awake()
    {
        if (null == _rectTransform)
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        if (null != _rectTransform)
        {
            _defaultHeight = _rectTransform.rect.height;
        }

        if(null != descText)
        {
            _defaultTextHeight = descText.rectTransform.rect.height;
            _defaultTextPos = descText.rectTransform.anchoredPosition;
        }

        AlignSize();
    }
}
