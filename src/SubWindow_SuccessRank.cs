/*
 * Shows success rankings for either the special dungeon or the ancient god raid, with a boss list,
 * a difficulty picker and a ranking group that shows hero or team rankings. On open, SetInit picks
 * the dungeon kind and group from the current battle, and then difficulty index 0 and rank type 0
 * are applied. SetInit has to run first because the difficulty conversion and the map type depend
 * on _isSpecial. After that, picking a difficulty, selecting a boss through the special dungeon's
 * event or clicking a rank toggle changes one of _diffType, _groupID or _rankType. The boss list
 * and ranking are then redrawn from all three.
 */
using UnityEngine;
using System.Collections;

public partial class SubWindow_SuccessRank : SubWindow
{
	/// <summary>
	/// The starting index used on open for the rank toggle, the difficulty and the rank type alike.
	/// </summary>
	private const	int	INIT_INDEX		= 0;


	public SuccessRankBossList	rankBossList		= null;
	public SuccessRankGroup		rankGroup			= null;
	public ToggleGroupUI		toggleGroupUI		= null;
	public LocalizeString		diffText			= null;
	public GameObject			diffSpecialListObj	= null;
	public GameObject			diffRaidListObj		= null;
public GameObject    TutorialGameObject_1;

	public GameObject[]			selectSpecialObjArray	= null;
	public GameObject[]			selectRaidObjArray		= null;
	/// <summary>
	/// Highlight objects of the current dungeon kind, chosen in SetInit from either the special
	/// array or the raid array.
	/// </summary>
	private GameObject[]		curSelectGroup			= null;

	private SuccessRankType		_rankType		= SuccessRankType.rankActor;
	private GDE_DifficultyType	_diffType		= GDE_DifficultyType.None;
	private bool				_isSpecial		= false;
	/// <summary>
	/// Group id of the dungeon whose bosses and rankings are shown.
	/// </summary>
	private int					_groupID		= 1;


	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.successRank;
	}
	protected override void InitWindow()
	{
	}
	protected override IEnumerator OnProcess_Open()
	{
		SetInit();
		// This only moves the toggle UI; _rankType itself is set by the SetRankGroup call below.
		SetRankType( INIT_INDEX );
		// Sets _diffType before the ranking group reads it.
		SetBossList( INIT_INDEX );
		SetRankGroup( INIT_INDEX );
		// 특별 던전 현재 선택된 보스.
		BattleHandle_SpecialDungeon.eventSelectedBoss	+= OnSelectedBoss;
		// 특별 던전 랭킹 랭커 타입.
		ToggleGroupUI.eventClickToggle					+= OnClickToggle;
		yield return null;
	}
	protected override IEnumerator OnProcess_Close()
	{
		BattleHandle_SpecialDungeon.eventSelectedBoss	-= OnSelectedBoss;
		ToggleGroupUI.eventClickToggle					-= OnClickToggle;
		yield return null;
	}

	//-------------------------------------------------------------------------------------------------------
	// 난이도.
	//-------------------------------------------------------------------------------------------------------
	public void OnClickOpenDiffList()
	{
		if( _isSpecial )
		{
			SetActiveSpecialDiffList( true );
		}
		else
		{
			SetActiveRaidDiffList( true );
		}

		SetSelectImage();
	}
	//-------------------------------------------------------------------------------------------------------
	void SetSelectImage()
	{
		// :모두 끄고..
		CloseSelectImage();

		// :해당 인덱스 켜기.
		int index = (int)( _isSpecial ? _diffType : (GDE_DifficultyType)GetConvertDropdownDiffType( _diffType ) );
		// For the special dungeon the highlight index is the difficulty's own enum number; for the
		// raid it goes through the dropdown mapping, the inverse of the one used when a difficulty
		// is picked. An index outside the array shows no highlight.
		if( curSelectGroup != null && 0 <= index && index < curSelectGroup.Length )
		{
			UIMgr.SetActive( curSelectGroup[ index ], true );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void CloseSelectImage()
	{
		// Turns every highlight off; a null or empty group does nothing.
		if( curSelectGroup != null && 0 < curSelectGroup.Length )
		{
			for( int i = 0, i_max = curSelectGroup.Length; i < i_max; ++i )
			{
				UIMgr.SetActive( curSelectGroup[ i ], false );
			}
		}
	}
	//-------------------------------------------------------------------------------------------------------
	public void OnClickDifficulty( int _index )
	{
		// The chosen difficulty also redraws the text and the boss list; the ranking keeps its
		// rank type and group.
		SetBossList( _index );
		SetRankGroup();

		if( _isSpecial )
		{
			SetActiveSpecialDiffList( false );
		}
		else
		{
			SetActiveRaidDiffList( false );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetActiveSpecialDiffList( bool _is_active )
	{
		if( null != diffSpecialListObj )
		{
			UIMgr.SetActive( diffSpecialListObj, _is_active );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetActiveRaidDiffList( bool _is_active )
	{
		if( null != diffRaidListObj )
		{
			UIMgr.SetActive( diffRaidListObj, _is_active );
		}
	}

	//-------------------------------------------------------------------------------------------------------
	void OnClickToggle( int _prev_index, int _cur_index, ToggleGroupUI _groupUI )
	{
		SetRankGroup( _cur_index );
	}
	//-------------------------------------------------------------------------------------------------------
	void OnSelectedBoss( int _group_id )
	{
		// The difficulty and rank type stay as they are; only the group changes, and with it the
		// highlighted boss and the ranking.
		_groupID = _group_id;
		SetBossList();
		SetRankGroup();
	}

	//-------------------------------------------------------------------------------------------------------
	void SetBossList( int _index )
	{
		// :던전타입에 따라서 Index를 변환해줘야 한다.
		_diffType = _isSpecial ? (GDE_DifficultyType)_index : GetConvertDropdownIndex( _index );
		// _diffType now holds the picked difficulty. For the special dungeon it is the index read
		// as an enum number. For the raid it is the index mapped by GetConvertDropdownIndex, which
		// gives None for an index it does not know.
		SetBossList();
		// :텍스트.
		SetTextDiffType();
	}
	//-------------------------------------------------------------------------------------------------------
	void SetBossList()
	{
		// Redraws the boss rows for the current difficulty and group; the group decides which row
		// is highlighted.
		if( null != rankBossList )
		{
			rankBossList.Init( _diffType, _groupID, _isSpecial );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetTextDiffType()
	{
		if( null != diffText )
		{
			// The difficulty's enum name is used as the locale key, so each value needs a matching
			// text entry.
			diffText.SetLocaleKey( _diffType.ToString() );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetRankGroup()
	{
		if( null != rankGroup )
		{
			// The map type tells the ranking request which dungeon kind it is for.
			rankGroup.Init( _diffType, _groupID, _rankType, _isSpecial ? GDE_MapType.SpecialDungeon : GDE_MapType.AncientGodRaid );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void SetRankGroup( int _index )
	{
		// The index is read as the rank type, so the toggle order must follow SuccessRankType's
		// values.
		_rankType = (SuccessRankType)_index;
		SetRankGroup();
	}
	//-------------------------------------------------------------------------------------------------------
	// :열 때의 던전. 지금 전투가 고대신 레이드면 그 레이드, 아니면 특별 던전. 고른 그룹이 없으면 1.
	void SetInit()
	{
		// When the running battle is not the ancient god raid, the window works on the special
		// dungeon.
		BattleHandle_AncientGodRaid raid_handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_AncientGodRaid>();
		_isSpecial = null == raid_handle;

		DungeonData group = _isSpecial ? ( (BattleHandle_SpecialDungeon)BattleHandle.GetBattleHandler( GDE_MapType.SpecialDungeon ) ).selectDugeonGroup : raid_handle.selectDugeonGroup;
		_groupID = null != group ? group.iGroupID : 1;

		curSelectGroup = _isSpecial ? selectSpecialObjArray : selectRaidObjArray;
		// Both lists start hidden, and no highlight is on until a list is opened.
		CloseSelectImage();
		SetActiveSpecialDiffList( false );
		SetActiveRaidDiffList( false );
	}
	//-------------------------------------------------------------------------------------------------------
	void SetRankType( int _index )
	{
		if( null != toggleGroupUI )
		{
			toggleGroupUI.SetToggleOnIndex( _index );
		}
	}
	//-------------------------------------------------------------------------------------------------------
	// :특별 던전..
	int GetConvertDropdownDiffType( GDE_DifficultyType _diff_type )
	{
		// Difficulties other than Special1 to Special13, None included, map to Special1's dropdown
		// index.
		switch( _diff_type )
		{
		case GDE_DifficultyType.Special1:	return	(int)DropdownSpecialDiffType.Special1;
		case GDE_DifficultyType.Special2:	return	(int)DropdownSpecialDiffType.Special2;
		case GDE_DifficultyType.Special3:	return	(int)DropdownSpecialDiffType.Special3;
		case GDE_DifficultyType.Special4:	return	(int)DropdownSpecialDiffType.Special4;
		case GDE_DifficultyType.Special5:	return	(int)DropdownSpecialDiffType.Special5;
		case GDE_DifficultyType.Special6:	return	(int)DropdownSpecialDiffType.Special6;
		case GDE_DifficultyType.Special7:	return	(int)DropdownSpecialDiffType.Special7;
		case GDE_DifficultyType.Special8:	return	(int)DropdownSpecialDiffType.Special8;
		case GDE_DifficultyType.Special9:	return	(int)DropdownSpecialDiffType.Special9;
		case GDE_DifficultyType.Special10:	return	(int)DropdownSpecialDiffType.Special10;
		case GDE_DifficultyType.Special11:	return	(int)DropdownSpecialDiffType.Special11;
		case GDE_DifficultyType.Special12:	return	(int)DropdownSpecialDiffType.Special12;
		case GDE_DifficultyType.Special13:	return	(int)DropdownSpecialDiffType.Special13;
		}
		return (int)DropdownSpecialDiffType.Special1;
	}
	//-------------------------------------------------------------------------------------------------------
	GDE_DifficultyType GetConvertDropdownIndex( int _index )
	{
		// An index with no dropdown entry gives None.
		switch( (DropdownSpecialDiffType)_index )
		{
		case DropdownSpecialDiffType.Special1:	return	GDE_DifficultyType.Special1;
		case DropdownSpecialDiffType.Special2:	return	GDE_DifficultyType.Special2;
		case DropdownSpecialDiffType.Special3:	return	GDE_DifficultyType.Special3;
		case DropdownSpecialDiffType.Special4:	return	GDE_DifficultyType.Special4;
		case DropdownSpecialDiffType.Special5:	return	GDE_DifficultyType.Special5;
		case DropdownSpecialDiffType.Special6:	return	GDE_DifficultyType.Special6;
		case DropdownSpecialDiffType.Special7:	return	GDE_DifficultyType.Special7;
		case DropdownSpecialDiffType.Special8:	return	GDE_DifficultyType.Special8;
		case DropdownSpecialDiffType.Special9:	return	GDE_DifficultyType.Special9;
		case DropdownSpecialDiffType.Special10:	return	GDE_DifficultyType.Special10;
		case DropdownSpecialDiffType.Special11:	return	GDE_DifficultyType.Special11;
		case DropdownSpecialDiffType.Special12:	return	GDE_DifficultyType.Special12;
		case DropdownSpecialDiffType.Special13:	return	GDE_DifficultyType.Special13;
		}
		return GDE_DifficultyType.None;
	}
}
