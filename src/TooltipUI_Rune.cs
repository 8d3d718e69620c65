/*
 * Shows a rune icon, name and description from TooltipData_Rune. The icon is loaded in SetData and
 * unloaded in Clear, which Hide runs while the panel is active; Align, run by Show, fits the panel
 * height to the description.
 */
using UnityEngine;
using UnityEngine.UI;


public class TooltipUI_Rune : TooltipUIBase {
    public UIAssetIcon  runeImage;
    public LocalizeString   runeName;
    public LocalizeString   desc;

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Rune;
    }

    protected override void Initialize()
    {

    }

    protected override void SetData(TooltipDataBase _input)
    {
        // InitData has already matched the data's reported type with Rune before this cast.
        TooltipData_Rune rune_data = (TooltipData_Rune)_input;

        SetImage(rune_data.iconPath);
        SetName(rune_data.kRuneName);
        SetDesc(rune_data.kRuneDesc);        
    }

    protected override void Clear()
    {
        if(null != runeImage)
        {
            runeImage.UnloadImage();
        }
    }

    protected override void Align()
    {
        if(null != desc)
        {
            SetFont(desc.localizeTarget);

            Text text_ = desc.localizeTarget;

            if(null != text_)
            {
                Vector2 pos_ = text_.rectTransform.anchoredPosition;
                Vector2 size_ = defaultSize;
                // Height is |y| of the description plus its preferred height plus BOTTOM_OFFSET: y
                // -30 and 45 tall give 30 + 45 + 20 = 95; width keeps the prefab value.
                size_.y = Mathf.Abs(pos_.y) + text_.preferredHeight + BOTTOM_OFFSET;
                tooltipTransform.sizeDelta = size_;
            }
        }
    }

    private void SetImage(string _icon_path)
    {
        if(null != runeImage)
        {
            runeImage.LoadImage(_icon_path, true);
        }
    }

    private void SetName(string _key)
    {
        if(null != runeName)
        {
            runeName.SetLocaleKey(_key);
        }
    }

    private void SetDesc(string _key)
    {
        if(null != desc)
        {
            desc.SetLocaleKey(_key);
        }
    }
    
}
