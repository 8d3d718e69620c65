using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LocalizeString))]
public sealed class ChatElementUI_UseItem : ChatElementUI {
  private LocalizeString      _localizeString;
  private Text                 _textTarget;

  #region Method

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
    return ChatElementType.UseItem;
  }

  /// <summary>
  /// Method : 초기화
  /// </summary>
  protected override void OnAwake() {
    // OnAwake takes the Text on this object, but InitElement replaces it with the LocalizeString
    // target.
    _textTarget = GetComponent<Text>();
    SetFont(_textTarget);
  }

  /// <summary>
  /// Method : 채팅 엘리먼트 초기
  /// </summary>
  protected override void InitElement() {
    _localizeString = GetComponent<LocalizeString>();
    if( null != _localizeString ) {
      // Unlike the other localized elements, neither font nor locale is refreshed here before the
      // text is measured.
      _localizeString.SetLocaleKey( chatElement.GetString() );

      _textTarget = _localizeString.localizeTarget;
      if( null != _textTarget ) {
        _textTarget.color = chatElement.elementColor;

        // The element is sized to the target's preferred size at this moment.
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
