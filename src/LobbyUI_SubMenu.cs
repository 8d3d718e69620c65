/*
 * Shows or hides a target object on click. The public isActive flag is read by
 * LobbyUI_SubMenuGroup to decide whether to show its new mark.
 */
using UnityEngine;

public class LobbyUI_SubMenu : MonoBehaviour
{
    public GameObject tagetUI;
    public bool isActive;

    public void OnClickActiveTagetUI(bool _active)
    {
        SetActvie(_active);
    }

    public void SetActvie(bool _active)
    {
        // Without a target, the call does nothing.
        if (null != tagetUI)
        {
            UIMgr.SetActive(tagetUI, _active);
        }
    }
}
