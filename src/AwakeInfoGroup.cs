/*
 * List of awake-skill choices for the selected hero's selected awake slot, with a select button
 * that sends the checked choice to ActorDataMgr. Init rebuilds the list from the awake-skill data
 * sheet, filtered by the slot's group ID. Each entry is then raised to the skill that matches the
 * slot's current grade. Items report checks through a callback wired in Awake. While enabled,
 * ActorDataMgr's slot-index event stores the new index and runs Init again.
 */
using UnityEngine;
using ProtoDefine.GameProtocol;

public partial class AwakeInfoGroup : MonoBehaviour
{
    public WindowType openWindowType;
    public AwakeInfoListItem[] awakeSkillArray;

    public GameObject skillSelectButton;
    public GameObject tipText;

    private ActorData selectActorData = null;
    private int selectAwakeSkillIndex = 0;
    /// <summary>
    /// Skill ID of the checked item. 0 means none, and the select button then does nothing.
    /// </summary>
    private int _selectSkillID = 0;

    /// <summary>
    /// Maps an awake-skill row to the skill ID for the slot's grade: grade 0 gives SKill, grades 1
    /// to 5 give UpgradeSkill1 to UpgradeSkill5, and any other grade gives 0. With no selected hero
    /// the base skill is used. Example: grade 2 returns UpgradeSkill2.
    /// </summary>
    private int FindAwakeSkillID(GDS_ClientDefine.GDS_AwakeSkill _awakeSkill)
    {
        if(null == _awakeSkill)
        {
            return 0;
        }

        if(null != _awakeSkill)
        {
            if(null == selectActorData)
            {
                return _awakeSkill.SKill;
            }

            // The grade is read at selectAwakeSkillIndex, so Init restores that index before
            // calling this.
            int curGrade = selectActorData.awakeInven.AwakeSKillGrades[selectAwakeSkillIndex];

            switch(curGrade)
            {
                case 0: return _awakeSkill.SKill;            
                case 1: return _awakeSkill.UpgradeSkill1;              
                case 2: return _awakeSkill.UpgradeSkill2;               
                case 3: return _awakeSkill.UpgradeSkill3;          
                case 4: return _awakeSkill.UpgradeSkill4;              
                case 5: return _awakeSkill.UpgradeSkill5;
            }
        }

        return 0;
    }

    /// <summary>
    /// Radio behaviour: every item whose skillID differs from the checked one is unchecked.
    /// Unchecking raises no callback, so this does not recurse.
    /// </summary>
    private void OnSelectAwakeSkill(int _select_skill_id)
    {
        _selectSkillID = _select_skill_id;

        for(int i = 0, count = awakeSkillArray.Length; i < count; ++i)
        {
            if(_select_skill_id == awakeSkillArray[i].skillID)
            {
                continue;
            }

            awakeSkillArray[i].SetActiveCheckImage(false);
        }
    }

    private void OnSelectAwakeSkillIndex(int _index)
    {
        selectAwakeSkillIndex = _index;
        Init();
    }

    /// <summary>
    /// Clear also sets the slot index back to 0, which is why Init saves and restores it around
    /// this call.
    /// </summary>
    private void Clear()
    {
        selectActorData = null;
        selectAwakeSkillIndex = 0;
        _selectSkillID = 0;

        for(int i = 0, count = awakeSkillArray.Length; i < count; ++i)
        {
            awakeSkillArray[i].SetActive(false);
        }
    }

    private void SetActive(bool _is_select_mode)
    {
        UIMgr.SetActive(skillSelectButton, _is_select_mode);
        UIMgr.SetActive(tipText, !_is_select_mode);
    }
    
    private void Awake()
    {
        // Plain assignment, so each item holds only this group's handler.
        for(int i = 0, count = awakeSkillArray.Length; i < count; ++i)
        {
            awakeSkillArray[i].eventSelectAwakeSkill = OnSelectAwakeSkill;
        }
    }

    private void OnEnable()
    {
        ActorDataMgr.eventSelectAwakeSkillIndex += OnSelectAwakeSkillIndex;
    }

    private void OnDisable()
    {
        ActorDataMgr.eventSelectAwakeSkillIndex -= OnSelectAwakeSkillIndex;
    }

    /// <summary>
    /// Lists the awake skills the selected hero can take at the selected awake slot; they can be
    /// picked while that slot is awakened, still empty and offers a skill.
    /// </summary>
    public void Init()
    {
        // Saved here because Clear resets the index to 0.
        int index = selectAwakeSkillIndex;
        Clear();

        selectActorData = ActorDataMgr.Instance.selectedActorData;
        selectAwakeSkillIndex = index;
        if(null == selectActorData || null == selectActorData.actorScript)
        {
            return;
        }

        // The data's awake slot number is one-based, so index 0 asks for slot 1.
        int group_id = Helper_Actor.GetAwakeSkillID(selectActorData.actorScript, selectAwakeSkillIndex + 1);
        int item_index = 0;
        foreach(GDS_ClientDefine.GDS_AwakeSkill awake_skill in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AwakeSkillMgr>().DataList.Values)
        {
            // Rows of other groups are skipped, and so are all rows once every item is filled.
            // item_index ends as the count of filled items.
            if(awake_skill.AwakeSkillGroupID != group_id || awakeSkillArray.Length <= item_index)
            {
                continue;
            }

            AwakeInfoListItem item = awakeSkillArray[item_index++];
            GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(FindAwakeSkillID(awake_skill));
            // An unknown skill leaves skillID at 0, which OnClickSelectAwakeSkill never sends.
            item.skillID = (null != skill) ? skill.ID : 0;
            item.SetActive(true);

            if(null != item.skillSlot)
            {
                item.skillSlot.Init(skill, true, 0);
            }
            if(null != skill && null != item.awakeTitleText)
            {
                item.awakeTitleText.SetLocaleKey(skill.InName);
            }
            if(null != skill && null != item.awakeDescText)
            {
                // The description key is the skill's name key with a _tooltip suffix.
                item.awakeDescText.SetLocaleKey(string.Format("{0}_tooltip", skill.InName));
            }
        }

        int[] awake_ids = selectActorData.awakeInven.AwakeSKillIds;
        // The slot counts as empty when the ID array is missing, too short, or holds 0 at this
        // index.
        bool is_empty = (null == awake_ids || selectAwakeSkillIndex >= awake_ids.Length || 0 == awake_ids[selectAwakeSkillIndex]);
        // Select mode needs an empty slot below the hero's awaken level and at least one listed
        // skill; otherwise the tip text shows instead of the button. Example: awakenLevel 2 allows
        // indexes 0 and 1, but not 2.
        SetActive(is_empty && selectAwakeSkillIndex < selectActorData.awakenLevel && 0 < item_index);
    }

    /// <summary>
    /// Button: the checked awake skill goes into the selected slot.
    /// </summary>
    public void OnClickSelectAwakeSkill()
    {
        // Sends the hero, the slot index and the checked skill, with both trailing arguments set
        // to 0.
        if(null != selectActorData && 0 < _selectSkillID)
        {
            ActorDataMgr.Instance.TrySetAwakeSkill(selectActorData, selectAwakeSkillIndex, _selectSkillID, 0, 0);
        }
    }
}
