/*
 * Keeps the scenario icons on the world map in step with progress: each icon is locked or unlocked
 * from AdventureDataMgr, and world map backgrounds past the last unlocked icon are grayed, one
 * background per three icons. It rebuilds this whenever the difficulty changes while enabled.
 * TryRewardOnOff toggles first-clear reward labels under the icons of scenarios not yet cleared.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DefineSound.UI;


public partial class CombatIconGroup : MonoBehaviour
{
    public DefineSound.UI.UISoundType soundType;
    public List<CombatIconUI> scenarioIconList;
    public GrayUI[] worldMapBGArray;

    private HorizontalScrolling_SelectedIcon _scrollIcon = null;
    private int lastIndex = 0;

    private int selectScenarioID = 0;
    private bool isOnIcon = false;

    // Use this for initialization
    private void Awake ()
    {
        // May be null when the object has no HorizontalScrolling_SelectedIcon; AlignScrollIcon
        // checks for that.
        _scrollIcon = GetComponent<HorizontalScrolling_SelectedIcon> ();
    }

    private void AlignScrollIcon (int _index)
    {
        if (0 <= _index && _index < scenarioIconList.Count && null != _scrollIcon) {
        }
    }

    private void SetWorldMapBG (int _last_index)
    {
        if (null != worldMapBGArray && 0 < worldMapBGArray.Length)
        {
            // Example: last index 7 gives 8 icons, 8 % 3 = 2 so remainder is 1, div = 2 + 1 = 3
            // and min_index is 2; backgrounds 0 to 2 stay lit and 3 onwards turn gray.
            int total_map_cnt = _last_index + 1;
            int remainder = 0 < (total_map_cnt % 3) ? 1 : 0;
            int div = total_map_cnt / 3 + remainder;
            // With last index 0, div is 1 and only background 0 stays lit.
            int min_index = 0 < div ? div - 1 : div;

            bool max_index = false;
            for (int i = 0, imax = worldMapBGArray.Length; i < imax; i++)
            {
                max_index = min_index < i;
                worldMapBGArray[i].SetGrayMaterial(max_index);
            }
        }
    }

    private int GetLastScenarioIndex ()
    {
        int scenarioID = DataStorage.Battle.LoadLastPlayScenarioID ();


        // Returns -1 when the stored scenario has no icon, and AlignScrollIcon rejects that value.
        return scenarioIconList.FindIndex (iconUI => null != iconUI && iconUI.scenarioID == scenarioID);
    }

    private int GetScenarioIndex (int _scenario_id)
    {
        return scenarioIconList.FindIndex (iconUI => null != iconUI && iconUI.scenarioID == _scenario_id);
    }

    private void OnChangedDiff (GDE_DifficultyType _map_type)
    {
        InitScenarioIcon ();
    }

    private void OnCloseMapList()
    {
    }

    private void CloseSelectedIcon ()
    {
        int index_max = scenarioIconList.Count;
        for (int i = 0; i < index_max; i++) {
            if (scenarioIconList [i].isOn) {
                scenarioIconList [i].isOn = false;
                break;
            }
        }
    }

    private void OnEnable ()
    {
        AdventureDataMgr.eventChangedDiff += OnChangedDiff;
        AdventureDataMgr.eventCloseMapList += OnCloseMapList;
    }
    
    private void OnDisable ()
    {
        AdventureDataMgr.eventChangedDiff -= OnChangedDiff;
        AdventureDataMgr.eventCloseMapList -= OnCloseMapList;
    }

    /// <summary>
    /// 아이콘마다 그 시나리오가 열렸는지 보인다. 열린 마지막 아이콘까지 배경을 밝힌다.
    /// </summary>
    private void InitScenarioIcon ()
    {
        // Starting at 0 means background 0 stays lit even if no scenario is unlocked.
        lastIndex = 0;
        for (int i = 0, imax = scenarioIconList.Count; i < imax; i++) {
            CombatIconUI icon = scenarioIconList [i];
            if (null == icon) {
                continue;
            }

            GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario> (icon.scenarioID);
            icon.isLock = !AdventureDataMgr.Instance.IsUnlockScenario (scenario);
            if (!icon.isLock) {
                // This is the highest unlocked position in list order, even if earlier icons are
                // locked.
                lastIndex = i;
            }
        }

        SetWorldMapBG (lastIndex);
        AlignScrollIcon (GetLastScenarioIndex ());
    }

    /// <summary>
    /// 아이콘 아래 완료 보상 표시를 켜고 끈다 (다 깬 시나리오는 보이지 않는다).
    /// </summary>
    public void TryRewardOnOff ()
    {
        // The flag flips on each call, so calls alternate between showing and hiding labels.
        isOnIcon = !isOnIcon;
        for (int i = 0, imax = scenarioIconList.Count; i < imax; i++) {
            CombatIconUI icon = scenarioIconList [i];
            if (null == icon || null == icon.nameUI) {
                continue;
            }

            // Every label is cleared first, so a call that turns the flag off just clears, and one
            // that turns it on leaves no stale rewards.
            icon.nameUI.ClearFirstReward ();
            GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario> (icon.scenarioID);
            if (isOnIcon && null != scenario && !AdventureDataMgr.Instance.IsClearScenario (scenario) && 0 < scenario.CompleteClearReward) {
                icon.nameUI.SetFirstClearReward (scenario.CompleteClearRewardType, scenario.CompleteClearReward);
            }
        }
    }
}
