using System.Collections.Generic;
using UnityEngine;

public class ElementUI : MonoBehaviour {
  public List<GameObject> elementList;

  GDE_ActorElement _curElement = GDE_ActorElement.None;

  #region Method
  /// <summary>
  /// Method : 속성 설정
  /// </summary>
  /// <param name="eElemType">속성 Type</param>
  public void SetElement(GDE_ActorElement eElemType)
  {
    // Setting the same type again does nothing; this avoids clearing and showing the same object
    // again.
    if (_curElement != eElemType)
    {
      Clear();

      // An out-of-range type is still stored, so every marker stays hidden until the type changes.
      _curElement = eElemType;

      // Only values 0 to 4 index elementList; the list needs at least five entries, in enum order.
      if (IsValidElementType(eElemType))
      {
        elementList[(int)eElemType].SetActive(true);
      }
    }
  }

  /// <summary>
  /// 속성 연출 초기화 함수
  /// </summary>
  private void Clear()
  {
    for (int i = 0; i < elementList.Count; i++)
    {
      elementList[i].SetActive(false);
    }
  }

  /// <summary>
  /// Method : 올바른 속성 타입인지 체크
  /// </summary>
  /// <param name="eElemType">속성 타입</param>
  /// <returns>올바른 속성 타입이면 true</returns>
  private bool IsValidElementType(GDE_ActorElement eElemType)
  {
    if ((int)eElemType>-1 && (int)eElemType < 5)
    {
      return true;
    }
    return false;
  }
  #endregion
}
