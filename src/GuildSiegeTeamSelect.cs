/*
 * A team selector for guild siege that redraws on changes to the siege or siege defense team and
 * can turn slot touch on or off.
 */
using UnityEngine;

public class GuildSiegeTeamSelect : TeamArenaTeamSelect 
{
    #region Property
    public bool isTouch { get; private set; }
    #endregion

    protected override void OnChangedBattleTeamMember(BattleTeamType _team_type)
    {
        if (_team_type == BattleTeamType.GuildSiegeDefense
            || _team_type == BattleTeamType.GuildSiege)
        {
            UpdateTeamGroup();
        }
    }
    public void SetTouch(bool _is_touch)
    {
        // With no slot groups, isTouch keeps its old value.
        if (null == teamSlotGroupList || teamSlotGroupList.Length <= 0)
        {
            return;
        }
        isTouch = _is_touch;

        for (int i = 0, i_max = teamSlotGroupList.Length; i < i_max; ++i)
        {
            if (null != teamSlotGroupList[i])
            {
                teamSlotGroupList[i].SetRaycast(_is_touch);
            }
        }
    }
}
