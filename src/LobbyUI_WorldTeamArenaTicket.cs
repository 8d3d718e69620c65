/*
 * Shows the world team arena ticket count: the current value from AccountMgr on enable, then each
 * value passed by the change event until disable removes the handler.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine;

public partial class LobbyUI_WorldTeamArenaTicket : MonoBehaviour
{
    public Text ticketCountText = null;
	public TooltipData_Desc tooltipDataDesc = null;

	//=========================================================
	void OnDisable()
	{
		AccountMgr.eventChangedWorldTeamArenaTicket -= notifyChangedTeamArenaTicket;
	}

	void notifyChangedTeamArenaTicket(int _ticket_count)
	{
		SetTicket(_ticket_count);
	}

    void OnEnable()
    {
        SetTicket(AccountMgr.Instance.worldTeamArenaTicket);
        AccountMgr.eventChangedWorldTeamArenaTicket += notifyChangedTeamArenaTicket;
    }

    void SetTicket(int _ticket_count)
    {
        if (null != ticketCountText)
            ticketCountText.text = _ticket_count.ToString();
    }
}
