using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random shop detail panel for rune items, adding a rune set display.
/// </summary>
public class RandomShopRuneInfoUI : RandomShopInfoUI
{
    public RuneSetUI            runeSetUI;

    /// <summary>
    /// A rune slot shows the rune with the abilities it was drawn with.
    /// </summary>
    public override void Init(RandomShopItemInfo _item_info)
    {
        base.Init(_item_info);

        GDS_ClientDefine.GDS_Rune runeScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_item_info.runeId);
        if (null != runeSetUI && null != runeScript)
        {
            runeSetUI.Init(new RuneAbilityInfo(_item_info.runeId, _item_info.abilList), runeScript);
        }
    }
}
