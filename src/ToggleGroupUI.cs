/*
 * Keeps one selected toggle among toggleList and reports user selections through the static
 * eventClickToggle. Awake gives each ToggleUI its list index and routes its clicks to
 * OnClickToggle. A click on a different interactive toggle updates the text and images, raises the
 * event with the previous and new index, and then records the new index. SetToggleOnIndex selects
 * from code instead: it turns the other toggles off, turns the chosen one on, updates the visuals
 * and the index, and raises no event. _selectIndex starts at -1, so the first valid selection
 * always goes through.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 토글 그룹
/// </summary>
public class ToggleGroupUI : MonoBehaviour
{
    //이벤트 활성화 때메 list로 변경
    public List<ToggleUI> toggleList;

    /// <summary>
    /// Static, so every group shares it; handlers compare the group argument to ignore other
    /// groups.
    /// </summary>
    public static Action<int, int, ToggleGroupUI> eventClickToggle;

    /// <summary>
    /// Index of the selected toggle, or -1 before anything is selected.
    /// </summary>
    int _selectIndex = -1;
    public int selectedIndex { get { return _selectIndex; } }

	public void SetToggleOnIndex(int _index)
    {
        if (null == toggleList)
        {
            return;
        }

        // Selecting the current index again does nothing, not even a visual refresh.
        if (_selectIndex != _index)
        {
            if (0 <= _index && _index < toggleList.Count)
            {
                // A non-interactive toggle cannot be selected this way; the old selection and
                // index stay.
                if (null != toggleList[_index] && toggleList[_index].IsInteractive())
                {//비활성화 상태에서 onoff처리 방지
                    ToggleAllOff(_index);
                    SetToggleOn(_index);
                    UpdateToggleText(_index);                    
                    _selectIndex = _index;
                }
            }
            else
            {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.LogError("invalid toggleBtn Index=" + _index);
            }
        }

    }

    /// <summary>
    /// Goes through the click path, so listeners get eventClickToggle, but the Unity toggle's isOn
    /// is not set here.
    /// </summary>
    public void SetDefaultToggleIndex(int _index)
    {
        OnClickToggle(_index);
    }

    public void SetInteractiveToggle(int _index, bool _is_on)
    {
        if(null == toggleList)
        {
            return;
        }

        if(0 <= _index && _index < toggleList.Count)
        {
            if(null != toggleList[_index])
            {
                toggleList[_index].SetInteractive(_is_on);
            }
        }
    }

    public void SetToggleOn(int _index)
    {
        if (null == toggleList)
        {
            return;
        }

        if (0 <= _index && _index < toggleList.Count)
        {
            if (null != toggleList[_index])
            {
                toggleList[_index].SetToggleOn(true);
            }
        }
    }

    public void SetToogleOff(int index)
    {
        if (null == toggleList)
        {
            return;
        }

        if (0 <= index && index < toggleList.Count)
        {
            if (null != toggleList[index])
            {
                toggleList[index].SetToggleOn(false);
            }
        }
    }

    public void SetActive(int _index, bool _active)
    {
        if (null == toggleList)
        {
            return;
        }

        if (0 <= _index && _index < toggleList.Count)
        {
            if (null != toggleList[_index])
            {
                UIMgr.SetActive(toggleList[_index].gameObject, _active);
            }
        }
    }

    /// <summary>
    /// _on_index is skipped so the toggle about to be turned on is not switched off first.
    /// </summary>
    void ToggleAllOff(int _on_index)
    {
        if (null == toggleList)
        {
            return;
        }

        ToggleUI toggle = null;
        int toggleCount = toggleList.Count;
        for (int i = 0; i < toggleCount; ++i)
        {
            if (i == _on_index)
                continue;

            toggle = toggleList[i];
            if (null != toggle && toggle.IsOn())
            {
                toggle.SetToggleOn(false);
            }
        }
    }

	void OnClickToggle(int _index)
	{
		if (null == toggleList)
		{
			return;
		}

		//클릭했는데 이전이랑 같으면 패스
		if (_selectIndex != _index
			&& 0 <= _index
			&& _index < toggleList.Count)
		{
			ToggleUI toggle = toggleList[_index];
			if (null == toggle)
				return;

            if (toggle.IsInteractive())
            {
                UpdateToggleText(_index);


                // Raised before _selectIndex changes, so during the event selectedIndex still
                // returns the previous index.
                if (null != eventClickToggle)
                {
                    eventClickToggle(_selectIndex, _index, this);
                }
                _selectIndex = _index;
            }
		}
	}

    /// <summary>
    /// Updates only the select text and images, leaving each toggle's isOn alone; exactly the
    /// toggle at _index is shown as selected.
    /// </summary>
    void UpdateToggleText(int _index)
    {
        if (null == toggleList)
            return;

        ToggleUI toggle = null;
        bool is_on = false;
        int listCount = toggleList.Count;
        for (int i = 0; i < listCount; ++i)
        {
            toggle = toggleList[i];
            if (null == toggle)
                continue;

            is_on = (_index == i ? true : false);
            toggle.SetActiveToggleText(is_on);
            toggle.SetActiveToggleImage(is_on);
        }
    }
		
    void Awake()
    {
        if (null == toggleList)
        {
            return;
        }

        ToggleUI toggle = null;
        int toggleCount = toggleList.Count;
        for (int i = 0; i < toggleCount; ++i)
        {
            toggle = toggleList[i];
            if (null == toggle)
                continue;

            // Each toggle's index is its position in toggleList, which is what clicks report back
            // to OnClickToggle.
            toggle.Init(i);
            toggle.SetToggleClickEvent(OnClickToggle);
        }
    }

}
