/*
 * Holds a team index set in the inspector and a private hero list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamArenaDefenseLeaderSkill : MonoBehaviour
{
  public int TeamIndex;
  List<ActorData> _teamList = new List<ActorData>();
}
