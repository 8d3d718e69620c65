using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Random shop detail panel for rune items, adding a rune set display.
/// </summary>
public class RandomShopRuneInfoUI : RandomShopInfoUI
{
    public RuneSetUI            runeSetUI;
}
