using UnityEngine;

public class BattleOption : MonoBehaviour
{
    public GameObject MacroGameObject;

    public GameObject PauseOptionGameObject;    //일시정지 버튼 옵션 게임 오브젝트


    /// <summary>
    /// 매크로 및 일시정지 옵션 오브젝트 비활성화
    /// </summary>
    void Clear()
    {
        // Both option objects are hidden on disable so they start closed next time.
        if (null != MacroGameObject)    //매크로 상태일경우
        {
            MacroGameObject.SetActive(false);   //매크로 상태 비활성
        }

        if (null != PauseOptionGameObject)
        {
            PauseOptionGameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        Clear();
    }
}
