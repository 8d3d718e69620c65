/*
 * Behaves as its base and shares the base's single static data.
 */
using UnityEngine;

public class GuildSiegeHistory_Defense : GuildSiegeHistory_Attack 
{
}
