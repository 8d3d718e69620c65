using ProtoDefine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Anniversary event shop window holding a fixed array of list item slots.
/// </summary>
public class SubWindow_AnniversaryShop : SubWindow
{
    public GameObject refundGroup;
    public AnniversaryShopListItem[] anniversaryshopItemArray;

    private List<GDS_ClientDefine.GDS_Shop> _itemList = new List<GDS_ClientDefine.GDS_Shop>();    
    private List<EventShopItemInfo> _eventShopItemList = new List<EventShopItemInfo>();

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.anniversaryShop;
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

    /// <summary>
    /// Opens the refund policy page in the external browser.
    /// </summary>
    public void OnClickRefund()
    {
        Application.OpenURL("http://terms.example/terms/policy/view/M31");
    }
}
