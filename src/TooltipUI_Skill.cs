/*
 * Builds a skill tooltip: each text piece (description, cool time, two lasting effects, upgrade
 * note, grade) goes to the localArray slot picked by its TooltipLocalType, and each filled slot is
 * appended to _curLocalLiat in fill order. Align stacks the filled slots in that order and sizes
 * the panel to end bottomOffset below the last. Awake leaves the panel transparent; each enable
 * waits 0.1 s of unscaled time, aligns again, then makes it opaque.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GDS_ClientDefine;

/// <summary>
/// Tooltip U i_ skill.
/// </summary>
public partial class TooltipUI_Skill : TooltipUIBase 
{
    //스킬 이름
    public LocalizeString skillName;
    //스킬 타입 이미지
    public Image damageIcon;
    //지속 효과 아이콘 1
    public UIAssetIcon affectIcon1;
    //지속 효과 아이콘 2
    public UIAssetIcon affectIcon2;
    //스킬 등급
    public ActorGradeUI gradeUI;
    //스킬 타입 종류별 이미지
    public Sprite[] damageTypeSprite;

    /// <summary>
    /// Slots indexed by the integer value of TooltipLocalType; a type with no slot in range adds
    /// nothing.
    /// </summary>
    public TooltipLocalString[] localArray;

    public float intarval;
    public float bottomOffset = 5f;

    CanvasGroup _canvasGroup;
    AlignUI_IconText _gradeIconText;

    private List<TooltipLocalString> _curLocalLiat = new List<TooltipLocalString>();

    /// <summary>
    /// 툴팁 유형
    /// </summary>
    /// <returns></returns>
    public override TooltipType GetTooltipType()
    {
        return TooltipType.Skill;
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    protected override void Initialize()
    {
        SetAlpha(true);
    }

    /// <summary>
    /// 툴팁 정보 
    /// </summary>
    /// <param name="_script"></param>
    /// <param name="_is_upgrade"></param>
    public void SetData(GDS_Skill _script, bool _is_upgrade)
    {
        // Hides every slot and empties the list first, so entries from the previous skill do not
        // remain.
        CloseAll();

        // 스킬 툴팁 정보
        if( null != _script )
        {
            // 제목( 이름 ) 설정
            SetTitle(_script.InName, _script);

            // 계수 설정
            float rate_ = (float)(_script.SkillPower * 100);

            // The skill power is shown as a percentage: 1.5 gives 150 and the parameter "150%" for
            // the description text.
            string damageString_ = rate_.ToString() + "%";

            // 스킬 설명 설정
            SetDesc(string.Format("{0}_tooltip", _script.InName) ,_script.ReqContents, damageString_);            

            // 쿨 타임 설정            
            SetCoolTime(_script);

            // 지속 효과 설정
            SetAffectSkill(_script);

            // 2단 진화 스킬
            SetAwakeSkillUpgrade(_is_upgrade);
        }
    }

    #region 툴팁 설정

    /// <summary>
    /// 제목( 이름 ) 설정
    /// </summary>
    /// <param name="_skill_name"></param>
    /// <param name="_skill_script"></param>
    private void SetTitle(string _skill_name, GDS_Skill _skill_script)
    {
        // 스킬 타입 아이콘 설정
        if( null != damageIcon
            && null != _skill_script )
        {
            // DamageType picks a sprite by index; the icon object is shown for any non-negative
            // index, and the sprite changes only when the index lies within damageTypeSprite.
            int index_ = (int)_skill_script.DamageType;
            if( 0 <= index_ && index_ < damageTypeSprite.Length )
            {
                damageIcon.sprite = damageTypeSprite[index_];
            }


            UIMgr.SetActive(damageIcon.gameObject,0 <= index_);
        }

        // 스킬 이름 설정
        if(null != skillName)
        {

            skillName.SetLocaleKey(_skill_name);
        }
    }

    /// <summary>
    /// 툴팁 데이터(TooltipData_Skill)의 스킬 정보, 활성 조건 등급
    /// </summary>
    protected override void SetData(TooltipDataBase _input)
    {
        TooltipData_Skill data_ = (TooltipData_Skill)_input;

        // Fills from the sheet row for skillID with no upgrade note; the grade slot is added after
        // all others, so it stacks last.
        SetData(GameDataSheetManager.GetData<GDS_Skill>(data_.skillID), false);

        // 아직 활성화되지 않은 스킬은 필요 등급을 보인다.
        if (data_.bEnableActivated)
        {
            AddCurLocalString(TooltipLocalType.Grade, data_.activateParam1);
        }
    }

    /// <summary>
    /// 스킬 설명 (계수가 파라미터)
    /// </summary>
    private void SetDesc(string _key, GDE_ReqContents _req_contents, string _damage)
    {
        // The localized text for key "<InName>_tooltip" takes the percentage string as its
        // parameter and goes into the normal slot.
        AddCurLocalString(TooltipLocalType.Nomal, LocalizeMgr.GetLocalizeString(_key, _damage));
    }

    /// <summary>
    /// 쿨 타임 (재충전 공격 횟수)
    /// </summary>
    private void SetCoolTime(GDS_Skill _script)
    {
        // The cool time slot appears only when the recharge attack count is positive.
        if (0 < _script.RechargeAttackCount)
        {
            AddCurLocalString(TooltipLocalType.Cooltime, _script.RechargeAttackCount.ToString());
        }
    }

    /// <summary>
    /// 지속 효과 1, 2 (아이콘과 이름)
    /// </summary>
    private void SetAffectSkill(GDS_Skill _script)
    {
        SetAffect(TooltipLocalType.Affect1, affectIcon1, _script.AffectSkillID1);
        SetAffect(TooltipLocalType.Affect2, affectIcon2, _script.AffectSkillID2);
    }

    void SetAffect(TooltipLocalType _type, UIAssetIcon _icon, int _affect_id)
    {
        // An id of zero or less skips the sheet lookup; with no effect row the icon is hidden and
        // no text slot is added.
        GDS_SkillAffect affect_ = (0 < _affect_id) ? GameDataSheetManager.GetData<GDS_SkillAffect>(_affect_id) : null;
        if (null != _icon)
        {
            if (null != affect_)
                _icon.LoadImage(affect_.IconPath);
            UIMgr.SetActive(_icon.gameObject, null != affect_);
        }

        if (null != affect_)
        {
            AddCurLocalString(_type, LocalizeMgr.GetLocalizeString(affect_.InName));
        }
    }

    void SetAwakeSkillUpgrade(bool _is_upgrade)
    {
        if (_is_upgrade )
        {
            AddCurLocalString(TooltipLocalType.AwakeSkillUpgrade);
        }
    }



    #endregion
    #region 유틸리티

    void AddCurLocalString(TooltipLocalType _type, params string[] _text)
    {
        // Does nothing when the type has no slot; otherwise the slot is activated, given its text
        // and appended, which fixes its place in the stack.
        TooltipLocalString local_string_= GetLocalString(_type);
        if(null != local_string_)
        {
            UIMgr.SetActive(local_string_.gameObject, true);
            local_string_.Init(_type, _text);            
            _curLocalLiat.Add(local_string_);
        }
    }

    void CloseAll()
    {
        _curLocalLiat.Clear();

        int size_ = localArray.Length;
        for (int i = 0; i < size_; i++)
        {
            if(null != localArray[i])
            {
                UIMgr.SetActive(localArray[i].gameObject, false);
            }
        }

    }

    TooltipLocalString GetLocalString(TooltipLocalType _type)
    {
        if(null != localArray && 0 < localArray.Length)
        {        
            int index_ = (int)_type;       
            if(0 <= index_ && index_ < localArray.Length)
            {
                return localArray[index_];
            }            
        }

        return null;
    }


    void OnEnable()
    {
        // Runs on every activation, after Show has already called Align once.
        StartCoroutine(OnProcess_TryAlign());
    }

    IEnumerator OnProcess_DelayTime(float _delayTime)
    {
        float _delay_time = 0.0f;
        while (_delay_time < _delayTime)
        {
            _delay_time += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// After 0.1 s of unscaled time the layout is recomputed and the panel becomes opaque; unscaled
    /// time keeps this running when the time scale is zero.
    /// </summary>
    IEnumerator OnProcess_TryAlign()
    {
        yield return StartCoroutine(OnProcess_DelayTime(0.1f));

        Align();

        SetAlpha(false);
    }

    #endregion

    #region 오버라이딩

    /// <summary>
    /// Clear
    /// </summary>
    protected override void Clear()
    {
    }

    /// <summary>
    /// 정렬
    /// </summary>
    protected override void Align()
    {
        
        if(null != _gradeIconText)
        {                
            TooltipLocalString local_string_ = GetLocalString(TooltipLocalType.Grade);
            if(null != local_string_ && local_string_.IsTextArray())
            {
                _gradeIconText.AlignTextIcon(local_string_.tooltipTextArray[0].preferredWidth, 0);
            }
        }

        Vector2 tooltip_size_ = defaultSize;

        if(null != _curLocalLiat && 0 < _curLocalLiat.Count)
        {
            Vector2 pos_ = Vector2.zero;

            int size_ = _curLocalLiat.Count;

            float sum_alignmet_value = 0.0f;

            for (int i = 0; i < size_; i++)
            {
                pos_ = _curLocalLiat[i].rectTransform.anchoredPosition;

                int pre_index = i -1;
                
                if(0 <= pre_index && pre_index < size_)
                {
                    // Each slot after the first moves to the previous slot's y minus its height
                    // minus intarval; the first keeps its own position. First at -40 and 30 tall
                    // with intarval 5 puts the second at -75.
                    pos_.y = _curLocalLiat[pre_index].rectTransform.anchoredPosition.y - _curLocalLiat[pre_index].rectTransform.rect.height - intarval;
                    sum_alignmet_value += intarval;									// 텍스트 정렬 보정                
                }

                _curLocalLiat[i].Align(pos_);
            }

            int index_ = _curLocalLiat.Count - 1;
            if(0 <= index_)
            {
                // Panel height reaches the last slot's bottom plus bottomOffset: last at -75 and
                // 20 tall with bottomOffset 5 gives 100; with no filled slots the prefab height
                // stays.
                tooltip_size_.y = -_curLocalLiat[index_].rectTransform.anchoredPosition.y + _curLocalLiat[index_].rectTransform.rect.height + bottomOffset;
            }
        }

        tooltipTransform.sizeDelta = tooltip_size_;
    }

    private void SetAlpha(bool _isAlpha)
    {
        if(null == _canvasGroup)
            _canvasGroup = GetComponent<CanvasGroup>();

        if(null != _canvasGroup)
        {
            _canvasGroup.alpha = _isAlpha ? 0.0f : 1.0f;
        }
    }

    #endregion
}


/// <summary>
/// Same layout and data handling as TooltipUI_Skill; only the reported type differs, so InitData
/// accepts only data reporting SkillClose, which SetData still casts to TooltipData_Skill.
/// </summary>
public class TooltipUI_SkillClose : TooltipUI_Skill 
{
    //툴팁 유형
    public override TooltipType GetTooltipType() 
    {
        return TooltipType.SkillClose;
    }
}
