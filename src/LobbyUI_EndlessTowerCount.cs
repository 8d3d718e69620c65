using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class LobbyUI_EndlessTowerCount : MonoBehaviour
{
	public Text PointText;
	/// <summary>
	/// Unsubscribes from ticket changes when the counter is hidden.
	/// </summary>
	private void OnDisable()
	{
		AccountMgr.eventChangedEndlessTowerTicket 	-= SetTicketCount;		
		StopCoroutine(CheckReset ());
	}

	IEnumerator CheckReset ()
	{
		yield return null;
	}
}
