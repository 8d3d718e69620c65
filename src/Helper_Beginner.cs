using UnityEngine;

/// <summary>
/// Beginner rewards' rules.
/// </summary>
public class Helper_Beginner
{
    /// <summary>
    /// The highest scenario (of any difficulty) whose maps are all cleared; 0 when none is.
    /// </summary>
    public static int GetLastClearScenarioId()
    {
        int last = 0;
        foreach (GDS_ClientDefine.GDS_Scenario script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values)
        {
            if (last < script.ID && IsClearScenario(script))
                last = script.ID;
        }
        return last;
    }

    public static bool IsClearScenario(GDS_ClientDefine.GDS_Scenario _script)
    {
        int[] maps = { _script.MapID1, _script.MapID2, _script.MapID3, _script.MapID4, _script.MapID5 };
        bool hasMap = false;
        for (int i = 0; i < maps.Length; ++i)
        {
            if (maps[i] <= 0)
                continue;
            if (!AdventureDataMgr.Instance.IsClearMap(maps[i]))
                return false;
            hasMap = true;
        }
        return hasMap;
    }
}
