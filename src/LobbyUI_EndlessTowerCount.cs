using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class LobbyUI_EndlessTowerCount : MonoBehaviour
{
	public Text PointText;
	private void OnEnable()
	{
		SetTicketCount(AccountMgr.Instance.endlessTowerTicket);
		AccountMgr.eventChangedEndlessTowerTicket 	+= SetTicketCount;
	}

	void SetTicketCount(int _count)
	{
		if (null != PointText)
			PointText.text = _count.ToString();
	}

	/// <summary>
	/// Ticket changes update the count while the counter is shown.
	/// </summary>
	private void OnEnable()
	{
		AccountMgr.eventChangedEndlessTowerTicket 	+= SetTicketCount;
	}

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

	void SetTicketCount (int _ticket_count)
	{
		if (null != PointText)
		{
			PointText.text = _ticket_count.ToString ();
		}
	}
}
