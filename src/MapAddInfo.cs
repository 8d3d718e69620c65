/*
 * Header for a scenario map, showing the scenario's localized name, the map's place in the
 * scenario as position/total, and one difficulty icon. With no scenario, all icons are hidden and
 * the texts keep their previous values.
 */
using UnityEngine;
using UnityEngine.UI;


public class MapAddInfo : MonoBehaviour
{
    public Text scenarioName;
    public Text mapCount;

    public ActorGradeUI mapGrade;

    public GameObject[] diffIconArray;

    /// <summary>
    /// 시나리오 이름, 맵 순서(3/10), 난이도. 시나리오가 없으면 난이도를 숨긴다.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Scenario _scenario, int _map_id)
    {
        if (null == _scenario)
        {
            CloseDifficulty();
            return;
        }

        if (null != scenarioName)
            scenarioName.text = LocalizeMgr.GetLocalizeString(_scenario.InName);

        // The returned index gets +1 for display: index 2 in a scenario of ten maps shows 3/10.
        SetCount(string.Format("{0}/{1}", Helper_BattleStage.GetScenarioMapIndex(_scenario, _map_id) + 1, AdventureDataMgr.GetMapList(_scenario).Count));
        SetDifficulty(_scenario.DifficultyType);
    }

    private void SetCount(string _map_count)
    {
        if (null != mapCount)
        {
            mapCount.text = _map_count;
        }
    }

    private void SetDifficulty(GDE_DifficultyType _diff_type)
    {
        if (null != diffIconArray &&
            0 < diffIconArray.Length)
        {
            int index = GetDiffTypeConvertIndex(_diff_type);

            // Only the icon at the converted index stays on. If there are fewer icons than that
            // index, all of them are off.
            for (int i = 0, count = diffIconArray.Length; i < count; ++i)
            {
                bool is_active = i == index;
                UIMgr.SetActive(diffIconArray[i], is_active);
            }
        }
    }

    private void CloseDifficulty()
    {
        if (null != diffIconArray &&
            0 < diffIconArray.Length)
        {
            for (int i = 0, count = diffIconArray.Length; i < count; ++i)
            {
                UIMgr.SetActive(diffIconArray[i], false);
            }
        }
    }

    /// <summary>
    /// Hard maps to 1, Hell to 2, and every other type to 0.
    /// </summary>
    private int GetDiffTypeConvertIndex(GDE_DifficultyType _diff_type)
    {
        switch (_diff_type)
        {
            case GDE_DifficultyType.Hard: return 1;
            case GDE_DifficultyType.Hell: return 2;
            default: return 0;
        }
    }
}
