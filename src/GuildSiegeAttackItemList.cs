/*
 * A guild info row type that adds nothing to GuildInfoUI.
 */
using UnityEngine;

public class GuildSiegeAttackItemList : GuildInfoUI 
{
}
