/*
 * Shows one ranking, hero or team, for a script id and difficulty and keeps it current. Init
 * stores the keys and redraws from whatever SuccessRankMgr already holds, then asks the server
 * only when that ranking is missing. While the object is enabled it listens to SuccessRankMgr's
 * change event and redraws from the stored keys.
 */
using UnityEngine;

public class SuccessRankGroup : MonoBehaviour
{
	public SuccessRankActorList			rankActorList	= null;
	public SuccessRankTeamList			rankTeamList	= null;
	private SuccessRankType				_rankType		= SuccessRankType.rankActor;

	private int							_scriptId		= 0;
	private GDE_DifficultyType			_diffType		= GDE_DifficultyType.None;



	/// <summary>
	/// Shows the ranking of one boss (or floor) and difficulty. A ranking not received yet is asked
	/// of the server, and its reply refills the lists through OnChangedRankData.
	/// </summary>
	public void Init( GDE_DifficultyType _diff_type, int _script_id, SuccessRankType _rank_type, GDE_MapType _map_type )
	{
		_diffType	= _diff_type;
		_scriptId	= _script_id;
		_rankType	= _rank_type;

		// Drawn first so that cached data, or an empty list, shows at once.
		ChangedRankData();

		SuccessRankData rank_data = SuccessRankMgr.Instance.rankData;
		// Only the list for the current rank type is checked; the other list may still be missing.
		bool is_cached = IsRankActorList() ? null != rank_data.FindRankActorInfo( _scriptId, _diffType ) : null != rank_data.FindRankFormationInfo( _scriptId, _diffType );
		if( false == is_cached )
		{
			SuccessRankMgr.Instance.TrySuccessRank( _scriptId, _map_type, (int)_diffType );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnChangedRankData()
	{
		ChangedRankData();
	}
	//-------------------------------------------------------------------------------------------------------
	private void ChangedRankData()
	{
		if( IsRankActorList() )
		{
			SetRankActorList();
		}
		else
		{
			SetRankTeamList();
		}

		// The hero list is shown for rankActor, and the team list for every other type.
		SetActive();
	}
	//-------------------------------------------------------------------------------------------------------
	void SetActive()
	{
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

	void OnEnable()
	{
		// Subscribed only while enabled, so a disabled group does not redraw when replies arrive.
		SuccessRankMgr.eventChangedRankData	+= OnChangedRankData;
	}
	void OnDisable()
	{
		SuccessRankMgr.eventChangedRankData	-= OnChangedRankData;
	}
}
