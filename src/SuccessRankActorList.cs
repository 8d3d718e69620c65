/*
 * Lists the hero success ranking for one script id and difficulty in a scroll view. Init copies
 * the received rows from SuccessRankMgr and asks the scroll content for that many rows. The scroll
 * content then draws each row through OnUpdateItemSlot, which is bound in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class SuccessRankActorList : MonoBehaviour
{
	public ScrollContent_SuccessRankActorListItem	scrollContent	= null;

	/// <summary>
	/// The top success rate, reset on each update and set when row 0 is drawn; each row's bar is
	/// scaled against it.
	/// </summary>
	private float									_maxPer			= 0.0f;
	private List<RankActorInfo>						_rankActorInfoList		= new List<RankActorInfo>();


	public void Init( int _script_id, GDE_DifficultyType _diff_type )
	{
		UpdateInfoList( _script_id, _diff_type );
	}
	//-------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Takes the received hero ranking (none yet gives an empty list) and redraws the rows; the top
	/// rate is taken again from row 0.
	/// </summary>
	void UpdateInfoList( int _script_id, GDE_DifficultyType _diff_type )
	{
		_rankActorInfoList.Clear();
		_maxPer = 0.0f;

		List<RankActorInfo> info_list = SuccessRankMgr.Instance.rankData.FindRankActorInfo( _script_id, _diff_type );
		if( null != info_list )
		{
			_rankActorInfoList.AddRange( info_list );
		}

		if( null != scrollContent )
		{
			scrollContent.TryListUpdate( _rankActorInfoList.Count );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnUpdateItemSlot( int _item_idx, SuccessRankActorListItem _instance )
	{
		if( _rankActorInfoList == null || _rankActorInfoList.Count <= 0 )
		{
			return;
		}
		
		// Indexes past the end of the list are left untouched; rank numbers start at 1.
		if( _item_idx < _rankActorInfoList.Count )
		{
			if( _item_idx == 0 )
			{
				if( _maxPer != _rankActorInfoList[ _item_idx ].successPer )
				{
					_maxPer = _rankActorInfoList[ _item_idx ].successPer;
				}
			}

			_instance.Init( _item_idx + 1, _rankActorInfoList[ _item_idx ], _maxPer );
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
