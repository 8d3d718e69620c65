using UnityEngine;

[DisallowMultipleComponent]
public class CloseUI : MonoBehaviour {
  private System.Action   _notifyCloseButton;

  #region Method
  /// <summary>
  /// Set Event Close Button
  /// </summary>
  public void SetEventCloseButton( System.Action _func ) {
    // Only one callback is kept, and setting a new one replaces the old one.
    _notifyCloseButton = _func;
  }

  /// <summary>
  /// 윈도우 창 닫기
  /// </summary>
  public void OnEscapeFunc() {
    // The global escape runs first, and then the optional callback; both run on each click.
    GameMgr.OnEscapeFunc();

    if (null != _notifyCloseButton) {
      _notifyCloseButton();
    }
  }
  #endregion
}
