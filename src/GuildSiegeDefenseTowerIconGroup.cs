using UnityEngine;
using PTransition;
using OptBattleGame;
using PDS;

public class GuildSiegeDefenseTowerIconGroup : MonoBehaviour 
{
    /// <summary>
    /// Tower icons stored in the order they are laid out.
    /// </summary>
    public GuildSiegeDefenseTowerIcon[] towerArray;
}
