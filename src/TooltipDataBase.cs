using UnityEngine;

/// <summary>
/// 툴팁에 사용되는 컴포넌트의 베이스 클래스
/// </summary>
[DisallowMultipleComponent]
public abstract class TooltipDataBase : MonoBehaviour
{
    /// <summary>
    /// Each subclass reports the tooltip kind used to display its data.
    /// </summary>
    public abstract TooltipType GetTooltipType();
}
