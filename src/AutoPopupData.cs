/*
 * Carries the arguments for one queued popup: the sub window type plus the extra values that
 * window needs. Each constructor fills only the fields its kind of window uses and leaves the rest
 * at their defaults.
 */
using UnityEngine;

internal class AutoPopupData
{
    public SubWindowType        subWinType;
    public GDE_MapType          maptype;
    public GDE_DailyRewardType  dailyRewardType;
    public int                  dailyRewardDay;
    public ActorData            actorData;
    public int                  param;
    public int                  param1;

    public AutoPopupData(SubWindowType _sub_win_type)
    {
        subWinType = _sub_win_type;
    }

    public AutoPopupData(SubWindowType _sub_win_type, GDE_MapType _map_type, int _param = 0)
    {
        subWinType = _sub_win_type;
        maptype = _map_type;
        param = _param;
    }

    public AutoPopupData(SubWindowType _sub_win_type, GDE_DailyRewardType _reward_type, int _reward_day)
    {
        subWinType = _sub_win_type;
        dailyRewardType = _reward_type;
        dailyRewardDay = _reward_day;
    }

    public AutoPopupData(SubWindowType _sub_win_type, ActorData _actor_data)
    {
        subWinType = _sub_win_type;
        actorData = _actor_data;
    }

    /// <summary>
    /// Sets only the two integer arguments; maptype, the reward fields and actorData keep their
    /// defaults.
    /// </summary>
    public AutoPopupData(SubWindowType _sub_win_type, int _param, int _param1 = 0)
    {
        subWinType = _sub_win_type;
        param = _param;
        param1 = _param1;
    }

    /// <summary>
    /// Resets to the empty popup; param and param1 keep their values.
    /// </summary>
    public void Clear()
    {
        subWinType = SubWindowType.none;
        maptype = GDE_MapType.None;
        dailyRewardType = GDE_DailyRewardType.None;
        dailyRewardDay = 0;
        actorData = null;
    }
}
