/*
 * Reward subwindow that hosts two reward sections. Open calls OnEnter on each section that is
 * assigned, and close calls OnExcute on each. Unassigned sections are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class subwindowRewardCollection : SubWindow
{
    public zemerEventReward ZemerEventReward;
    public BeginerGiftReward BeginerGiftReward;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.rewardCollection;
    }

    protected override void InitWindow()
    {

    }

    protected override IEnumerator OnProcess_Open()
    {
        if (null != ZemerEventReward)
        {
            ZemerEventReward.OnEnter();
        }

        if(null != BeginerGiftReward)
        {
            BeginerGiftReward.OnEnter();
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Removes that section's mission reward subscription.
        if (null != ZemerEventReward)
        {
            ZemerEventReward.OnExcute();
        }

        if (null != BeginerGiftReward)
        {
            BeginerGiftReward.OnExcute();
        }        
       
        yield return null;
    }
}
