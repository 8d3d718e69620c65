/*
 * One battle detail row, with the attacker and the defender each shown by their own
 * GuildSiegeInfoUI.
 */
using UnityEngine;

public class GuildSiegeBattleDetailListItem : MonoBehaviour 
{
    public GuildSiegeInfoUI attackInfo;
    public GuildSiegeInfoUI defenseInfo;

    public void Init(GWarPlayInfo _play_info)
    {
        if (null == _play_info)
        {
            return;
        }

        // A playResult of 1 means the attacker won, and the defender side gets the opposite mark.
        bool is_win = (1 == _play_info.playResult);
        if (null != attackInfo)
        {
            attackInfo.Init(_play_info.attackPlayer, _play_info.kill, is_win);
        }
        if (null != defenseInfo)
        {
            defenseInfo.Init(_play_info.defensePlayer, _play_info.dKill, !is_win);
        }
    }
}
