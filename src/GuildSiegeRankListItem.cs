/*
 * A guild rank row: GuildInfoUI plus rank order and grade name widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeRankListItem : GuildInfoUI 
{
    public ArenaRankOrderUI rankUI;
    public LocalizeString gradeName;
}
