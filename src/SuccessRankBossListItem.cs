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


	public void SetSelectImage( bool _active )
	{
		UIMgr.SetActive( selectImageObj, _active );
	}
}
