/*
 * Shows one localized description with optional format parameters, and in Align sizes both the
 * text box and the panel from the text's preferred height.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipUI_Desc : TooltipUIBase {
    public LocalizeString desc;
    public float addHeight = 8f;

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Description;
    }

    protected override void Initialize()
    {
    }

    protected override void SetData(TooltipDataBase _input)
    {
        TooltipData_Desc desc_data = (TooltipData_Desc)(_input);

		string[] param = null;
		// Without a parameter list the key is set with a null parameter array.
		if( null != desc_data.paramList )
		{
			param = desc_data.paramList.ToArray();
		}
        
		SetDesc(desc_data.kDesc, param);
        
    }

    protected override void Clear()
    {
    }

    protected override void Align()
    {
        if(null != desc)
        {
            SetFont(desc.localizeTarget);

            Text text_ = desc.localizeTarget;

            if(null != text_)
            {
                // Text box height is preferredHeight + addHeight and the panel adds half the
                // prefab height: default 60, preferred 50 and addHeight 8 give a 58 text box and a
                // 30 + 50 + 8 = 88 panel.
                Vector2 size_ = defaultSize;
                size_.x = text_.rectTransform.rect.width;
                size_.y = text_.preferredHeight + addHeight;
                text_.rectTransform.sizeDelta = size_;

                Vector2 toolSize_ = defaultSize;
                toolSize_.y = toolSize_.y * 0.5f + text_.preferredHeight + addHeight;

                tooltipTransform.sizeDelta = toolSize_;
            }
        }
    }

    private void SetDesc(string _key, params string[] _params)
    {
        if(null != desc)
        {
            desc.SetLocaleKey(_key,_params);            
        }
    }
}
