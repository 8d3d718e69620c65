/*
 * Fills an actor tooltip from TooltipData_Actor: SetData loads the icon and sets the name, class
 * and description locale keys, then Show calls Align, which fits the panel height to the
 * description. Hide runs Clear only while the panel is active, unloading the icon that SetData
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipUI_Actor : TooltipUIBase {

    public UIAssetIcon  actorImage;
    public LocalizeString   actorName;
    public LocalizeString   classType;
   
    public LocalizeString   actorDesc;


    public override TooltipType GetTooltipType()
    {
        return TooltipType.Actor;
    }

    protected override void Initialize()
    {

    }

    protected override void SetData(TooltipDataBase _input)
    {
        // Reached through InitData only after the data reported the Actor tooltip type; data of
        // another class reporting that type would fail this cast.
        TooltipData_Actor actor_data = (TooltipData_Actor)_input;

        SetImage(actor_data.iconPath);
        SetName(actor_data.kActorName);
        SetClassType(actor_data.kClassType);
        SetActorDesc(actor_data.kActorDesc);
    }

    protected override void Clear()
    {
        if(null != actorImage)
        {
            actorImage.UnloadImage();
        }
    }

    protected override void Align()
    {
        if(null != actorDesc)
        {
            // The language font is applied before preferredHeight is read, so the height is
            // measured with that font.
            SetFont(actorDesc.localizeTarget);

            Text text_ = actorDesc.localizeTarget;

            if(null != text_)
            {
                Vector2 pos_ = text_.rectTransform.anchoredPosition;
                Vector2 size_ = defaultSize;
                // Height is the description's distance |y| plus its preferred height plus
                // BOTTOM_OFFSET: text at y -40 and 60 tall gives 40 + 60 + 20 = 120; width stays
                // at defaultSize.x.
                size_.y = Mathf.Abs(pos_.y) + text_.preferredHeight + BOTTOM_OFFSET;
                tooltipTransform.sizeDelta = size_;
            }
        }
    }

    private void SetImage(string _icon_path)
    {
        if(null != actorImage)
        {
            actorImage.LoadImage(_icon_path, true);
        }
    }

    private void SetName(string _key)
    {
        if(null != actorName)
        {
            actorName.SetLocaleKey(_key);
        }
    }

    private void SetClassType(string _key)
    {
        if(null != classType)
        {
            classType.SetLocaleKey(_key);
        }
    }

    private void SetActorDesc(string _key)
    {
        if(null != actorDesc)
        {
            actorDesc.SetLocaleKey(_key);
        }
    }
}
