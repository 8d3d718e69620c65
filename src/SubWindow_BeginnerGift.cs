/*
 * Sub-window listing the scenarios of one difficulty, each with its clear reward and clear mark.
 * Opening hooks the toggle and scroll events, loads difficulty 1 and turns on toggle 0. A toggle
 * click loads difficulty index + 1. Each scroll update fills one list item from the cached
 * scenario list and compares its id with the last cleared scenario id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class SubWindow_BeginnerGift : SubWindow
{
    public ScrollContent_BeginnerGift ScrollContent;    // 초심자 추천
    public ToggleGroupUI ToggleGroup;                   // 챕터 선택 토글

    /// <summary>
    /// Scenarios of the current difficulty, sorted by id. OnChangeScenarios fills this list and the
    /// scroll callback reads it.
    /// </summary>
    private readonly List<GDS_ClientDefine.GDS_Scenario> _gdsScenarios = new List<GDS_ClientDefine.GDS_Scenario>();
    
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.beginnerGift;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // This static event is shared by every toggle group, so OnClickToggle filters on its own
        // group.
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        if (null != ScrollContent)
        {
            // The handler is assigned rather than added, so reopening does not stack handlers.
            ScrollContent.eventItemUpdate = OnScrollUpdateBeginnerItem;
        }

        // Difficulty 1 matches toggle 0 under the index + 1 mapping.
        TryCollectionList(1);
        if (null != ToggleGroup)
        {
            // Default index 0 
            ToggleGroup.SetDefaultToggleIndex(0);
            // Set 0 display 
            ToggleGroup.SetToggleOn(0);
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        yield return null;
    }

    private void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        if (_groupUI != ToggleGroup)
        {
            return;
        }

        int index = _cur_index + 1;     // group id 0부터 시작
        TryCollectionList(index);
    }

    /// <summary>
    /// The scenarios of one difficulty, in id order.
    /// </summary>
    private void OnChangeScenarios(GDE_DifficultyType _difficulty_type)
    {
        _gdsScenarios.Clear();
        _gdsScenarios.AddRange(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values.Where(script => script.DifficultyType == _difficulty_type).OrderBy(script => script.ID));
    }

    private int GetLastClearScenarioId()
    {
        return Helper_Beginner.GetLastClearScenarioId();
    }

    /// <summary>
    /// 스크롤 컨텐츠 갱신
    /// </summary>
    /// <param name="_group_id">챕터 선택 index</param>
    private void TryCollectionList(int _group_id)
    {
        if (null != ScrollContent)
        {
            // The group id is cast straight to the difficulty enum, so toggle 1 becomes value 2.
            OnChangeScenarios((GDE_DifficultyType)_group_id);

            // listCount items are requested, and the callback below fills each one by its index.
            int listCount = _gdsScenarios?.Count ?? 0;
            ScrollContent.TryListUpdate(listCount);
            if (0 < listCount)
            {
                ScrollContent.SelectedItemIndex(0);
            }
        }  
    }

    /// <summary>
    /// ScrollContent Renewal
    /// </summary>
    /// <param name="itemIndex"></param>
    /// <param name="_instance"></param>
    private void OnScrollUpdateBeginnerItem(int itemIndex, BeginnerGiftListItem _instance)
    {
        if (null == _gdsScenarios || 0 >= _gdsScenarios.Count)
        {
            return;
        }

        if (0 <= itemIndex && itemIndex < _gdsScenarios.Count)
        {
            int lastClearScenarioId = GetLastClearScenarioId();
            bool bIsClear = false, bIsLast = false;

            GDS_ClientDefine.GDS_Scenario gdsScenario = _gdsScenarios[itemIndex];
            _instance.Init(gdsScenario);

            // A scenario is clear when its id is at or below the last cleared id. With 105, ids up
            // to 105 are clear and 105 is also last, so its mark appears after the delay. A value
            // of 0 marks none.
            bIsClear = (0 != lastClearScenarioId && gdsScenario.ID <= lastClearScenarioId);
            bIsLast = (0 != lastClearScenarioId && gdsScenario.ID == lastClearScenarioId);

            _instance.SetActiveClearImage(bIsClear, bIsLast);
        }
    }
}
