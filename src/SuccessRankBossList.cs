/*
 * Lists the bosses of every dungeon group at one difficulty, for the special dungeon or the
 * ancient god raid, and marks the boss of the selected group. Init finds the selected boss and
 * rebuilds the id list by scanning the sheets for groups 1 up to the highest group id. It then
 * asks the scroll content for that many rows, and each drawn row comes back through
 * OnUpdateItemSlot, which is bound in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class SuccessRankBossList : MonoBehaviour
{
	public LocalizeString					bossNameText	= null;
	public ScrollContent_SuccessRankBossListItem scrollContent	= null;
	/// <summary>
	/// Highest group id in the current dungeon kind's sheet, set by SetBossList.
	/// </summary>
	private int								_maxGroupID		= 0;
	/// <summary>
	/// Boss id of the selected group; rows with the same id are highlighted.
	/// </summary>
	private int								_selectBossID	= 0;

	private List<int>						_bossIDList		= new List<int>();


	public void Init( GDE_DifficultyType _diff_type, int _group_id, bool _isSpecial )
	{
		_selectBossID = GetBossActor( _group_id, _diff_type, _isSpecial );
		SetBossList( _diff_type, _isSpecial );
		if( null != scrollContent )
		{
			scrollContent.TryListUpdate( _bossIDList.Count );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnUpdateItemSlot( int _item_idx, SuccessRankBossListItem _instance )
	{
		if( _bossIDList == null || _bossIDList.Count <= 0 )
		{
			return;
		}

		if( 0 <= _item_idx && _item_idx < _bossIDList.Count )
		{
			// The row's position plus one is handed to it as its group id.
			_instance.Init( _item_idx + 1, _bossIDList[ _item_idx ] );
			bool is_equal = _bossIDList[ _item_idx ] == _selectBossID;
			_instance.SetSelectImage( is_equal );
			if( is_equal )
			{
				// The boss name label changes only when the highlighted row is drawn.
				SetBossNameText( _instance.actorScript.InName );
			}
		}
	}

	//-------------------------------------------------------------------------------------------------------
	void SetBossNameText( string _key )
	{
		if( null != bossNameText )
		{
			bossNameText.SetLocaleKey( _key );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetBossList(
		GDE_DifficultyType	_diff_type,
		bool				_isSpecial
	)
	{
		_bossIDList.Clear();

		SetMaxGroupID( _isSpecial );
		int boss_id = 0;
		// Groups whose boss lookup gives 0 are left out. Example: with groups 1 to 3, where group
		// 2 has no row at this difficulty, the list gets two entries, the bosses of groups 1 and
		// 3.
		for( int i = 0; i < _maxGroupID; ++i )
		{
			boss_id = GetBossActor( i + 1, _diff_type, _isSpecial );
			if( 0 < boss_id )
			{
				_bossIDList.Add( boss_id );
			}
		}
	}

	/// <summary>
	/// The boss hero of a dungeon group at a difficulty: the special dungeon's boss map (Map2), or
	/// the ancient god raid's one map. 0 when the sheets hold no such dungeon.
	/// </summary>
	int GetBossActor( int _group_id, GDE_DifficultyType _diff_type, bool _isSpecial )
	{
		int boss_map_id = 0;
		if( _isSpecial )
		{
			foreach( GDS_ClientDefine.GDS_SpecialDungeon script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialDungeonMgr>().DataList.Values )
			{
				// The first row with this group and difficulty is used; any later duplicates are
				// ignored.
				if( script.GroupID == _group_id && script.DifficultyType == _diff_type )
				{
					boss_map_id = script.Map2;
					break;
				}
			}
		}
		else
		{
			foreach( GDS_ClientDefine.GDS_AncientGodRaid script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AncientGodRaidMgr>().DataList.Values )
			{
				if( script.GroupID == _group_id && script.DifficultyType == _diff_type )
				{
					boss_map_id = script.MapID;
					break;
				}
			}
		}

		GDS_ClientDefine.GDS_MapMobInfo mob = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>( boss_map_id );
		return null != mob ? mob.BossActor : 0;
	}
	//-------------------------------------------------------------------------------------------------------
	/// <summary>
	/// The highest group id of the dungeon kind's sheet.
	/// </summary>
	void SetMaxGroupID( bool _isSpecial )
	{
		// An empty sheet leaves this at 0, so the boss list ends up empty.
		_maxGroupID = 0;
		if( _isSpecial )
		{
			foreach( GDS_ClientDefine.GDS_SpecialDungeon script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_SpecialDungeonMgr>().DataList.Values )
			{
				_maxGroupID = Mathf.Max( _maxGroupID, script.GroupID );
			}
		}
		else
		{
			foreach( GDS_ClientDefine.GDS_AncientGodRaid script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AncientGodRaidMgr>().DataList.Values )
			{
				_maxGroupID = Mathf.Max( _maxGroupID, script.GroupID );
			}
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
