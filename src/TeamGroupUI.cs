/*
 * Marks which teams an actor belongs to by clearing every group marker and then activating markers
 * by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamGroupUI : MonoBehaviour
{

	public List<GameObject> Grouplist;

	// Use this for initialization
	public void InitTeamGroup(ActorData _actor )
    {
        Clear();
		// exploration 방어팀에서 치트로 저장이 안될수도 있을때 
		if(null == _actor)
		{
			return;
		}

		// 그뤂에 속해 있을경우 
		for(int i=0; i<5; i++)
		{
			if(true == _actor.IsTeamMember(BattleTeamType.Normal, i))
            {
                SetGroup((i + 1));
            }
		}

		// Any of the four arena defense teams lights the single marker 6.
		if(_actor.IsTeamMember(BattleTeamType.SingleArenaDefense) == true || _actor.IsTeamMember(BattleTeamType.TeamArenaDefense) == true || _actor.IsTeamMember(BattleTeamType.SingleArenaMinorDefense) == true || _actor.IsTeamMember(BattleTeamType.WorldTeamArenaDefense) == true )
        {
			// 아레나는 6
			SetGroup(6);
        }

        if (_actor.IsTeamMember(BattleTeamType.GuildSiegeDefense))
        {
            // 길드점령은 길드 방어에 보여주는 전투팀그룹
            SetGroup(9);
        }
        // 대장인경우 
        if ( _actor.IsTeamLeader ) {
            SetGroup(0);
        }

		//대원정대
		if(_actor.isExploreTeamMember == true )
		{
			SetGroup(8);
		}
	}

	public void SetGroup(int _index)
	{
		if( -1 == _index ) {
			return ;
		}

		// The index must lie within Grouplist, which needs at least ten entries for marker 9; -1
		// is ignored.
		Grouplist[_index].SetActive(true);
	}

	//그룹 clear
	public void Clear()
    {
		int count= Grouplist.Count;
		for(int i =0;i<count;i++)
		{
			Grouplist[i].SetActive(false);
		}
	}
}
