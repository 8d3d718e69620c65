using UnityEngine;

/// <summary>
/// Holds only references for the wildcard marker and attack keys; the rest comes from
/// GuildMemberUI.
/// </summary>
public class GuildSiegeAttackMemberListItem : GuildMemberUI 
{
    public GameObject wildCardObj;
    public GameObject[] attackKeyArray;
}
