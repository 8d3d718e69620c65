/*
 * Base view for one skill slot: an icon, an optional background, a type border with a localized
 * label, and tooltip data. Init clears the slot, then for a present skill loads the icon, sets the
 * border and fills either the skill tooltip or the closed skill tooltip; the tooltip target is
 * turned on only when a skill is given. Tooltip components are fetched with GetComponent on first
 * use and cached. Subclasses reuse SetSkillImage, SetUseTooltip and Clear.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbySkillSlot : MonoBehaviour
{
    public UIAssetIcon skillBGImage;
    public UIAssetIcon skillImage;
    public Image borderSprite;
    public Text borderText;
    public SpriteList prefabSupplyList;

    public Sprite defaultBorderSprite;

    /// <summary>
    /// Cached on first use; if the component is missing the field stays null and its data is
    /// skipped.
    /// </summary>
    private TooltipData_Skill _tooltipData1;
    private TooltipData_SkillClose _tooltipData2;
    private TooltipTargetUI _tooltipTarget;

    public void Init(GDS_ClientDefine.GDS_Skill _skill_script, bool _activated, int _needActorGrade, bool _is_skill_tooltip = true, bool _isLeaderSKill = false, bool _isTransSkill = false, bool _isSecondTransSkill = false)
    {
        Clear();
        
        if (null != _skill_script)
        {
            SetSkillImage(_skill_script.IconPath, _activated, _isLeaderSKill, _isTransSkill);
            SetBorder(_skill_script);
            SetTooltip(_skill_script, _activated, _needActorGrade, _is_skill_tooltip, _isLeaderSKill, _isTransSkill, _isSecondTransSkill);
        }

        SetUseTooltip(_skill_script);
    }

    protected void SetSkillBGImage(string _icon_path, bool _activated)
    {
        if (null != skillBGImage)
        {
            skillBGImage.LoadImage(_icon_path, _activated);
        }
    }

    protected void SetSkillImage(string _icon_path, bool _activated, bool _isLeaderSKill = false, bool _isTransSKill = false)
    {
        if (null != skillImage)
        {
            // Leader and transcendence skills share the leader icon type.
            if(_isLeaderSKill || _isTransSKill)
                skillImage.iconType = UIAssetIcon.IconType.Skill_Leader;
            else
                skillImage.iconType = UIAssetIcon.IconType.Skill;

            skillImage.LoadImage(_icon_path, _activated);
        }
    }

    /// <summary>
    /// Passive and PassiveProc share one key; any other type gives null.
    /// </summary>
    private string GetSkillTypeKey(GDE_SkillType _type)
    {
        switch (_type)
        {
            case GDE_SkillType.Active:
                return "ui_active";
            case GDE_SkillType.Auto:
                return "ui_auto";
            case GDE_SkillType.Passive:
            case GDE_SkillType.PassiveProc:
                return "ui_passive";
        }

        return null;
    }

    /// <summary>
    /// The border of the skill type: its sprite (by type) and its localized name.
    /// </summary>
    private void SetBorder(GDS_ClientDefine.GDS_Skill _skill_script)
    {
        string key = GetSkillTypeKey(_skill_script.SkillType);
        // Types without a key keep the default border and hidden label that Clear left.
        if (null == key)
            return;

        // The sprite index is the enum's numeric value, so prefabSupplyList must be ordered like
        // GDE_SkillType.
        SetBorderImage((int)_skill_script.SkillType);
        SetBorderText(LocalizeMgr.GetLocalizeString(key));
    }

    private void SetBorderText(string _border_text)
    {
        if (null != borderText)
        {
            UIMgr.SetActive(borderText.gameObject, true);
            borderText.text = _border_text.ToString();
        }
    }

    private void SetBorderImage(int _index)
    {
        if (null != borderSprite && null != prefabSupplyList)
        {
            borderSprite.sprite = prefabSupplyList.GetSprite(_index);
        }
    }

    protected void SetTooltip(GDS_ClientDefine.GDS_Skill _skill_script, bool _activated, int _needActorGrade, bool _is_skill_tooltip
        , bool _is_leader_skill, bool _is_trans_skill, bool _is_second_trans_skill = false)
    {
        // Only one of the two tooltip components gets data per call; the other keeps what it had.
        if(_is_skill_tooltip)
        {//>> 스킬 툴팁
            if(null == _tooltipData1)
            {
                _tooltipData1 = GetComponent<TooltipData_Skill>();
            }
            if(null != _tooltipData1)
            {
                _tooltipData1.SetData(_skill_script, _activated, _needActorGrade, _is_leader_skill, _is_trans_skill, _is_second_trans_skill);
            }
        }
        else
        {//>> 스킬 클로즈 툴팁
            if(null == _tooltipData2)
            {
                _tooltipData2 = GetComponent<TooltipData_SkillClose>();
            }
            if(null != _tooltipData2)
            {
                _tooltipData2.SetData(_skill_script, _activated, _needActorGrade, _is_leader_skill, _is_trans_skill, _is_second_trans_skill);
            }
        }
    }

    protected void SetUseTooltip(GDS_ClientDefine.GDS_Skill _skill_script = null)
    {
        if(null == _tooltipTarget)
        {
            _tooltipTarget = GetComponent<TooltipTargetUI>();
        }
        if(null != _tooltipTarget)
        {
            _tooltipTarget.useTooltip = (null == _skill_script) ? false : true;
        }
    }

    /// <summary>
    /// Resets the icon, border sprite and label; the background icon is left as it is.
    /// </summary>
    protected void Clear()
    {
        if (null != skillImage)
        {
            skillImage.UnloadImage();
        }

        if(null != borderSprite)
        {
            borderSprite.sprite = defaultBorderSprite;
        }

        if(null != borderText)
        {
            UIMgr.SetActive(borderText.gameObject, false);
        }
    }
}
