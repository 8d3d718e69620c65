using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Subwindow_LeaderSkillSelect : SubWindow
{
    /// <summary>
    /// Static, so the value survives between windows and is shared by every instance.
    /// </summary>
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
    int _front;
    int _rear;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.leaderSkillSelect;
    }

    protected override void InitWindow()
    {
        // The scroll content is looked up only once; later InitWindow calls keep the cached one.
        if (null != LeaderSkillScrollRect && null == _leaderSkillScrollContent)
        {
            _leaderSkillScrollContent = LeaderSkillScrollRect.content.GetComponent<ScrollContent_LeaderSkillItem>();
            if (null != _leaderSkillScrollContent)
            {
                _leaderSkillScrollContent.eventItemUpdate = OnScrollUpdateLeaderSKillListItem;
            }
        }


    }



    /// <summary>
    /// Rows are pooled, so the selection mark is set on every update; otherwise a reused row would
    /// keep another row's highlight.
    /// </summary>
    void OnScrollUpdateLeaderSKillListItem(int _item_index, LeaderSkillItem _instance)
    {
       if ( _item_index >= 0 && _item_index < actorDataList.Count )
        {
            _instance.Init(actorDataList[_item_index], SelectLeaderSkill, _item_index);

            // Front rows are compared with the chosen front skill and rear rows with the rear
            // skill, so one actor can be marked in only one of the two lists.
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
}
