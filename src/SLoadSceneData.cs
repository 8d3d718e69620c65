/*
 * Describes a scene to load either by build index or by name, plus a locale key for its
 * description; scene_type says which of the two is set.
 */
using UnityEngine;

[System.Serializable]
public struct SLoadSceneData
{
    public SLoadSceneData(int _index, string _localeKey_desc = "")
    {
        scene_type = ELoadSceneType.LoadType_Index;
        scene_index = _index;
        scene_name = string.Empty;
        localeKey_desc = _localeKey_desc;
    }

    public SLoadSceneData(string _name, string _localeKey_desc = "")
    {
        scene_type = ELoadSceneType.LoadType_Name;
        // -1 marks the index as unset when loading by name.
        scene_index = -1;
        scene_name = _name;
        localeKey_desc = _localeKey_desc;
    }

    public ELoadSceneType scene_type;

    public string scene_name;

    public int scene_index;

    public string localeKey_desc;
}
