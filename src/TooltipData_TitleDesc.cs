/*
 * Holds a title and description tooltip with optional parameters. isLocalKey tells whether the
 * strings are localization keys.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TitleAnDescription 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/TitleDescription")]
public class TooltipData_TitleDesc : TooltipDataBase
{
    public string title;
    public string desc;
    public List<string> paramList;

    [HideInInspector]
    public bool isLocalKey = true;

    public override TooltipType GetTooltipType()
    {
        return TooltipType.TitleDescription;
    }

    public void SetData (string _title, string _desc, params string[] _pram)
    {
        title = _title;
        desc = _desc;
        // Copies the params into a new list, so no parameters gives an empty list.
        paramList = new List<string>(_pram);
        isLocalKey = true;
    }

    public void SetData(string _title, string _desc, bool _is_local_key)
    {
        title = _title;
        desc = _desc;
        // This overload leaves paramList as it was.
        isLocalKey = _is_local_key;
    }

}
