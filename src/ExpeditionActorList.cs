/*
 * Reloads the shared actor list only when the changed team is the expedition team.
 */
using UnityEngine;

public class ExpeditionActorList : TeamArenaActorList
{
	protected override void	OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		if(BattleTeamType.Expedition == _team_type)
			this._actorDataList.ReloadActorList(true);
	}
}
