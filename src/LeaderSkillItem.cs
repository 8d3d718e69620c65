/*
 * One row of the leader skill picker: a hero's portrait, leader skill icon, name, tooltip text,
 * area sprite and a front or rear marker. Init clears the row and stores the owner's callback;
 * each click flips the row's selected state and reports the choice through that callback.
 * SetSelect changes only the effects and does not call back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeaderSkillItem : MonoBehaviour
{
    public ActorSlotUI actorSlot;
    public LobbySkillSlot leaderSkillSlot;
    public LocalizeString leaderSkillName;
    public LocalizeString leaderSkillDesc;

    public Image leaderSkillArea;
    public SpriteList leaderSkillAreaSpriteList;

    public Button btn_Select;
    public LocalizeString btn_Text;
    public GameObject Btn_selectEffect;
    public GameObject selectEffect;

    public GameObject icon_front;
    public GameObject icon_back;
    bool _is_select = false;

    ActorData actorData;
    Action<int, bool, int> resultFunc;
    BattleTeam _battleTeam;
    int _front;
    int _rear;

    /// <summary>
    /// Position of the row's hero in the owner's list, set even when the hero is null.
    /// </summary>
    public int index { get; private set; }
    public bool IsFront { get; private set; }
    public int skill_id { get; private set; }

    void Clear()
    {
        actorData = null;
        resultFunc = null;

        if (null != actorSlot)
        {
            actorSlot.Clear();
        }
        if (null != leaderSkillSlot)
        {
            // Resets the skill slot with no skill so a reused row shows nothing of its previous
            // hero.
            leaderSkillSlot.Init(null, false, 0, true, false, false, false);
        }

        SetBtnText(false);
    }

    public void OnSelectLeaderSkill()
    {
        if (_is_select == false)
        {
            _is_select = true;
        }
        else
        {
            _is_select = false;

        }

        SetBtnText(_is_select);

        if (resultFunc != null)
        {
            bool isMele = Helper_Actor.IsMeleeClass(actorData.actorClass) ? true : false;
            // Sends the skill to show (0 when deselected), whether the hero is melee, and the
            // skill id (-1 when deselected); deselecting a melee hero with skill 1200 sends (0,
            // true, -1).
            resultFunc((!_is_select)?0:actorData.leaderSkill, isMele, (_is_select) ? skill_id : -1);
        }

    }

    void SetBtnText(bool _select)
    {
        if ( null != Btn_selectEffect)
        {
            Btn_selectEffect.SetActive(_select);
        }

        if (null != selectEffect)
        {
            selectEffect.SetActive(_select);
        }
    }

    public void SetSelect(bool _select)
    {
        _is_select = _select;
        SetBtnText(_is_select);
    }

    /// <summary>
    /// A row of one hero's leader skill; melee heroes lead the front line, the others the rear.
    /// </summary>
    public void Init(ActorData _actor_data, Action<int, bool, int> _result_func, int _index)
    {
        Clear();

        actorData = _actor_data;
        resultFunc = _result_func;
        index = _index;

        if (null == _actor_data)
            return;

        // Melee class decides the line, and the owner matches its stored choice against skill_id.
        IsFront = Helper_Actor.IsMeleeClass(_actor_data.actorClass);
        skill_id = _actor_data.leaderSkill;

        if (null != actorSlot)
            actorSlot.Init(_actor_data);

        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_actor_data.leaderSkill);
        if (null != skill)
        {
            if (null != leaderSkillSlot)
                leaderSkillSlot.Init(skill, true, _actor_data.actorGrade, true, true, false, false);
            if (null != leaderSkillName)
                leaderSkillName.SetLocaleKey(skill.InName);
            if (null != leaderSkillDesc)
                leaderSkillDesc.SetLocaleKey(string.Format("{0}_tooltip", skill.InName));
            if (null != leaderSkillArea && null != leaderSkillAreaSpriteList)
                leaderSkillArea.sprite = leaderSkillAreaSpriteList.GetSprite(Helper_Skill.FindLeaderSKillArea(skill));
        }

        UIMgr.SetActive(icon_front, IsFront);
        UIMgr.SetActive(icon_back, !IsFront);
    }
}
