/*
 * Draws one team ranking row. It builds a battle group from the team's actor ids, hands that group
 * to the deployment UI, shows the UI's melee and ranged counts, and shows the rank.
 */
using UnityEngine;

public class SuccessRankTeamListItem : MonoBehaviour
{
	public ActorDeploymentGroupUI	deplymentGroupUI	= null;
	public ArenaRankOrderUI			rankUI				= null;
	public LocalizeString			countText			= null;

	public void Init( int _rank, RankFormationInfo _info )
	{
		if( null != deplymentGroupUI )
		{
			BattleActorDataGroup battleGroup = null;
			SetBattleActorDataGrooup( out battleGroup, _info.actorIDList.ToArray() );
			deplymentGroupUI.Init( battleGroup );

			if( null != countText )
			{
				// The counts are read from the deployment UI after its Init, so they follow the
				// group just built.
				countText.SetLocaleKey( "ui_arena_match_enemyteam", deplymentGroupUI.meleeCount.ToString(), deplymentGroupUI.rangeCount.ToString() );
			}
		}
		if( null != rankUI )
		{
			rankUI.SetRank( _rank );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetBattleActorDataGrooup( out BattleActorDataGroup _group, int[] _id_array )
	{
		_group = new BattleActorDataGroup();
		BattleActorData group_data;
		int array_length = _id_array.Length;
		for( int i = 0; i < array_length; ++i )
		{
			group_data = new BattleActorData();
			// Each actor is made from its id, with 1 and zeros as the remaining values.
			group_data.InitData_InField( _id_array[ i ], 1, 0, 0, 0, 0f, 0f, 0f, 0f, 0f, 0f );
			_group.AddActor( group_data, false );
		}
	}
}
