/*
 * Scrolling list of the maps in the scenario selected in AdventureDataMgr. Init loads the map
 * list, finds the last cleared index and asks the scroll content to refresh. The content then
 * calls OnScrollUpdateMapListItem for each row it draws. Handlers for map selection, scenario
 * selection and difficulty change are attached in Init and removed in OnDisable, where the map
 * list is also dropped. A map selection redraws rows, a scenario selection rebuilds the list, and
 * a difficulty change closes the list and its parent window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public partial class ScenarioMapList : MonoBehaviour
{
    public Text scenarioName;

    public ScrollRect mapListScrollRect;
    /// <summary>
    /// Found on the scroll rect's content in Awake. When it is absent, refreshing and scrolling are
    /// skipped.
    /// </summary>
    private ScrollContent_ScenarioMapListItem _mapListScrollContent;
    public SpriteList scenarioBGPrefabs;
    public SpriteList bossBGPrefabs;
    private List<GDS_ClientDefine.GDS_Map> _mapList;

    /// <summary>
    /// Parent sub-window, closed when the difficulty changes.
    /// </summary>
    private SubWindow _subWIndow;

    /// <summary>
    /// Index of the highest cleared map in _mapList, or -1 when none is cleared.
    /// </summary>
    private int _clearMaxIndex = -1;
    private int _scenarioIndex = -1;
    /// <summary>
    /// Cached row for the last-played mark and the scroll target. -1 makes GetLastPlayMapIndex
    /// compute it again.
    /// </summary>
    private int _lastPlayerMapIndex = -1;

    private List<int> _runeGradeList = new List<int>();

    public void SetButtonScrollUI()
    {
        SetSelectedScrollIndex();
    }

    private void OnSelectedMap()
    {
        if (null != _mapListScrollContent)
        {
            // Reset so the last-played row is worked out again from lastMapId on this redraw; the
            // scroll position is kept.
            _lastPlayerMapIndex = -1;
            TryItemListUpdate(false);
        }
    }

    private void OnSelectedScenario(ScenarioIcon _obj)
    {        
        Init(true);
    }

    private void OnDisable()
    {
        _mapList = null;

        _runeGradeList.Clear();

        AdventureDataMgr.eventChangedDiff -= OnChangedDifficultyType;
        AdventureDataMgr.eventSelectedMap -= OnSelectedMap;
        AdventureDataMgr.eventSelectedScenarioIcon -= OnSelectedScenario;
    }

    private void Awake()
    {
        if(null != mapListScrollRect)
        {
            _mapListScrollContent = mapListScrollRect.content.GetComponent<ScrollContent_ScenarioMapListItem>();
            if(null != _mapListScrollContent)
            {
                _mapListScrollContent.eventItemUpdate = OnScrollUpdateMapListItem;
            }
        }

        // The SubWindow must sit on the direct parent. Otherwise _subWIndow is null and a
        // difficulty change closes only the map list.
        _subWIndow = transform.parent.GetComponent<SubWindow>();
    }

    /// <summary>
    /// 선택한 시나리오의 맵 목록을 만든다. 깬 마지막 맵과 마지막으로 한 맵의 위치를 구한다.
    /// </summary>
    public void Init(bool _is_reset_position)
    {
        AdventureDataMgr mgr = AdventureDataMgr.Instance;

        // Each handler is removed before being added, so repeated Init calls keep one subscription
        // each.
        AdventureDataMgr.eventChangedDiff -= OnChangedDifficultyType;
        AdventureDataMgr.eventSelectedMap -= OnSelectedMap;
        AdventureDataMgr.eventSelectedScenarioIcon -= OnSelectedScenario;
        AdventureDataMgr.eventChangedDiff += OnChangedDifficultyType;
        AdventureDataMgr.eventSelectedMap += OnSelectedMap;
        AdventureDataMgr.eventSelectedScenarioIcon += OnSelectedScenario;

        GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(mgr.selectedScenarioID);
        _mapList = AdventureDataMgr.GetMapList(scenario);

        List<GDS_ClientDefine.GDS_Scenario> scenarioList = mgr.GetScenarioList(mgr.curDiffType);
        // -1 when the scenario is not in the current difficulty's list.
        _scenarioIndex = scenarioList.IndexOf(scenario);

        if (null != scenarioName)
            scenarioName.text = (null != scenario) ? LocalizeMgr.GetLocalizeString(scenario.InName) : string.Empty;

        _clearMaxIndex = -1;
        // Keeps the highest cleared index even when there are gaps: clears at 0, 1 and 4 give 4.
        for (int i = 0, count = _mapList.Count; i < count; ++i)
        {
            if (mgr.IsClearMap(_mapList[i].ID))
                _clearMaxIndex = i;
        }
        _lastPlayerMapIndex = -1;

        TryItemListUpdate(_is_reset_position);
    }

    /// <summary>
    /// 마지막으로 한 맵(없으면 다음에 할 맵)으로 스크롤한다.
    /// </summary>
    private void SetSelectedScrollIndex()
    {
        // GetLastPlayMapIndex fills _lastPlayerMapIndex as a side effect, and that field is passed
        // on to the scroll content.
        if (null != _mapListScrollContent && 0 <= GetLastPlayMapIndex())
            _mapListScrollContent.SelectedItemIndex(_lastPlayerMapIndex);
    }

    /// <summary>
    /// Returns the last played map's row when lastMapId is in this scenario; otherwise the row
    /// after the last cleared one, capped at the last row. Example: ten maps with _clearMaxIndex 3
    /// give 4; all cleared gives min(10, 9) = 9; none cleared gives 0. It stays -1 only for an
    /// empty or missing list.
    /// </summary>
    private int GetLastPlayMapIndex()
    {
        if (_lastPlayerMapIndex < 0 && null != _mapList)
        {
            _lastPlayerMapIndex = _mapList.FindIndex(map => map.ID == AdventureDataMgr.Instance.lastMapId);
            if (_lastPlayerMapIndex < 0)
                _lastPlayerMapIndex = Mathf.Min(_clearMaxIndex + 1, _mapList.Count - 1);
        }
        return _lastPlayerMapIndex;
    }

    private void TryItemListUpdate(bool _is_reset_position)
    {
        if (null != _mapListScrollContent)
            _mapListScrollContent.TryListUpdate((null != _mapList) ? _mapList.Count : 0, _is_reset_position);
    }

    private void OnChangedDifficultyType(GDE_DifficultyType _diff_type)
    {
        // 난이도가 바뀌면 같은 순서의 시나리오가 아니므로 목록을 닫는다
        AdventureDataMgr.Instance.CloseMapList();
        if (null != _subWIndow)
            _subWIndow.CloseWindow();
    }

    /// <summary>
    /// 깬 맵 다음 맵까지 열린다. 그 뒤는 가린다.
    /// </summary>
    private void OnScrollUpdateMapListItem(int _index, ScenarioMapListItem _item)
    {
        // Rows outside the list, and any row before Init, are left untouched.
        if (null == _mapList || _index < 0 || _mapList.Count <= _index)
            return;

        GDS_ClientDefine.GDS_Map map = _mapList[_index];
        GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(AdventureDataMgr.Instance.selectedScenarioID);
        // AdventureDataMgr decides the lock from the row's index within the scenario.
        bool isBlind = false == AdventureDataMgr.Instance.IsUnlockMap(scenario, _index);

        _item.Init(map, AdventureDataMgr.Instance.selectedScenarioID, isBlind, AdventureDataMgr.Instance.IsClearMap(map.ID));
        _item.SetActiveSelectedImage(map.ID == AdventureDataMgr.Instance.selectedMapID);
        // Only the row from GetLastPlayMapIndex gets the last mark.
        _item.SetActiveLastImage(_index == GetLastPlayMapIndex());
    }
}
