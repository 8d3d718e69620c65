/*
 * Fills one banner group with the actor card and either a list of special-skill icons or a single
 * auto-skill icon with its localized name. The card is cleared and re-initialised on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleSpecialSkillGroup : MonoBehaviour
{
    [SerializeField]
    public ActorSlotUI _actorSlotUI;
    [SerializeField]
    public List<UIAssetIcon> _skillSlot;
    [SerializeField]
    public List<LocalizeString> _skillName;

    List<GDS_ClientDefine.GDS_SpecialSkill> _skillList;

    public void SetSkillList(Actor owner, ActorHasSkill hasSkill, List<GDS_ClientDefine.GDS_SpecialSkill> list)
    {
        if (null != _actorSlotUI)
        {
            _actorSlotUI.Clear();
            _actorSlotUI.Init(owner.actorScript, owner.actorLevel, owner.actorMaxLevel, 0, 0, 0, false);
        }

        _skillList = list;

        if (_skillList != null && _skillList.Count > 0)
        {
            // Loops over the slot count and indexes _skillList with the same index, so the list
            // needs at least as many entries as there are slots. Each action type is mapped to an
            // animation state and looked up in hasSkill, and a slot with no match keeps its old
            // image.
            for (int idx = _skillSlot.Count, i = 0; i < idx; ++i)
            {
                if (null != _skillSlot[i])
                {
                    ANIM_STATE anim_state = Helper_Animation.ConvertAnimState(_skillList[i].ActionType);
                    SkillInfo skillInfo = hasSkill.FindSpecialSkillInfo(anim_state);

                    if (skillInfo != null)
                    {
                        _skillSlot[i].LoadImage(skillInfo.Script.IconPath, true);
                    }
                }
            }
        }
    }

    public void SetAutoSkill(Actor owner, ActorHasSkill hasSkill, GDS_ClientDefine.GDS_Skill skill)
    {
        if (null != _actorSlotUI)
        {
            _actorSlotUI.Clear();
            if (Debug.isDebugBuild)
                Debug.Log(owner.actorScript.IconPath);
            _actorSlotUI.Init(owner.actorScript, owner.actorLevel, owner.actorMaxLevel, 0, 0, 0, false);
        }

        // A null skill leaves the first slot and name untouched; only index 0 of each list is
        // used.
        if (null != skill)
        {
            _skillSlot[0].LoadImage(skill.IconPath, true);
            _skillName[0].SetLocaleKey(skill.InName, new string[0]);
        }    
    }
}
