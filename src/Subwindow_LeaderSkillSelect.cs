/*
 * Window for choosing one front and one rear leader skill from the current team. Opening collects
 * the members that have a leader skill and resizes the list, and each row gets SelectLeaderSkill
 * as its callback. A choice stores the skill id for that hero's line, shows it in the line's slot
 * and redraws the rows, which mark as selected only those whose skill id matches the stored one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Subwindow_LeaderSkillSelect : SubWindow
{
    public static int TeamAreanTeamIndex { get; set; }

    public LobbySkillSlot frontLeaderSkill;
    public LobbySkillSlot rearLeaderSkill;

    public GameObject frontBlock;
    public GameObject rearBlock;

    public LocalizeString front_text;
    public LocalizeString back_text;

    public AlignUI_IconText front_align_text;
    public AlignUI_IconText back_aling_text;

    public Animator frontAnimator;
    public Animator backAnimator;

    public Image fronatArea;
    public Image backArea;
    public SpriteList leaderSkillAreaSpriteList;

   
    public ScrollRect LeaderSkillScrollRect;

    BattleTeam _battleTeam;
    ScrollContent_LeaderSkillItem _leaderSkillScrollContent;
    List<ActorData> actorDataList = new List<ActorData>();
    /// <summary>
    /// Chosen skill ids for each line; 0 means none.
    /// </summary>
    int _front;
    int _rear;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.leaderSkillSelect;
    }

    protected override void InitWindow()
    {
        // Wired once; later calls keep the content already found.
        if (null != LeaderSkillScrollRect && null == _leaderSkillScrollContent)
        {
            _leaderSkillScrollContent = LeaderSkillScrollRect.content.GetComponent<ScrollContent_LeaderSkillItem>();
            if (null != _leaderSkillScrollContent)
            {
                _leaderSkillScrollContent.eventItemUpdate = OnScrollUpdateLeaderSKillListItem;
            }
        }


    }



    void OnScrollUpdateLeaderSKillListItem(int _item_index, LeaderSkillItem _instance)
    {
       if ( _item_index >= 0 && _item_index < actorDataList.Count )
        {
            _instance.Init(actorDataList[_item_index], SelectLeaderSkill, _item_index);

            // Rows are matched by skill id, so every row on a line whose hero has the stored skill
            // shows as selected and the rest are reset.
            if (_instance.IsFront)
            {
                bool isSelect = (_front == _instance.skill_id) ? true : false;

                _instance.SetSelect(isSelect);
                
            }
            else
            {
                bool isSelect = (_rear == _instance.skill_id) ? true : false;
                _instance.SetSelect(isSelect);
            }
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        InitActorDataList();

        if (null != _leaderSkillScrollContent)
        {
            _leaderSkillScrollContent.TryListUpdate(actorDataList.Count);
        }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    /// <summary>
    /// The current team's heroes that have a leader skill; nothing is chosen yet.
    /// </summary>
    void InitActorDataList()
    {
        actorDataList.Clear();
        _front = 0;
        _rear = 0;

        _battleTeam = BattleTeamMgr.GetCurrentBattleTeam();
        if (null != _battleTeam)
        {
            // Walks every slot up to the team's maximum, skipping empty ones and heroes without a
            // leader skill.
            for (int i = 0, count = _battleTeam.GetSlotMaxCount(); i < count; ++i)
            {
                ActorData member = _battleTeam.GetMember(i);
                if (null != member && 0 < member.leaderSkill)
                    actorDataList.Add(member);
            }
        }

        // Both slots start empty, matching _front and _rear of 0.
        SetLeaderSkillSlot(frontLeaderSkill, frontBlock, 0);
        SetLeaderSkillSlot(rearLeaderSkill, rearBlock, 0);
    }

    /// <summary>
    /// A row's choice: the skill leads the front line (melee hero) or the rear; choosing again
    /// clears it (skill 0).
    /// </summary>
    void SelectLeaderSkill(int _leader_skill, bool _is_mele, int _skill_id)
    {
        if (_is_mele)
        {
            // A deselect sends -1, stored as 0; picking a melee hero with skill 1200 sets _front
            // to 1200, and a later pick of another melee hero replaces it.
            _front = (0 < _skill_id) ? _skill_id : 0;
            SetLeaderSkillSlot(frontLeaderSkill, frontBlock, _leader_skill);
        }
        else
        {
            _rear = (0 < _skill_id) ? _skill_id : 0;
            SetLeaderSkillSlot(rearLeaderSkill, rearBlock, _leader_skill);
        }

        if (null != _leaderSkillScrollContent)
        {
            // Redraws the visible rows so the previous choice on that line loses its mark.
            _leaderSkillScrollContent.TryListUpdate();
        }
    }

    void SetLeaderSkillSlot(LobbySkillSlot _slot, GameObject _block, int _leader_skill)
    {
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_leader_skill);
        // The block covers the slot whenever the sheet has no skill for the id.
        UIMgr.SetActive(_block, null == skill);

        if (null != _slot)
        {
            // The slot is drawn as active only when a skill was found.
            _slot.Init(skill, null != skill, 0, true, true, false, false);
        }
    }
}
