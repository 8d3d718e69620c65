/*
 * Shows the endless tower ticket count: set from AccountMgr on enable, then from each ticket
 * change event until disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class LobbyUI_EndlessTowerCount : MonoBehaviour
{
	public Text PointText;
	private void OnEnable()
	{
		// Set before subscribing, so the text is filled even if no event follows.
		SetTicketCount(AccountMgr.Instance.endlessTowerTicket);
		AccountMgr.eventChangedEndlessTowerTicket 	+= SetTicketCount;
	}

	private void OnDisable()
	{
		AccountMgr.eventChangedEndlessTowerTicket 	-= SetTicketCount;		
		StopCoroutine(CheckReset ());
	}

	IEnumerator CheckReset ()
	{
		yield return null;
	}

	void SetTicketCount (int _ticket_count)
	{
		if (null != PointText)
		{
			PointText.text = _ticket_count.ToString ();
		}
	}
}
