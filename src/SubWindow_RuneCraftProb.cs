/*
 * Probability subwindow with one scroll list per rune grade; its own toggle group picks which list
 * shows. It subscribes to the static toggle event only while open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubWindow_RuneCraftProb : SubWindow
{
    public ToggleGroupUI ToggleGroup;
    public List<GameObject> RuneGradeScrollList;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runeCraftProb;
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
    /// Only its own group counts, and the current index picks the list.
    /// </summary>
    void OnClickToggle(int prevIndex, int curindex, ToggleGroupUI _groupUI)
    {
        if (null != ToggleGroup && null != _groupUI && ToggleGroup == _groupUI)
        {
            OnActiveScroll(curindex);
        }
    }

    private void OnActiveScroll(int _index)
    {
        if (RuneGradeScrollList == null || RuneGradeScrollList.Count <= 0)
            return;


        // Every list but the one at _index is hidden. Index 1 of three lists shows only the
        // second.
        if (_index >= 0 && _index <= RuneGradeScrollList.Count)
        {
            for (int i = 0; i < RuneGradeScrollList.Count; i++)
                RuneGradeScrollList[i].SetActive((_index == i));
        }
    }
}
