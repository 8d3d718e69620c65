using UnityEngine;

/// <summary>
/// 별관련 처리
/// UIAssetIcon이 InImage 형태로 자동 할당됨.
/// </summary>
public class ActorStar : MonoBehaviour
{
    public UIAssetIcon[] starIconArray;                 ///< 별 개수(최대 5개)만큼 배열로 호출
    private StarType    _starType;                           ///< 해당 별의 타입

    private string GetIconPath(StarType _type)
    {
        // Returned values are prefixes to which the star's suffix is appended; an unknown type
        // yields an empty prefix.
        switch(_type)
        {
            case StarType.Actor: return "Icon_Star_Small_";
            case StarType.Window: return "Icon_Star_L_";
            case StarType.Arena: return "Icon_Star_Arena_";
        }

        return string.Empty;
    }

    /// <summary>
    /// 온오프 기능
    /// </summary>
    /// <param name="_active"> 활성화 여부 </param>
    public void SetActive(bool _active)
    {
        if (null != gameObject)
        {
            gameObject.SetActive(_active);
        }
    }
}
