/*
 * Shows one probability list per rune grade, switched by a toggle group. While the window is open
 * it listens to the static ToggleGroupUI click event. It reacts only to its own ToggleGroup,
 * activating the list at the clicked index and hiding the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SubWindow_RuneEnhanceProb : SubWindow
{
    public ToggleGroupUI ToggleGroup = null;
    public List<GameObject> RuneGradeScrollList = null;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeEnhanceProb;
    }

    protected override void InitWindow()
    {
        
    }

    protected override IEnumerator OnProcess_Open()
    {
        ToggleGroupUI.eventClickToggle += OnClickToggle;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnClickToggle;
        yield return null;
    }

    /// <summary>
    /// 타입변경
    /// </summary>
    /// <param name="prevIndex">이전인덱스.</param>
    /// <param name="curindex">커런트인덱스.</param>
    /// <param name="_groupUI">콜백그룹.</param>
    private void OnClickToggle(int prevIndex, int curindex, ToggleGroupUI _groupUI)
    {
        // The event is static and raised by every toggle group, so clicks from any other group are
        // filtered out here.
        if (null != ToggleGroup && null != _groupUI && ToggleGroup == _groupUI)
        {
            OnActiveScroll(curindex);
        }
    }

    /// <summary>
    /// 인덱스에 해당하는 윈도우 활성화.
    /// </summary>
    /// <param name="_index">타겟 인덱스.</param>
    private void OnActiveScroll(int _index)
    {
        if (null == RuneGradeScrollList || 0 >= RuneGradeScrollList.Count)
        {
            return;
        }
        if (0 <= _index && RuneGradeScrollList.Count >= _index)
        {
            for (int i = 0; i < RuneGradeScrollList.Count; i++)
            {
                RuneGradeScrollList[i].SetActive(_index == i);
            }
        }
    }
}
