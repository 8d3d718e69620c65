/*
 * Shows one promotion reward track in a popup that closes on a touch. The static rewardInfo is set
 * before opening, and on open the group is filled from it. A touch closes the window only after
 * three seconds have passed. Closing clears rewardInfo and removes the touch handler.
 */
using System.Collections;
using UnityEngine;

public class SubWindow_PromoteReward : SubWindow
{
    /// <summary>
    /// Set by the caller before the window opens, and read once in OnProcess_Open.
    /// </summary>
    public static PromoteRewardInfo rewardInfo;

    public PromoteRewardGroup rewardGroup;

    /// <summary>
    /// Stays false until the delay finishes, so touches made during the first three seconds are
    /// ignored.
    /// </summary>
    private bool _isTouch = false;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.promoteReward;
    }

    protected override void InitWindow()
    {

    }

    protected override IEnumerator OnProcess_Open()
    {
        if (null != rewardGroup)
        {
            rewardGroup.Init(rewardInfo.dailyType, rewardInfo.rewardDay);
        }

        StartCoroutine(OnProcess_Delay());

        TouchEvent.eventClick += OnClickEvent;
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        _isTouch = false;
        // Clear resets the static struct in place, so the next opening starts from type None and
        // day 0 unless the caller sets new data.
        rewardInfo.Clear();

        TouchEvent.eventClick -= OnClickEvent;
        yield return null;
    }
    private void OnClickEvent(int _id, float _curX, float _curY)
    {
        if (_isTouch)
        {
            CloseWindow();
        }
    }

    private IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(3.0f);
        _isTouch = true;
    }

    public struct PromoteRewardInfo
    {
        public GDE_DailyRewardType dailyType;
        public int rewardDay;
        public void SetData(GDE_DailyRewardType _type, int _day)
        {
            dailyType = _type;
            rewardDay = _day;
        }

        public void Clear()
        {
            dailyType = GDE_DailyRewardType.None;
            rewardDay = 0;
        }
    }
}
