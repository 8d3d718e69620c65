/*
 * Switches between a placeholder and a leader-skill panel depending on whether the id has a skill
 * sheet row, then fills the panel's slot, name and description.
 */
using UnityEngine;

public class LeaderSkillUI : MonoBehaviour
{
    public GameObject       noLeaderSkill;
    public GameObject       leaderSkill;
    public LobbySkillSlot   leaderSkillSlot;
    public LocalizeString   strSkillName;
    public LocalizeString   strSkillDesc;

    /// <summary>
    /// Shows the leader skill (active or not) with its name and description, or the placeholder.
    /// </summary>
    public void Init(int _skill_id, bool _isActive)
    {
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
        bool hasSkill = (null != skill);

        UIMgr.SetActive(noLeaderSkill, !hasSkill);
        UIMgr.SetActive(leaderSkill, hasSkill);

        if (!hasSkill)
            return;

        if (null != leaderSkillSlot)
            leaderSkillSlot.Init(skill, _isActive, 0, true, true);

        if (null != strSkillName)
            strSkillName.SetLocaleKey(skill.InName);

        // The description key is the skill's InName followed by "_tooltip", so an InName of
        // skill_x gives skill_x_tooltip.
        if (null != strSkillDesc)
            strSkillDesc.SetLocaleKey(string.Format("{0}_tooltip", skill.InName));
    }
}
