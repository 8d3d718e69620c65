using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Random shop window with a remaining-time label and one list item per shop slot.
/// </summary>
public class RandomShopWindow : MainWindow
{
    public Text remainTimeText;

    public RandomShopListItem[] randomShopItemArray;

    /// <summary>
    /// Starts at -1, which no whole second can equal.
    /// </summary>
    private int tempSecond = -1;
    private RandomShopItemInfo _itemInfo;

    private GameObject _refreshObj;
    private IEnumerator _process;

    protected override WindowType GetWindowType()
    {
        return WindowType.randomShop;
    }

    protected override void InitWindow()
    {

    }

    protected override IEnumerator OnProcess_Open()
    {
        
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        
        yield return null;
    }
}
