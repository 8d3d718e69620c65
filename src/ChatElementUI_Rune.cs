/*
 * Renders a rune link inside a chat line as the localized rune name, its grade number, a grade
 * image and a spacer text, and clicking it opens the rune tooltip for that rune. OnAwake takes a
 * Text from the same object. InitElement then replaces that Text with the localized target and
 * sizes both the element and this object from the four parts. UpdateSize and GetText work from
 * whichever Text was stored last.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed partial class ChatElementUI_Rune : ChatElementUI, IPointerClickHandler {

  public LocalizeString TargetLocalizeString;
  public Text           GradeText;
  public Image          GradeImage;
  public Text           TextDummy;
  private ChatElement_Rune _element;
  private Text      _textTarget;

  #region Method

  // - Private
  /// <summary>
  /// Method : 우측 오프셋값
  /// </summary>
  /// <returns>우측 오프셋값</returns>
  /// <summary>
  /// Shows the linked rune in the rune tooltip.
  /// </summary>
  public void OnPointerClick( PointerEventData eventData ) {
    // The as cast yields null for any other element type, so such a click, or one on a rune
    // element without rune data, does nothing; the tooltip data is filled in before the sub window
    // is opened.
    ChatElement_Rune element = chatElement as ChatElement_Rune;
    if( null != element && null != element.runeScript ) {
      SubWindow_RuneInfoTooltip.data.SetData( element.runeScript, element._RuneAbilityInfo, true );
      UIMgr.OpenSubWindow( SubWindowType.runeTooltip );
    }
  }

  public override float GetOffset_Right() {
    return  0.0f;
  }

  /// <summary>
  /// Method : 채팅 UI 엘리먼트 타입 반환
  /// </summary>
  /// <returns>채팅 UI 엘리먼트 타입</returns>
  protected override ChatElementType GetFixedElementType() {
    return  ChatElementType.Rune;
  }

  /// <summary>
  /// Method : 초기화
  /// </summary>
  protected override void OnAwake() {
    _textTarget = GetComponent<Text>();
    SetFont(_textTarget);
  }

  /// <summary>
  /// Method : 채팅 엘리먼트 초기
  /// </summary>
  protected override void InitElement() {
    if( null == GradeText ) {
      return;
    }

    if ( null == TargetLocalizeString) {
      return;
    }

    InitElemntTextSize();

    InitRectSizeValue();
  }

  private void InitElemntTextSize() {
    TargetLocalizeString.SetLocaleKey( chatElement.GetString() );
    TargetLocalizeString.RefreshFont();
    TargetLocalizeString.RefreshLocale();

    // Unlike the click handler this is a direct cast, so InitElement expects the element to be a
    // ChatElement_Rune.
    _element = (ChatElement_Rune)chatElement;

    if( null != _element.runeScript) {
      GradeText.text = _element.runeScript.RuneGrade.ToString();
    }

    _textTarget = TargetLocalizeString.localizeTarget;
    if (null == _textTarget) {
      return;
    }

    _textTarget.color = chatElement.elementColor;

    RectTransform rectTarget = _textTarget.rectTransform;
    rectTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _textTarget.preferredWidth);
    rectTarget.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _textTarget.preferredHeight);

    // The element's width is the sum of the four parts' preferred widths, e.g. name 120 + grade 20
    // + spacer 8 + image 24 = 172. The vertical size is given the current sizeDelta.y, so it does
    // not follow the text height.
    float width = (_textTarget.preferredWidth + GradeText.preferredWidth + TextDummy.preferredWidth+ GradeImage.preferredWidth);
    elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, elementTransform.sizeDelta.y );
  }

  private void InitRectSizeValue() {
    RectTransform rectTarget = GetComponent<RectTransform>();

    // The same four-part sum is written to this object's own RectTransform width, and its current
    // sizeDelta.y is kept.
    float width = (_textTarget.preferredWidth + GradeText.preferredWidth + GradeImage.preferredWidth+ TextDummy.preferredWidth);
    rectTarget.sizeDelta = new Vector2(width, rectTarget.sizeDelta.y);
  }

  /// <summary>
  /// Method : 채팅 엘리먼트 정리
  /// </summary>
  protected override void ClearElement() {
  }

  /// <summary>
  /// Method : 크기 설정
  /// </summary>
  protected override void UpdateSize() {
    SetSizeFromTarget(_textTarget);
  }

  /// <summary>
  /// Method : 텍스트 정보 반환
  /// </summary>
  /// <returns>텍스트 정보 [없으면 Null]</returns>
  public override Text GetText() {
    return null == _textTarget ? null : _textTarget;
  }
  #endregion
}
