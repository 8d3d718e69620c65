/*
 * Hides every sub menu target on enable and shows the group's new mark while any sub menu has its
 * isActive flag set. The mark is re-evaluated whenever UIMgr reports that a sub window has opened.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyUI_SubMenuGroup : MonoBehaviour
{
    public GameObject newImage;
    public List<LobbyUI_SubMenu> subMenuList;

    void ClearTagetUI()
    {
        int nCount = subMenuList.Count;

        for (int i = 0; i < nCount; ++i)
        {
            subMenuList[i].SetActvie(false);
        }
    }

    void OnEnable()
    {
        // All targets are closed before the mark is evaluated, so the group always opens
        // collapsed.
        ClearTagetUI();
        SetActiveNewImage();
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
    }

    void OnDisable()
    {
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
    }

    void OnOpenSubWindow(SubWindowType _type)
    {
        // The window type is ignored; any opened sub window triggers the same check.
        SetActiveNewImage();
    }

    /// <summary>
    /// The new mark shows while any sub menu is marked active.
    /// </summary>
    void SetActiveNewImage()
    {
        // Null sub menu entries are skipped, and a null list leaves the mark hidden.
        UIMgr.SetActive(newImage, null != subMenuList && subMenuList.Exists(_sub_menu => null != _sub_menu && _sub_menu.isActive));
    }
}
