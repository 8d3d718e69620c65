using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

/// <summary>
/// Tooltip U i_ title desc
/// </summary>
public class TooltipUI_TitleDesc : TooltipUIBase 
{
    //패시브 스킬 툴팁 요소(제목, 내용)
    public LocalizeString title;
    public LocalizeString desc;               // 설명

    /// <summary>
    /// Gets the type of the tooltip.
    /// </summary>
    /// <returns>The tooltip type.</returns>
    public override TooltipType GetTooltipType()
    {
        return TooltipType.TitleDescription;
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    protected override void Initialize()
    {
    }

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="_input">In put.</param>
    protected override void SetData(TooltipDataBase _input)
    {
        // 타이틀 세팅
        TooltipData_TitleDesc eqSkillToolData_ = (TooltipData_TitleDesc)(_input);
        string[] param_ = null;
        if( null != eqSkillToolData_.paramList )
        {
            param_ = eqSkillToolData_.paramList.ToArray();
        }
        SetTitle(eqSkillToolData_.title);
        SetDesc(eqSkillToolData_.desc, eqSkillToolData_.isLocalKey, param_);
    }

    /// <summary>
    /// 해제
    /// </summary>
    protected override void Clear()
    {
    }

    /// <summary>
    /// 위치 정렬
    /// </summary>
    protected override void Align()
    {
        if(null != desc)
        {
            SetFont(desc.localizeTarget);

            Text text_ = desc.localizeTarget;

            if(null != text_)
            {
                Vector2 pos_ = text_.rectTransform.anchoredPosition;
                Vector2 tooltip_size_ = defaultSize;

                // The text box gets 5 more units than its preferred height; the panel height uses
                // the preferred height alone.
                float  desc_Max_Height  =  text_.preferredHeight + 5.0f;    

                // Example: desc at y -40 and height 60 give 40 + 60 + 20 = 120.
                tooltip_size_.y = Mathf.Abs(pos_.y) + text_.preferredHeight + BOTTOM_OFFSET;

                text_.rectTransform.sizeDelta = new Vector2(text_.rectTransform.rect.width,desc_Max_Height);

                tooltipTransform.sizeDelta = tooltip_size_;
            }
        }
    }

    /// <summary>
    /// 이름 세팅
    /// </summary>
    /// <param name="_key"></param>
    private void SetTitle(string _key)
    {
        if(null != title)
        {
            title.SetLocaleKey(_key);
        }
    }

    /// <summary>
    /// 설명 세팅
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="_is_local_key">로컬 키 여부</param>
    /// <param name="_params"></param>
    private void SetDesc(string _key, bool _is_local_key, params string[] _params)
    {
        if(null != desc)
        {
            // isLocalKey chooses between localization lookup and showing the raw string.
            if(_is_local_key)
            {
                desc.SetLocaleKey(_key, _params);
            }
            else
            {
                // Without a locale key the text is set directly, and any parameters are dropped.
                desc.localizeTarget.text = _key;
            }
        }
    }
}
