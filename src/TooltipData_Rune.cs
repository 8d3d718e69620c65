/*
 * Holds rune tooltip values copied from a rune sheet row. The description key is built from the
 * name key. A null row only logs in debug builds and keeps the previous values.
 */
using UnityEngine;

/// <summary>
/// Rune 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/Rune")]
public class TooltipData_Rune : TooltipDataBase
{
    public int runeID { get; private set; }

    public string iconPath { get; private set; }
    public string kRuneName { get; private set; }
    public string kRuneDesc { get; private set; }

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Rune;
    }

    public void SetData(GDS_ClientDefine.GDS_Rune _script)
    {
        if (null != _script)
        {
            runeID = _script.ID;
            iconPath = _script.IconPath;
            kRuneName = _script.InName;
            // For example, InName "rune_a" gives "rune_a_tooltip".
            kRuneDesc = string.Format("{0}_tooltip", _script.InName);
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid runeScript");
        }
    }
}
