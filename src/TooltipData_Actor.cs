/*
 * Holds actor tooltip values copied from an actor sheet row. The ActorData overload passes on its
 * actorScript. A null input only logs in debug builds and leaves the previous values in place.
 */
using UnityEngine;

/// <summary>
/// Actor 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/Actor")]
public class TooltipData_Actor : TooltipDataBase
{
    public int actorID { get; private set; }

    public string iconPath { get; private set; }
    public string kActorName { get; private set; }
    public string kClassType { get; private set; }
    public string kActorDesc { get; private set; }

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Actor;
    }

    public void SetData(ActorData _data)
    {
        if (null != _data)
        {
            // A null actorScript is reported by the script overload as "invalid actorScript".
            SetData(_data.actorScript);
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid actorData");
        }
    }

    public void SetData(GDS_ClientDefine.GDS_Actor _script)
    {
        if (null != _script)
        {
            actorID = _script.ID;
            iconPath = _script.IconPath;
            kActorName = _script.InName;
            // The class enum's name as text, not a localized string.
            kClassType = _script.ClassType.ToString();
            // The description key is the name key plus "_story", for example "hero_a" gives
            // "hero_a_story".
            kActorDesc = kActorName + "_story";
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid actorScript");
        }
    }
}
