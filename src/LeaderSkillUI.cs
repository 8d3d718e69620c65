using UnityEngine;

/// <summary>
/// Holds references for showing one leader skill, or a placeholder when there is none.
/// </summary>
public class LeaderSkillUI : MonoBehaviour
{
    public GameObject       noLeaderSkill;
    public GameObject       leaderSkill;
    public LobbySkillSlot   leaderSkillSlot;
    public LocalizeString   strSkillName;
    public LocalizeString   strSkillDesc;
}
