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
    /// The remaining attack chance is shown as the siege ticket count.
    /// </summary>
    void OnChangedRemainPlayAttackChance(int remainAttackChance)
    {
        SetTicketText(remainAttackChance);
    }
}
