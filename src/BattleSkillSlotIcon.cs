/*
 * Mirrors an actor's animation events on a skill icon's animator. SetSkillData clears the icon,
 * stores the owner, derives _index from the number of special actions and subscribes SetAniTrigger
 * to eventPlayAni. Clear empties the sprites, unsubscribes and resets _index. SetAniTrigger stops
 * the icon animation for dead or invalid actors and for the IDLE or DEATH states, and otherwise
 * starts it and sets the count bools.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleSkillSlotIcon : MonoBehaviour
{
    public Image actorIcon;
    public List<Image> skillIconList;
    Animator aniSkillIcon;

    public Animator GetAniSkillIcon { get { return aniSkillIcon; } }
    int _index;
    Actor _owner;

    void SetAniTrigger(Actor owner, ANIM_STATE state)
    {
        if (null == owner)
            return;

        if (null != aniSkillIcon && aniSkillIcon.gameObject.activeInHierarchy)
        {
            if (owner.curState.Equals(ActorStateType.Die) || !owner.IsValidActor() || state.Equals(ANIM_STATE.IDLE) || state.Equals(ANIM_STATE.DEATH))
            {
                aniSkillIcon.SetTrigger("StopAni");
                return;
            }
            else
            {
                aniSkillIcon.SetTrigger("StartAni");
            }

            // Index 1 sets both bools true, 2 sets only SkillCount_2, and 3 sets neither. Index 0
            // leaves both unchanged.
            switch (_index)
            {
                case 1:
                    aniSkillIcon.SetBool("SkillCount_1", true);
                    aniSkillIcon.SetBool("SkillCount_2", true);
                    break;
                case 2:
                    aniSkillIcon.SetBool("SkillCount_1", false);
                    aniSkillIcon.SetBool("SkillCount_2", true);
                    break;
                case 3:
                    aniSkillIcon.SetBool("SkillCount_1", false);
                    aniSkillIcon.SetBool("SkillCount_2", false);
                    break;
            }
        }
    }

    public void Clear()
    {
        if (null != actorIcon)
            actorIcon.sprite = null;

        if (null != skillIconList && skillIconList.Count > 0)
        {
            int iconCount = skillIconList.Count;
            for (int i = 0; i < iconCount; i++)
            {
                skillIconList[i].sprite = null;
            }
        }

        // Unsubscribing goes through the stored owner, so it happens before _owner is cleared.
        if (null != _owner && null != _owner.eventHandle)
        {
            _owner.eventHandle.eventPlayAni -= SetAniTrigger;
            _owner = null;
        }

        _index = 0;
    }

    void OnDieActor(Actor owner)
    {
        Clear();
    }

    public void StopAni()
    {
        if (null != aniSkillIcon && aniSkillIcon.gameObject.activeInHierarchy)
        {
            aniSkillIcon.SetTrigger("StopAni");
        }
    }

    /// <summary>
    /// 아이콘이 영웅의 애니메이션을 따라가게 한다. 특수 액션 수(1~3)가 카운트 표시를 정한다.
    /// </summary>
    public void SetSkillData(Actor owner, List<GDS_ClientDefine.GDS_SpecialSkill> special_actions)
    {
        Clear();
        if (null == owner)
            return;

        _owner = owner;
        // Example: 5 special actions give 3, and a null list gives 0.
        _index = (null != special_actions) ? Mathf.Clamp(special_actions.Count, 0, 3) : 0;
        // The Animator is looked up once and kept across later re-binds.
        if (null == aniSkillIcon)
            aniSkillIcon = GetComponent<Animator>();

        _owner.eventHandle.eventPlayAni += SetAniTrigger;
    }
}
