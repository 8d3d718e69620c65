using UnityEngine;

/// <summary>
/// Shows either the hero or the team ranking, chosen by _rankType.
/// </summary>
public class SuccessRankGroup : MonoBehaviour
{
	public SuccessRankActorList			rankActorList	= null;
	public SuccessRankTeamList			rankTeamList	= null;
	private SuccessRankType				_rankType		= SuccessRankType.rankActor;

	private int							_scriptId		= 0;
	private GDE_DifficultyType			_diffType		= GDE_DifficultyType.None;



	//-------------------------------------------------------------------------------------------------------
	void OnChangedRankData()
	{
		ChangedRankData();
	}
	//-------------------------------------------------------------------------------------------------------
	private void ChangedRankData()
	{
		// Only the visible list is refilled; the other keeps its old data until chosen.
		if( IsRankActorList() )
		{
			SetRankActorList();
		}
		else
		{
			SetRankTeamList();
		}

		SetActive();
	}
	//-------------------------------------------------------------------------------------------------------
	void SetActive()
	{
		// Exactly one of the two lists is active at a time.
		bool is_actor = IsRankActorList();

		if( null != rankActorList )
		{
			UIMgr.SetActive( rankActorList.gameObject, is_actor );
		}
		if( null != rankTeamList )
		{
			UIMgr.SetActive( rankTeamList.gameObject, !is_actor );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetRankActorList()
	{
		if( null != rankActorList )
		{
			rankActorList.Init( _scriptId, _diffType );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetRankTeamList()
	{
		if( null != rankTeamList )
		{
			rankTeamList.Init( _scriptId, _diffType );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	bool IsRankActorList()
	{
		return SuccessRankType.rankActor == _rankType;
	}

	/// <summary>
	/// Subscribing on enable and leaving on disable keeps hidden groups from reacting.
	/// </summary>
	void OnEnable()
	{
		SuccessRankMgr.eventChangedRankData	+= OnChangedRankData;
	}
	void OnDisable()
	{
		SuccessRankMgr.eventChangedRankData	-= OnChangedRankData;
	}
}
