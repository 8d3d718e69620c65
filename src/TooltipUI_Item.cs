/*
 * Shows an item name and description; Align sets the description box to its preferred height plus
 * 5 and grows the panel to end BOTTOM_OFFSET below the description.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipUI_Item : TooltipUIBase {
    public LocalizeString itemName;
    public LocalizeString desc;

    public override TooltipType GetTooltipType()
    {
        return TooltipType.Item;
    }

    protected override void Initialize()
    {
    }

    protected override void SetData(TooltipDataBase _input)
    {
        TooltipData_Item item_data = (TooltipData_Item)(_input);

        SetName(item_data.kItemName);
        SetDesc(item_data.kItemDesc);
    }

    protected override void Clear()
    {
    }

    protected override void Align()
    {
        if(null != desc)
        {
            // The font is set first so preferredHeight reflects the language font.
            SetFont(desc.localizeTarget);

            Text text_ = desc.localizeTarget;

            if(null != text_)
            {
                Vector2 pos_ = text_.rectTransform.anchoredPosition;

                Vector2 tooltip_size_ = defaultSize;   

                float  desc_Max_Height  =  text_.preferredHeight + 5.0f;            
                        
                // Panel height uses the description's distance from its anchor: y -50 with
                // preferred height 40 gives 50 + 40 + 20 = 110, and the text box becomes 45 tall;
                // the width stays at the prefab's.
                tooltip_size_.y = Mathf.Abs(pos_.y) + text_.preferredHeight + BOTTOM_OFFSET;

                text_.rectTransform.sizeDelta = new Vector2(text_.rectTransform.rect.width,desc_Max_Height);

                tooltipTransform.sizeDelta = tooltip_size_;
            }
        }
    }

    private void SetName(string _key)
    {
        if(null != itemName)
        {
            itemName.SetLocaleKey(_key);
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
