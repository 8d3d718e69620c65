/*
 * One awake skill slot in the lobby, extending the base skill slot with a grade label, a
 * background, a selectable effect, an animator and an awake tooltip. Init clears the slot, stores
 * the index and grade, fills these parts when a skill is given and triggers the opening animation
 * when asked. The owning group reads isOpenAwakeInfo to pick the selection animation, and a click
 * opens the awake info window and sends this slot's index.
 */
using UnityEngine;

public class LobbyAwakeSkillSlot : LobbySkillSlot
{
    public Animator         skillAnimator;
    public GameObject       skillTypeBGImage;
    public GameObject       effectObject;
    public string           bgName          = "BG_ArousalSkill_";
    public string           lockBGName      = "BG_ArousalSkill_Lock_";
    public UnityEngine.UI.Text       skillGradeText;

    private TooltipTargetUI_AwakeSkill _tooltipTargetUI;
    /// <summary>
    /// True while the slot holds no skill; Init sets it false once a skill is shown and Clear sets
    /// it back.
    /// </summary>
    private bool _isOpenAwaekInfo          = true;
    private bool _isSelectAwakeSkillMode   = true;
    private int _awakeIndex                = -1;
    private int _awakeGrade                = 0;

    public bool isOpenAwakeInfo
    {
        get { return _isOpenAwaekInfo; }
    }

    public void SetActiveEffect(bool _active)
    {
        if (null != effectObject)
        {
            effectObject.SetActive(_active);
        }
    }

    private void SetAwakeTooltipData(GDS_ClientDefine.GDS_Skill _skill_script)
    {
        if (null == _tooltipTargetUI)
        {
            _tooltipTargetUI = GetComponent<TooltipTargetUI_AwakeSkill>();
        }
        if (null != _tooltipTargetUI)
        {
            _tooltipTargetUI.index = _awakeIndex;
            _tooltipTargetUI.skillScript = _skill_script;
            _tooltipTargetUI.awakeGrade = _awakeGrade;
        }
    }

    private void SetActiveBGImage(bool _active)
    {
        if (null != skillTypeBGImage)
        {
            UIMgr.SetActive(skillTypeBGImage, _active);
        }
    }

    public void SetAniState(bool _is_on_skill)
    {
        if (null != skillAnimator)
        {
            // SelectAfter for a slot holding a skill and SelectBefore for an empty one, since the
            // group passes !isOpenAwakeInfo.
            string triggerName = (true == _is_on_skill) ? "SelectAfter" : "SelectBefore";
            skillAnimator.SetTrigger(triggerName);
        }
    }

    private void SetAnimator()
    {
        if (null != skillAnimator)
        {
            skillAnimator.SetTrigger("PlayAni");
        }
    }

    /// <summary>
    /// The awake skill of slot _index at its grade. A chosen skill shows its icon, background, grade
    /// and tooltip; a slot that may be chosen shows the effect; an opened slot plays its animation.
    /// </summary>
    public void Init(int _index, GDS_ClientDefine.GDS_Skill _skill_script, int _grade, bool _is_select_awake, bool _is_open)
    {
        // Clearing first means a slot reused without a skill drops the previous icon, background
        // and effect.
        Clear();

        _awakeIndex = _index;
        _awakeGrade = _grade;
        _isSelectAwakeSkillMode = _is_select_awake;

        if (null != _skill_script)
        {
            SetSkillImage(_skill_script.IconPath, true);
            SetAwakeTooltipData(_skill_script);
            _isOpenAwaekInfo = false;

            if (null != skillGradeText)
            {
                skillGradeText.text = _grade.ToString();
            }
        }

        SetActiveBGImage(null != _skill_script);
        SetActiveEffect(_is_select_awake);
        // A null skill turns the tooltip off.
        SetUseTooltip(_skill_script);

        if (_is_open)
        {
            SetAnimator();
        }
    }

    /// <summary>
    /// Button: the awake info shows the skills of this slot.
    /// </summary>
    public void OnClickAwakeInfo()
    {
        UIMgr.OpenSubWindow(SubWindowType.awakeInfo);
        ActorDataMgr.SendEvent_SelectAwakeSkillIndex(_awakeIndex);
    }

    private void Clear()
    {
        SetActiveBGImage(false);
        SetActiveEffect(false);
        _isOpenAwaekInfo = true;
        base.Clear();
    }
}
