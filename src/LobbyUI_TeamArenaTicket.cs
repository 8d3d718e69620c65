/*
 * Shows the team arena ticket count as a plain number. It is read on enable and then updated from
 * the account manager's change event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_TeamArenaTicket : MonoBehaviour
{
    public Text ticketCountText;

    private IEnumerator _refreshTicketProcess;

    void OnDisable()
    {
        AccountMgr.eventChangedTeamArenaTicket -= notifyChangedTeamArenaTicket;
    }

    void notifyChangedTeamArenaTicket(int _ticket_count)
    {
        SetTicket(_ticket_count);
    }

    void OnEnable()
    {
        // The current value is shown first, and the handler is subscribed after that.
        SetTicket(AccountMgr.Instance.teamArenaTicket);
        AccountMgr.eventChangedTeamArenaTicket += notifyChangedTeamArenaTicket;
    }

    void SetTicket(int _ticket_count)
    {
        // Without a text target, the count is not shown.
        if (null != ticketCountText)
            ticketCountText.text = _ticket_count.ToString();
    }
}
