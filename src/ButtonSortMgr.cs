/*
 * Runs a sort dropdown: clicking an option swaps its label and parent name with the header's,
 * reports the new name to the registered callbacks and toggles the option panel. Opening any
 * subwindow closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ButtonSortMgr : MonoBehaviour
{
    public Text text_Basic;

    public GameObject ActiveObject;

    private string strActive;

    private Action _nofityFunc = null;
    public Action EventFunc
    {
        get {
            return _nofityFunc;
        }

        set {
            _nofityFunc = value;
        }
    }

    private Action<string> _nofityGenric = null;

    private List<Action<object>> _eventFuncList;

    private void OnChangeEventSubWindow(SubWindowType _subWindowType)
    {
        // Only none is ignored; every real subwindow type closes the panel.
        if (_subWindowType != SubWindowType.none)
        {
            SetActiveFalseObject();
        }
    }

    private void OnEnable()
    {
        UIMgr.eventOpenSubWindow += OnChangeEventSubWindow;
    }
    private void OnDisable()
    {
        UIMgr.eventOpenSubWindow -= OnChangeEventSubWindow;
    }

    public void SetFuncEvent(Action<string> _func)
    {
        _nofityGenric = _func;
    }

    public void OnClick_SortBtn(GameObject obj)
    {
        // Swapping comes first so the string callback receives the newly chosen name; if either
        // label is missing, the previous name (null at first) is sent.
        SwapText(obj.GetComponentInChildren<Text>());

        if (null != _nofityFunc)
        {
            _nofityFunc();
        }

        if (null != _nofityGenric)
        {
            _nofityGenric(strActive);
        }

        // Toggles the panel, so a pick made on the open panel closes it.
        SetActiveObject();
    }

    public void SetActiveObject()
    {
        if (ActiveObject != null)
        {
            // Flips the panel: shown becomes hidden and hidden becomes shown.
            bool IsActive = ActiveObject.activeSelf ? false : true;

            UIMgr.SetActive(ActiveObject, IsActive);
        }
    }

    public void SetActiveFalseObject() 
	{
		if (ActiveObject != null) 
		{
			UIMgr.SetActive (ActiveObject, false);
		}
	}

    /// <summary>
    /// 아이템 인벤토리 액터 카드가 클릭됐을때 필터링 옵션 닫기
    /// </summary>
    public void SetActiveObject(bool _active)
    {
        if (ActiveObject != null)
        {
            UIMgr.SetActive(ActiveObject, _active);
        }
    }

	public void OnClick_SetActive(GameObject Obj)
	{
		if(Obj != null)
		{
			if(Obj.activeSelf)
			{
				UIMgr.SetActive (Obj, false);
			}
			else
			{
				UIMgr.SetActive (Obj, true);
			}
		}
	}

    /// <summary>
    /// Example: header 'Level' under parent SortLevel and clicked 'Grade' under SortGrade;
    /// afterwards the header reads 'Grade', its parent is named SortGrade and strActive holds
    /// SortGrade.
    /// </summary>
    private void SwapText(Text _text)
    {
        if(null != _text && null != text_Basic)
        {
            string temp = text_Basic.text;
            text_Basic.text = _text.text;
            _text.text = temp;

            //swap Mgr name
            string name = text_Basic.transform.parent.name;
            text_Basic.transform.parent.name = _text.transform.parent.name;
            _text.transform.parent.name = name;

            strActive = text_Basic.transform.parent.name;
        }

    }
}
