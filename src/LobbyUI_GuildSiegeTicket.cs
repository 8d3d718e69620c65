using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_GuildSiegeTicket : MonoBehaviour
{
    public Text ticketCountText;

    void OnEnable()
    {
        // Draws the current count before listening; later changes arrive through the war manager
        // event.
        UpdateTicket();

        // == update event
        GuildWarMgr.eventChangedRemainPlayAttackChance += OnChangedRemainPlayAttackChance;
    }

    void OnDisable()
    {
        // : remove event
        GuildWarMgr.eventChangedRemainPlayAttackChance -= OnChangedRemainPlayAttackChance;
    }

    /// <summary>
    /// My attacks left in the attack match, or the full count when I am not in one.
    /// </summary>
    void UpdateTicket()
    {
        GWarAttackPlayerInfo my_info = GuildWarMgr.Instance.curGWarInfo.attackInfo.GetAttackPlayerInfo(AccountMgr.Instance.accountUid);
        SetTicketText((null != my_info) ? my_info.remainAttackChance : GameDB.Guild.AttackChance);
    }

    void SetTicketText(int _count)
    {
        if (null != ticketCountText)
        {
            ticketCountText.text = _count.ToString();
        }
    }

    /// <summary>
    /// The remaining attack chance is shown as the siege ticket count.
    /// </summary>
    void OnChangedRemainPlayAttackChance(int remainAttackChance)
    {
        SetTicketText(remainAttackChance);
    }
}
