/*
 * Pop-up with tabs for promotion gifts. On open it selects the first tab, shows its rewards, and
 * listens to toggle clicks until it closes. Each tab index is cast to AfterGiftType and passed to
 * promoteGroup.
 */
using UnityEngine;
using System.Collections;

using ProtoDefine;

public class SubWindow_AfterGift : SubWindow
{
    public ToggleGroupUI toggleGroup;
    public PromoteRewardGroup promoteGroup;
    public LocalizeString descText;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.afterGift;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        if(null != toggleGroup)
        {
            toggleGroup.SetDefaultToggleIndex(0);
        }

        // Tab 0 is drawn directly, before the click listener is attached.
        OnChangedToggleIndex(0, 0, toggleGroup);

        ToggleGroupUI.eventClickToggle += OnChangedToggleIndex;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ToggleGroupUI.eventClickToggle -= OnChangedToggleIndex;

        yield return null;
    }

    private void OnChangedToggleIndex(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
        // eventClickToggle is static and raised by every toggle group, so only clicks from this
        // window's group count.
        if(_groupUI == toggleGroup &&
            null != promoteGroup)
        {
            // Only the three listed types act; any other index leaves the group as it is.
            switch((AfterGiftType)_cur_index)
            {
                case AfterGiftType.firstGrade5: 
                    SetActive(false);
                    promoteGroup.Init((AfterGiftType)_cur_index);
                    break;
                case AfterGiftType.firstGrade6: 
                    SetActive(false);
                    promoteGroup.Init((AfterGiftType)_cur_index);
                    break;
                case AfterGiftType.repeatGrade6: 
                    SetActive(false);
                    promoteGroup.Init((AfterGiftType)_cur_index);
                    break;
            }
        }
    }

    /// <summary>
    /// The promote group is shown when _is_scenario is false and hidden when it is true, so every
    /// case above shows it.
    /// </summary>
    private void SetActive(bool _is_scenario)
    {
        if(null != promoteGroup)
        {
            UIMgr.SetActive(promoteGroup.gameObject, !_is_scenario);
        }
    }
}
