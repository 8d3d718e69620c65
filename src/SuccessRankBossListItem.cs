using UnityEngine;

/// <summary>
/// Row for one boss; actorScript supplies the name key the list shows for the selected boss.
/// </summary>
public class SuccessRankBossListItem : MonoBehaviour
{
	public ActorSlotUI							actorSlot		= null;
	public LocalizeString						actorName		= null;
	public GameObject							selectImageObj	= null;

	public GDS_ClientDefine.GDS_Actor actorScript {	get; private set; }
	private int									_groupID		= 0;


	/// <summary>
	/// One boss row: its group id (handed on when the row is chosen) and its hero.
	/// </summary>
	public void Init( int _group_id, int _boss_id )
	{
		_groupID = _group_id;
		actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>( _boss_id );

		if( null != actorSlot && null != actorScript )
		{
			actorSlot.Init( actorScript, 1, actorScript.LevelMax, 0, 0, 0, true );
		}
		if( null != actorName )
		{
			actorName.SetLocaleKey( null != actorScript ? actorScript.InName : string.Empty );
		}
	}

	/// <summary>
	/// Choosing the row makes its boss the selected one of the special dungeon.
	/// </summary>
	public void OnClickBoss()
	{
		BattleHandle_SpecialDungeon handle = BattleHandle.GetBattleHandler( GDE_MapType.SpecialDungeon ) as BattleHandle_SpecialDungeon;
		if( null != handle )
		{
			handle.SetEventSelectedBoss( _groupID );
		}
	}

	public void SetSelectImage( bool _active )
	{
		UIMgr.SetActive( selectImageObj, _active );
	}
}
