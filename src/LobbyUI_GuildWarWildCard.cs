/*
 * Shows remaining guild war wild cards against their maximum as "remain/max", taken from the
 * current war's attack info. For example, 1 of 3 shows "1/3".
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_GuildWarWildCard : MonoBehaviour
{
    public Text txtWildCard;

    private void OnEnable()
    {
        UpdateWildCard();

        GuildWarMgr.eventChangedRemainWildCard += OnChangedRemainGuildWarWildCard;
    }

    private void OnDisable()
    {
        GuildWarMgr.eventChangedRemainWildCard -= OnChangedRemainGuildWarWildCard;
    }

    private void UpdateWildCard()
    {
        GWarMatchInfo attack_info = GuildWarMgr.Instance.curGWarInfo.attackInfo;
        SetWildCard(attack_info.remainWildCard, attack_info.wildcardMax);
    }

    private void OnChangedRemainGuildWarWildCard(int _remain)
    {
        // The change event carries only the remaining count, so the maximum is read again from the
        // manager.
        SetWildCard(_remain, GuildWarMgr.Instance.curGWarInfo.attackInfo.wildcardMax);
    }

    private void SetWildCard(int _remain, int _max)
    {
        // Without a text target, nothing is written.
        if (null == txtWildCard)
            return;

        txtWildCard.text = string.Format("{0}/{1}", _remain, _max);
    }
}
