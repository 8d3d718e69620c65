/*
 * Skill slot that also shows the leader skill's area sprite after the base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyLederSkillSlot : LobbySkillSlot
{
    public Image    leaderSkillArea;
    public SpriteList leaderSkillAreaSpriteList;
    
    public void Init(GDS_ClientDefine.GDS_Skill _skill_script, bool _activated, int _needActorGrade, bool _is_skill_tooltip = true, bool _isLeaderSKill = false)
    {
        // Base Init runs first and clears the slot; the transcendence flags are always false here.
        Init(_skill_script, _activated, _needActorGrade, _is_skill_tooltip, _isLeaderSKill, false, false);

        if (null == _skill_script)
            return;

        if(null != leaderSkillArea && null != leaderSkillAreaSpriteList)
        {
            // The sprite index comes from Helper_Skill.FindLeaderSKillArea.
            leaderSkillArea.sprite = leaderSkillAreaSpriteList.GetSprite(Helper_Skill.FindLeaderSKillArea(_skill_script));
        }
    }
    
}
