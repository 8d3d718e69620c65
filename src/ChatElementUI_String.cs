using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public sealed class ChatElementUI_String : ChatElementUI {
  private LocalizeString    _localizeString;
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
    return ChatElementType.String;
  }

  /// <summary>
  /// Method : 초기화
  /// </summary>
  protected override void OnAwake() {
    // OnAwake caches the localize target once, so every later InitElement writes into that same
    // Text.
    _localizeString = GetComponent<LocalizeString>();
    if( null != _localizeString ) {
      _localizeString.RefreshFont();

      _localizeString.RefreshFont();

      // Without a LocalizeString, _textTarget stays null and InitElement returns without sizing.
      _textTarget = _localizeString.localizeTarget;

      SetFont( _textTarget );
    }
  }

  /// <summary>
  /// Method : 채팅 엘리먼트 초기
  /// </summary>
  protected override void InitElement() {
    // This also guards _localizeString, because _textTarget is set only when it exists.
    if( null == _textTarget ) {
      return;
    }

    _textTarget.color = chatElement.elementColor;

    // This text is literal and not a locale key; it is set before measuring, so preferredWidth
    // reflects the new string.
    _localizeString.SetCustomText( chatElement.GetString() );

    var width = _textTarget.preferredWidth;
    var height = _textTarget.preferredHeight;

    elementTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    elementTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, _textTarget.preferredHeight );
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
    return _textTarget;
  }
  #endregion
}
