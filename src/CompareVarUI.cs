using UnityEngine;

public class CompareVarUI : MonoBehaviour {   
  public CompareVariableData upVar;
  public CompareVariableData downVar;

  /// <summary>
  /// 시작 결과값과 목표 결과 값을 비교후 차이값 표시
  /// </summary>
  /// <param name="_start_var">기준값</param>
  /// <param name="_goal_var">비교값</param>
  public void SetVariable( int _start_var, int _goal_var ) {
    // Example: start 120, goal 100 gives -20, so the down marker shows "-20" with its sign kept.
    var var = _goal_var - _start_var;
    if( 0 < var ) {
      SetVariable_Up( var );
    }
    else if( 0 > var ) {
      SetVariable_Down( var );
    }
    else {
      HideVariable();
    }
  }

  /// <summary>
  /// 올라간 수치 표시
  /// </summary>
  /// <param name="_val">수치</param>
  public void SetVariable_Up( int _val ) {
    // The other marker is hidden first, so at most one of the two is shown.
    SetVisible_VarObj( false, ref downVar );
    SetVisible_VarObj( true, ref upVar );
    SetVariable( _val, ref upVar );
  }

  /// <summary>
  /// 내려간 수치 표시
  /// </summary>
  /// <param name="_val">수치</param>
  public void SetVariable_Down( int _val ) {
    SetVisible_VarObj( false, ref upVar );
    SetVisible_VarObj( true, ref downVar );
    SetVariable( _val, ref downVar );
  }

  /// <summary>
  /// 변경 수치 숨김
  /// </summary>
  public void HideVariable() {
    SetVisible_VarObj( false, ref upVar );
    SetVisible_VarObj( false, ref downVar );
  }

  #region MonoBehaviour
  private void Awake() {
    // Both markers start hidden until a value is set.
    HideVariable();
  }
  #endregion

  #region Function
  /// <summary>
  /// 변경차이를 보여줄 오브젝트 보여짐 여부 지정
  /// </summary>
  /// <param name="_visible">보여짐 여부</param>
  /// <param name="_data">표시 대상 데이터</param>
  private void SetVisible_VarObj( bool _visible, ref CompareVariableData _data ) {
    // CompareVariableData is passed by ref; a missing parentObj or varText is skipped without
    // error.
    if( null != _data.parentObj ) {
      _data.parentObj.SetActive( _visible );
    }
  }

  /// <summary>
  /// 변경차이값 표시
  /// </summary>
  /// <param name="_val">변경 차이값</param>
  /// <param name="_data">표시 대상 데이터</param>
  private void SetVariable( int _val, ref CompareVariableData _data ) {
    if( null != _data.varText ) {
      _data.varText.text = _val.ToString();
    }
  }
  #endregion
}
