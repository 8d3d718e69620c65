/*
 * Help window with a parent toggle group of topics, plus one child toggle group and one content
 * group per topic. On open it shows the topic and page stored in the static ParentIndex and
 * ChildIndex, so callers set those before opening. OpenHelpLink switches both toggle groups, hides
 * every content page and shows the chosen one. For the last two topics, it also moves the parent
 * group so the last content fits the scroll view.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
public class HelpWindow : MainWindow
{
    public static int ParentIndex = 0;
    public static int ChildIndex = 0;

    public RectTransform ScrollviewRect;
    public ToggleGroupUI ParentGroupUI;
    public List<ToggleGroupUI> ChildGroupUI;
    public List<HelpContentGroup> ContentGroups;

    #region - mono
    protected override void InitWindow()
    {
    
    }


    protected override IEnumerator OnProcess_Open()
    {
        OpenHelpLink(ParentIndex, ChildIndex);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
    #endregion

    #region - WindowType
    protected override WindowType GetWindowType()
    {
        return WindowType.help;
    }

    #endregion

    private HelpContentGroup GetLastElementGroupUI()
    {
        // Returns the second-to-last content group, or null when there are fewer than two.
        if (null != ContentGroups)
        {
            int index = ContentGroups.Count - 2;
            if (0 <= index)
            {
                return ContentGroups[index];
            }
        }
        return null;
    }

    void OpenHelpLink(int parentindex , int childIndex = (int)EN_Constance.ZERO)
    {

       // ChildGroupUI and ContentGroups are indexed by the parent index, so each needs an entry
       // for every parent topic.
       ParentGroupUI.SetToggleOnIndex(parentindex);
       ChildGroupUI[parentindex].SetToggleOnIndex(childIndex);
       ClearContentGroups();
       ContentGroups[parentindex].SetOnContent(childIndex);
       UpdateContentSize(parentindex);
    }


    void UpdateContentSize(int parentindex)
    {
        if (ContentGroups.Count - 1 == parentindex ||
            ContentGroups.Count - 2 == parentindex
            )
        {
            if (null != ScrollviewRect)
            {
                // With a scroll height of 800 and a last content height of 1000, the parent group
                // is placed at y -200.
                var ScrollHeight = ScrollviewRect.sizeDelta.y;
                var ContentsHeight = GetLastContentRectTransform().sizeDelta.y;
                float endContentsTopY = ScrollHeight - ContentsHeight;
                ParentGroupUI.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, endContentsTopY, 0);
            }
        }

    }


    RectTransform GetLastContentRectTransform()
    {
        if (null == ContentGroups)
            return null;
        int index = ContentGroups.Count - 1;
        if (0 <= index)
        {
            return ContentGroups[index].GetComponent<RectTransform>();
        }
        return null;
    }

    public void ClearContentGroups()
    {
        if (null != ContentGroups)
        {
            var count = ContentGroups.Count;
            for(int i = 0;i < count; i++)
            {
                ContentGroups[i].ClearSetActiveContent();
            }
        }
    }

    public void ToggleParentInit(int Parentindex)
    {
        // Picking a topic opens its first page.
        OpenHelpLink(Parentindex);
    }
}
