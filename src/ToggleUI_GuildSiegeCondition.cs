/*
 * Adds a clear-bonus text and a clear marker to a toggle; a bonus of 3 reads "x3", and an
 * unassigned text is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleUI_GuildSiegeCondition : ToggleUI
{
    public Text txtClearBonus;

    public GameObject goClear;

    public void SetClearBonus(int _bonus)
    {
        if (null == txtClearBonus)
        {
            return;
        }

        txtClearBonus.text = string.Format("x{0}", _bonus);
    }

    public void SetVisibleClearImage(bool _visible)
    {
        UIMgr.SetActive(goClear, _visible);
    }
}
