/*
 * Adventure map sub-window under the adventure window. On open it builds the selected scenario's
 * map list and scrolls it to the last played map. It then hides the map detail panel and may raise
 * the first-clear reward pop-up. A map selection reported by AdventureDataMgr later brings the
 * detail panel back in, together with its back image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class AdventureInfoWindow : SubWindow
{
    public GameObject backImage;

    public ScenarioMapList scenarioMapList;
    public ScenarioMapInfo mapInfo;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.adventureMap;
    }

    protected override WindowType GetParentType()
    {
        return WindowType.adventure;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // Init(false) keeps the scroll position. SetButtonScrollUI must follow it, because it
        // scrolls to an index worked out from the list that Init just built.
        scenarioMapList.Init(false);
        scenarioMapList.SetButtonScrollUI();

        SetActiveMapInfo(false);
        OpenFirstClearReward();

        AdventureDataMgr.eventSelectedMap += OnSelectedMap;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    /// <summary>
    /// Shows or hides the detail panel and the back image together and reports the state to
    /// AdventureDataMgr. Init runs only when showing, after activation, so the panel reads the
    /// current battle handle's map.
    /// </summary>
    public void SetActiveMapInfo(bool _active)
    {
        if (null != mapInfo)
        {
            UIMgr.SetActive(mapInfo.gameObject, _active);
            UIMgr.SetActive(backImage, _active);
            AdventureDataMgr.Instance.OpenMapInfo(_active);

            if(_active)
            {
                mapInfo.Init();
            }
        }
    }

    /// <summary>
    /// 처음 깬 시나리오 맵이 있으면 그 첫 클리어 보상 창을 띄운다 (다른 모드의 맵은 그 모드의 것).
    /// </summary>
    private void OpenFirstClearReward()
    {
        // The null-conditional gives a null MapType for an unknown first-clear map ID, which never
        // equals Scenario, so no pop-up opens.
        if (GDE_MapType.Scenario == GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(AdventureDataMgr.Instance.firstClearMapID)?.MapType)
            UIMgr.OpenSubWindow(SubWindowType.firstClear);
    }

    private void OnSelectedMap()
    {
        SetActiveMapInfo(true);
    }
}
