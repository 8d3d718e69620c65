/*
 * Holds item tooltip values copied from an item sheet row. A null row only logs in debug builds
 * and keeps the previous values.
 */
using UnityEngine;

/// <summary>
/// Item 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/Item")]
public class TooltipData_Item : TooltipDataBase
{
    public int itemID { get; private set; }

    public string kItemName { get; private set; }
    public string kItemDesc { get; private set; }

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Item;
    }

    public void SetData(GDS_ClientDefine.GDS_Item _script)
    {
        if (null != _script)
        {
            itemID = _script.ID;
            kItemName = _script.InName;
            // Uses the row's own tooltip key instead of building one from the name.
            kItemDesc = _script.Localize_Tooltip_Key;
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid itemScript");
        }
    }
}
