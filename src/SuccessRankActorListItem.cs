/*
 * Draws one hero ranking row: the hero's slot and name from the actor sheet, the rate as text and
 * as a bar, and the rank.
 */
using UnityEngine;

public class SuccessRankActorListItem : MonoBehaviour
{
	public ActorSlotUI		actorSlotUI		= null;
	public LocalizeString	actorName		= null;
	public UnityEngine.UI.Text		percentText		= null;
	public UnityEngine.UI.Image		percentBar		= null;
	public ArenaRankOrderUI	rankUI			= null;

	/// <summary>
	/// The bar is the rate against the top rate (_max_per), so the first row is full.
	/// </summary>
	public void Init( int _rank, RankActorInfo _info, float _max_per )
	{
		GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>( _info.actorID );

		if( null != actorSlotUI && null != actor_script )
		{
			actorSlotUI.Init( actor_script, 1, actor_script.LevelMax );
		}
		if( null != actorName )
		{
			// An actor id missing from the sheet gives an empty key.
			actorName.SetLocaleKey( null != actor_script ? actor_script.InName : string.Empty );
		}
		if( null != percentText )
		{
			// One decimal place: 12.34 shows as 12.3%.
			percentText.text = _info.successPer.ToString( "0.0" ) + "%";
		}
		if( null != percentBar )
		{
			// A rate of 30 against a top of 60 fills half the bar; a top of 0 leaves the bar
			// empty.
			percentBar.fillAmount = 0.0f < _max_per ? Mathf.Clamp01( _info.successPer / _max_per ) : 0.0f;
		}
		if( null != rankUI )
		{
			rankUI.SetRank( _rank );
		}
	}
}
