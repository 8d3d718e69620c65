/*
 * A member's siege contribution row with a rank, a bar filled against a reference value, and the
 * raw point count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeContributeListItem : GuildMemberUI 
{
    public ArenaRankOrderUI rankUI;
    public Image contributeBarImage;
    public Text percentText;

    public void Init(int _index, GuildMember _guild_member, int _default_contribute)
    {
        if (null == _guild_member)
        {
            return;
        }
        Init(_guild_member);

        if (null != rankUI)
        {
            // _index is zero-based, so index 0 shows rank 1.
            rankUI.SetRank(_index + 1);
        }

        // Points are divided by the reference: 30 of 120 fills 0.25. A reference of 0 or less
        // gives 0 and avoids dividing by zero.
        float percent = (_default_contribute <= 0) ? 0 : 
            ((float)_guild_member.guildwarPoint / (float)_default_contribute);
        if (null != contributeBarImage)
        {
            contributeBarImage.fillAmount = percent;
        }
        if (null != percentText)
        {
            percentText.text = _guild_member.guildwarPoint.ToString();
        }
    }
}
