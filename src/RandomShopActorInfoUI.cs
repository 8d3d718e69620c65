using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random shop detail panel for actor items; adds an actor tooltip to the base price and button
/// handling.
/// </summary>
public class RandomShopActorInfoUI : RandomShopInfoUI
{
    public ActorInfoTooltipUI               actorInfoTooltipUI;
    
    public LocalizeString                   _itemTitle;
    public LocalizeString                   _itemName;
    public LocalizeString                   _ItemDesc;
    public LocalizeString                   _itemCount;
    public Image                            itemImage;

    public override void Init(RandomShopItemInfo _item_info)
    {
        base.Init(_item_info);

        if (null != actorInfoTooltipUI)
        {
            // The tooltip is optional in the prefab and is initialised only when assigned.
            actorInfoTooltipUI.Init(1);
        }
    }
}
