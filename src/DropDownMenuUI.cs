/*
 * Drives a drop-down whose first label shows the current choice and whose other labels list the
 * rest below it. Awake takes the labels' prefab texts as the fixed default order. Each selection
 * rebuilds a working list with the chosen text first and the others in default order, then writes
 * it back onto the labels. A click on an entry reports the chosen text's position in the default
 * order through eventClickBtn, so listeners never see the shifting on-screen order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DropDownMenuUI : MonoBehaviour
{
    public Text[] offTextList;

    public event Action<int> eventClickBtn;

    private GameObject _offTextParent;
    private List<string> _defaultTextList = new List<string>();
    private List<string> _tempTextList = new List<string>();
    private List<Button> _buttonList = new List<Button>();

    public void SetActiveOffText(bool _active)
    {
        UIMgr.SetActive(_offTextParent, _active);
    }

    /// <summary>
    /// Index 0 is the header: it opens or closes the list and redraws with the current choice kept
    /// first. Any higher index is a list entry.
    /// </summary>
    public void OnClickBtn(int _index)
    {
        if (_index < 0)
            return;
        if (_index == 0)
        {
            if (null != _offTextParent )
            {
                SetActiveOffText(!_offTextParent.activeSelf);

                ChangedTextList(_index);
            }
        }
        else
        {
            if (null != eventClickBtn && null != _tempTextList && 0 <= _index && _index < _tempTextList.Count)
            {
                // Maps the clicked on-screen text back to its default position. With duplicate
                // texts the first match wins, and a text that is not found gives -1. Example:
                // defaults [A,B,C] shown as [C,A,B]; clicking 1 (A) reports 0.
                int _defTextListIndex = _defaultTextList.FindIndex(defText => defText.CompareTo(_tempTextList[_index]) == 0);
                eventClickBtn(_defTextListIndex);
            }

            ChangedTextList(_index);

            SetActiveOffText(false);
        }

    }

    //외부에서 전체 텍스트 리스트 중 하나를 선택하였을 경우
    public void SetMenuIndex(int _index)
    {
        // Emptying the working list makes ChangedTextList take the text from the default order, so
        // _index here is a default position.
        _tempTextList.Clear();

        ChangedTextList(_index);

        SetActiveOffText(false);
    }

    public void SetDisableIndex(int _index)
    {
        if(null != _buttonList && 0 < _buttonList.Count )
        {
            for(int i = 0, iMax = _buttonList.Count ; i < iMax; i++)
            {
                // Buttons before _index stay usable and the rest are disabled, counted in label
                // order. _index 2 leaves buttons 0 and 1 usable, and 0 disables all.
                _buttonList[i].interactable = (i < _index);
            }
        }
    }

    /// <summary>
    /// Puts the text at _index first, looking in the working list and otherwise in the default
    /// order, then appends every other default text in default order. Example: defaults [A,B,C],
    /// working [B,A,C], _index 2 gives [C,A,B].
    /// </summary>
    public void ChangedTextList(int _index)
    {
        string _savedText = string.Empty;

        if (0 <= _index)
        {
            if (_index < _tempTextList.Count)
            {
                _savedText = _tempTextList[_index];
            }
            else if (_index < _defaultTextList.Count)
            {
                _savedText = _defaultTextList[_index];
            }
        }
        // An out-of-range _index leaves an empty saved text and so gives one more entry than there
        // are labels. Duplicate texts give fewer. In both cases TryTextList writes nothing.
        _tempTextList.Clear();
        _tempTextList.Add(_savedText);

        for (int max = _defaultTextList.Count, i = 0; i < max; i++)
        {
            if (_defaultTextList[i].CompareTo(_savedText) == 0)
                continue;
            _tempTextList.Add(_defaultTextList[i]);
        }

        TryTextList();
    }

    private void TryTextList()
    {
        if (null != _tempTextList && 0 < _tempTextList.Count)
        {
            int used_size = offTextList.Length;
            // Labels are written only when there is one label per entry, the chosen text first.
            if (used_size == _tempTextList.Count)
            {
                for (int i = 0; i < used_size; ++i)
                {
                    offTextList[i].text = _tempTextList[i];
                }
            }
        }
    }

    // The labels as the prefab holds them are the default order; the list entries sit under one
    // parent, which opens and closes.
    void Awake()
    {
        for (int i = 0; i < offTextList.Length; i++)
        {
            _defaultTextList.Add(offTextList[i].text);
            _buttonList.Add(offTextList[i].GetComponentInParent<Button>());
        }

        // Button 1's parent is taken as the list container, so at least two labels are needed for
        // the list to open or close.
        if (1 < _buttonList.Count)
            _offTextParent = _buttonList[1].transform.parent.gameObject;
    }

    void OnEnable()
    {
        SetActiveOffText(false);
    }
}
