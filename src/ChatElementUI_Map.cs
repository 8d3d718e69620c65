using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed partial class ChatElementUI_Map : ChatElementUI, IPointerClickHandler {
  public LocalizeString localizeString;
  private Text                 _textTarget;

  #region Method

  /// <summary>
  /// A map link opens the adventure window.
  /// </summary>
  public void OnPointerClick( PointerEventData eventData ) {
    UIMgr.OpenWindow( WindowType.adventure );
  }

  // - Private
  /// <summary>
  /// Method : 우측 오프셋값
  /// </summary>
  /// <returns>우측 오프셋값</returns>
  public override float GetOffset_Right() {
    return 0.0f;
  }

  /// <summary>
  /// Method : 채팅 UI 엘리먼트 타입 반환
  /// </summary>
  /// <returns>채팅 UI 엘리먼트 타입</returns>
  protected override ChatElementType GetFixedElementType() {
    return ChatElementType.Map;
  }

  /// <summary>
  /// Method : 초기화
  /// </summary>
  protected override void OnAwake() {
  }

  /// <summary>
  /// Method : 채팅 엘리먼트 초기
  /// </summary>
  protected override void InitElement() {
    // Without a LocalizeString the element keeps its prefab size and _textTarget stays null, so
    // UpdateSize and GetText get null.
    if( null != localizeString ) {
      // The chat string is used as a locale key here, not shown as literal text.
      localizeString.SetLocaleKey( chatElement.GetString() );

      // Font and locale are refreshed before reading preferredWidth, so the size is measured on
      // the final localized text.
      localizeString.RefreshFont();
      localizeString.RefreshLocale();

      _textTarget = localizeString.localizeTarget;
      if( null != _textTarget ) {
        _textTarget.color = chatElement.elementColor;

        // The element is sized to the text's preferred size, so a longer localized name widens the
        // chat line.
        var width = _textTarget.preferredWidth;
        elementTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, width );
        elementTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, _textTarget.preferredHeight );
      }
    }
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
    SetSizeFromTarget( _textTarget );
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
