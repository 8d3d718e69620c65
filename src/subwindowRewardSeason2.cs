/*
 * SubWindow of type Season2specialReward whose init, open and close steps do nothing beyond
 * yielding one frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class subwindowRewardSeason2 : SubWindow {
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.Season2specialReward;
    }

    protected override void InitWindow()
    {
    }
	
	protected override IEnumerator OnProcess_Open()
    {
        yield return null;
	}

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
