/*
 * Holds the defense tower icons of one map as a plain array.
 */
using UnityEngine;

public class GuildSiegeDefenseTowerIconGroup : MonoBehaviour 
{
    public GuildSiegeDefenseTowerIcon[] towerArray;
}
