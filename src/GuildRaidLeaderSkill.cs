/*
 * Holds only a private, initially empty list of actor data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildRaidLeaderSkill : MonoBehaviour
{
    private List<ActorData> _teamList = new List<ActorData>();
}
