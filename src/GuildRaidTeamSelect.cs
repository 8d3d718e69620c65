/*
 * Raid team slots: redraws only on GuildRaid team changes and lets the prepare window switch slot
 * touch.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildRaidTeamSelect: TeamArenaTeamSelect
{
	/// <summary>
	/// Last value given to SetTouch; unchanged when no slot groups exist.
	/// </summary>
	public bool isTouch { get; private set; }

    protected override void OnChangedBattleTeamMember(BattleTeamType _team_type)
    {
        if (_team_type == BattleTeamType.GuildRaid)
        {
            UpdateTeamGroup();
        }
    }

	// 팀 슬롯 터치 on/off
	public void SetTouch(bool _is_touch)
	{
		if(null == teamSlotGroupList || 0 >= teamSlotGroupList.Length)
		{
			return;
		}

		isTouch = _is_touch;

		for(int i = 0, imax = teamSlotGroupList.Length; i < imax; ++i)
		{
			if(null != teamSlotGroupList[i])
			{
				teamSlotGroupList[i].SetRaycast(_is_touch);
			}
		}
	}
}
