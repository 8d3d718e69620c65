/*
 * Holds a description tooltip's localization key and its parameters. SetData replaces the key only
 * when it is non-empty and never changes paramList.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Description 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/Description")]
public class TooltipData_Desc : TooltipDataBase
{
    public string kDesc;
    public List<string> paramList;

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Description;
    }

    public void SetData(string _key)
    {
        if (!string.IsNullOrEmpty(_key))
        {
            // A null or empty key keeps the earlier kDesc and logs in debug builds.
            kDesc = _key;
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid key");
        }
    }
}
