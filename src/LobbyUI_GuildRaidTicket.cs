/*
 * Shows the guild raid tickets left against the fixed maximum in GameDB. For example, 3 tickets
 * with a maximum of 5 shows "3/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_GuildRaidTicket : MonoBehaviour
{
    public Text valueText;

    private void OnEnable()
    {
        SetTicket(GuildRaidMgr.Instance.remainCount);
        // The current count is shown before subscribing, and later changes arrive through the
        // account manager event.
        AccountMgr.eventChangedGuildRaidTicket += notifyChangedTicket;
    }

    private void OnDisable()
    {
        AccountMgr.eventChangedGuildRaidTicket -= notifyChangedTicket;
    }

    void SetTicket(int value)
    {
        if(null != valueText)
        {
            valueText.text = Helper_Account.ConvertGoodsNumber(value) + "/" + GameDB.Guild.GuildRaid_MaxTicket;
            
            // Rich text follows whether the formatted count contains "color".
            valueText.supportRichText = valueText.text.Contains("color");
        }
    }

    void notifyChangedTicket(int value)
    {
        SetTicket(value);
    }

    public void Update()
    {

    }
}
