/*
 * Lists the team formation ranking for one script id and difficulty. Init copies the received rows
 * from SuccessRankMgr and asks the scroll content for that many rows. The scroll content draws
 * them through OnUpdateItemSlot, which is bound in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class SuccessRankTeamList : MonoBehaviour
{
	public ScrollContent_SuccessRankTeamListItem	scrollContent	= null;

	private List<RankFormationInfo>				_rankFormationInfoList	= new List<RankFormationInfo>();


	public void Init( int _script_id, GDE_DifficultyType _diff_type )
	{
		UpdateInfoList( _script_id, _diff_type );
	}
	//-------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Takes the received team ranking (none yet gives an empty list) and redraws the rows.
	/// </summary>
	void UpdateInfoList( int _script_id, GDE_DifficultyType _diff_type )
	{
		// Cleared first so that a ranking not yet received shows no old rows.
		_rankFormationInfoList.Clear();

		List<RankFormationInfo> info_list = SuccessRankMgr.Instance.rankData.FindRankFormationInfo( _script_id, _diff_type );
		if( null != info_list )
		{
			_rankFormationInfoList.AddRange( info_list );
		}

		if( null != scrollContent )
		{
			scrollContent.TryListUpdate( _rankFormationInfoList.Count );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnUpdateItemSlot( int _item_idx, SuccessRankTeamListItem _instance )
	{
		if( _rankFormationInfoList == null || _rankFormationInfoList.Count <= 0 )
		{
			return;
		}

		// Indexes past the end of the list are skipped; the rank shown is the index plus one.
		if( _item_idx < _rankFormationInfoList.Count )
		{
			_instance.Init( _item_idx + 1, _rankFormationInfoList[ _item_idx ] );
		}
	}

	void Awake()
	{
		if( null != scrollContent )
		{
			scrollContent.eventItemUpdate = OnUpdateItemSlot;
		}
	}
}
