/*
 * Fills a hero's skill panel from its actor script: five regular slots, a leader skill slot and
 * two transcendence slots. Each slot is shown only when its skill id resolves in the game data
 * sheet and is hidden otherwise. Regular skills unlock by actor grade, the leader skill by the
 * actor's leader skill value and the transcendence slots by transCount.
 */
using UnityEngine;

public partial class LobbySkillSlotGroup : MonoBehaviour
{
    public LobbySkillSlot[] skillSlotArray;
    public LobbyLederSkillSlot leaderSkillSlot;
    public LobbyTransSkillSlot transSkillSlot;
    public LobbyTransSkillSlot secondTransSkillSlot;
    
    public void Init(ActorData _actor_data)
    {
        if (null == _actor_data) return;

        Init(_actor_data.actorScript, _actor_data.leaderSkill, _actor_data.transCount);
    }
    
    private void SetSkillSlot(int _index, GDS_ClientDefine.GDS_Skill _skill_cript, int _actor_grade)
    {
        if (_index < skillSlotArray.Length)
        {
            // Slot i is active when the grade exceeds i and needs grade i+1: grade 3 activates
            // slots 0 to 2 and shows slot 3 as needing grade 4.
            bool activated = (_index < _actor_grade) ? true : false;
            int needGrade = _index + 1;
            bool isActive = (null == _skill_cript) ? false : true;
            UIMgr.SetActive(skillSlotArray[_index].gameObject, isActive);
            // Uses the closed skill tooltip and the plain skill icon.
            if (isActive)
                skillSlotArray[_index].Init(_skill_cript, activated, needGrade, false, false, false, false);
        }
    }

    /// <summary>
    /// The five skills of the script (unlocked by grade), its leader skill (active when the actor has
    /// it) and the transcendence skills its count reached.
    /// </summary>
    public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _leader_skill, int _trans_count)
    {
        if (null == _actor_script) return;

        int[] skill_ids = { _actor_script.Skill1, _actor_script.Skill2, _actor_script.Skill3, _actor_script.Skill4, _actor_script.Skill5 };
        for (int i = 0; i < skill_ids.Length; ++i)
        {
            SetSkillSlot(i, GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(skill_ids[i]), _actor_script.Grade);
        }

        SetLeaderSkill(_actor_script, _leader_skill);
        SetTransSkill(_actor_script, _trans_count);
    }

    /// <summary>
    /// The script's leader skill, shown active only when _leader_skill is set.
    /// </summary>
    public void SetLeaderSkill(GDS_ClientDefine.GDS_Actor _actor_script, int _leader_skill)
    {
        if (null == leaderSkillSlot || null == _actor_script) return;

        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_actor_script.LeaderSkill);
        bool isActive = (null != skill);
        UIMgr.SetActive(leaderSkillSlot.gameObject, isActive);
        // Uses the skill tooltip and the leader icon; the needed grade is the actor's own grade.
        if (isActive)
            leaderSkillSlot.Init(skill, 0 < _leader_skill, _actor_script.Grade, true, true);
    }

    /// <summary>
    /// Counts 1 and 2 give the first transcendence skill (2 upgrades it), 3 and 4 the second.
    /// </summary>
    public void SetTransSkill(GDS_ClientDefine.GDS_Actor _actor_script, int _trans_count)
    {
        if (null == _actor_script) return;

        // Count 0 shows the count-1 skill inactive, 1 shows it active, 2 or more shows the count-2
        // skill active.
        SetTransSkillSlot(transSkillSlot, _actor_script, (2 <= _trans_count) ? 2 : 1, 1 <= _trans_count, false);
        // Likewise 3 activates the count-3 skill and 4 or more shows the count-4 skill.
        SetTransSkillSlot(secondTransSkillSlot, _actor_script, (4 <= _trans_count) ? 4 : 3, 3 <= _trans_count, true);
    }

    private void SetTransSkillSlot(LobbyTransSkillSlot _slot, GDS_ClientDefine.GDS_Actor _actor_script, int _trans_count, bool _activated, bool _is_second)
    {
        if (null == _slot) return;

        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(Helper_Actor.GetTransSkillID(_actor_script, _trans_count));
        bool isActive = (null != skill);
        UIMgr.SetActive(_slot.gameObject, isActive);
        // !_is_second gives the first slot the leader icon type; the second slot is only flagged
        // as second transcendence, which reaches the tooltip.
        if (isActive)
            _slot.Init(skill, _activated, _actor_script.Grade, true, false, !_is_second, _is_second);
    }
}
