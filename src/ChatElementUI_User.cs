using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public sealed partial class ChatElementUI_User : ChatElementUI, IPointerClickHandler {
  private Text                 _textTarget;

  #region Method

  /// <summary>
  /// Shows the user's info popup.
  /// </summary>
  public void OnPointerClick( PointerEventData eventData ) {
    ChatElement_User element = chatElement as ChatElement_User;
    if( null != element ) {
      SubWindow_User.InitUser( element.accountID, element.nickName, element.guildName, element.level, element.profileActorID, element.pvpGrade );
      UIMgr.OpenSubWindow( SubWindowType.user );
    }
  }

  // - Private
  /// <summary>
  /// Method : 우측 오프셋값
  /// </summary>
  /// <returns>우측 오프셋값</returns>
  public override float GetOffset_Right() {
    // Only user name elements have a 10-unit gap on their right; the other elements shown return
    // 0.
    return 10.0f;
  }

  /// <summary>
  /// Method : 채팅 UI 엘리먼트 타입 반환
  /// </summary>
  /// <returns>채팅 UI 엘리먼트 타입</returns>
  protected override ChatElementType GetFixedElementType() {
    return ChatElementType.User;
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
    // The Text is fetched again, so init works even if OnAwake has not run.
    _textTarget = GetComponent<Text>();
    if( null != _textTarget ) {
      // Guild opponent color wins over guild event color, and the element's own color is used only
      // when neither flag is set.
      _textTarget.color = chatElement.IsGuildOpponent ? chatElement.DEF_COLOR_OPPONENT :
                          chatElement.IsGuildEventMsg ? chatElement.DEF_COLOR_GUILDEVENT :
                          chatElement.elementColor;
      // The name is written before measuring, so the preferred size fits this name.
      _textTarget.text = chatElement.GetString();

      var width = _textTarget.preferredWidth;
      elementTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, width );
      elementTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, _textTarget.preferredHeight );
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
