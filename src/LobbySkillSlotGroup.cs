using UnityEngine;

public partial class LobbySkillSlotGroup : MonoBehaviour
{
    public LobbySkillSlot[] skillSlotArray;
    public LobbyLederSkillSlot leaderSkillSlot;
    public LobbyTransSkillSlot transSkillSlot;
    public LobbyTransSkillSlot secondTransSkillSlot;
    
    /// <summary>
    /// A null actor leaves the slots as they are.
    /// </summary>
    public void Init(ActorData _actor_data)
    {
        if (null == _actor_data) return;

        Init(_actor_data.actorScript, _actor_data.leaderSkill, _actor_data.transCount);
    }
    
    /// <summary>
    /// A slot is unlocked when its index is below the actor grade, so slot 0 needs grade 1, slot 2
    /// grade 3.
    /// </summary>
    private void SetSkillSlot(int _index, GDS_ClientDefine.GDS_Skill _skill_cript, int _actor_grade)
    {
        if (_index < skillSlotArray.Length)
        {
            bool activated = (_index < _actor_grade) ? true : false;
            int needGrade = _index + 1;
            // Slots with no skill are hidden rather than cleared.
            bool isActive = (null == _skill_cript) ? false : true;
            UIMgr.SetActive(skillSlotArray[_index].gameObject, isActive);
            if (isActive)
                skillSlotArray[_index].Init(_skill_cript, activated, needGrade, false, false, false, false);
        }
    }
}
