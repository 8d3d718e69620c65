using UnityEngine;

/// <summary>
/// Row widgets for one hero in the success rate ranking.
/// </summary>
public class SuccessRankActorListItem : MonoBehaviour
{
	public ActorSlotUI		actorSlotUI		= null;
	public LocalizeString	actorName		= null;
	public UnityEngine.UI.Text		percentText		= null;
	public UnityEngine.UI.Image		percentBar		= null;
	public ArenaRankOrderUI	rankUI			= null;
}
