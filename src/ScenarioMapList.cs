using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

public partial class ScenarioMapList : MonoBehaviour
{
    public Text scenarioName;

    public ScrollRect mapListScrollRect;
    private ScrollContent_ScenarioMapListItem _mapListScrollContent;
    public SpriteList scenarioBGPrefabs;
    public SpriteList bossBGPrefabs;
    private List<GDS_ClientDefine.GDS_Map> _mapList;

    private SubWindow _subWIndow;

    /// <summary>
    /// Index trackers start at -1, meaning "none yet".
    /// </summary>
    private int _clearMaxIndex = -1;
    private int _scenarioIndex = -1;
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
            // Resetting to -1 makes the next list refresh work out the last-played map again.
            _lastPlayerMapIndex = -1;
            TryItemListUpdate(false);
        }
    }

    private void OnSelectedScenario(ScenarioIcon _obj)
    {        
        Init(true);
    }

    /// <summary>
    /// Drops the cached map list and rune grades and unsubscribes, so a disabled list holds no
    /// stale data and ignores data-manager events.
    /// </summary>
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
            // Expects the scroll content object to carry ScrollContent_ScenarioMapListItem; if it
            // does not, item updates are never wired.
            _mapListScrollContent = mapListScrollRect.content.GetComponent<ScrollContent_ScenarioMapListItem>();
            if(null != _mapListScrollContent)
            {
                _mapListScrollContent.eventItemUpdate = OnScrollUpdateMapListItem;
            }
        }

        // The owning SubWindow must be the direct parent object.
        _subWIndow = transform.parent.GetComponent<SubWindow>();
    }
}
