/*
 * Event shop pop-up. On open it builds one info entry for each Event-category shop row, marks an
 * entry bought when that row's limit is sold out, and binds the entries to the fixed item slots in
 * order. A button opens an external policy page.
 */
using ProtoDefine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>
    /// The event goods, one a slot, sold once their limit is used up; slots past them are hidden.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        // The list is rebuilt on every open, so sold states match ShopMgr at that moment.
        _itemList = ShopMgr.GetCategoryList(GDE_ShopCategoryType.Event);
        _eventShopItemList.Clear();
        foreach (GDS_ClientDefine.GDS_Shop script in _itemList)
        {
            EventShopItemInfo info = new EventShopItemInfo();
            info.id = script.ID;
            // isBuy comes from ShopMgr's sold-out check against the row's limit count.
            info.isBuy = ShopMgr.Instance.IsSoldOut(script.ID, ShopMgr.GetLimitCount(script));
            info.script = script;
            _eventShopItemList.Add(info);
        }

        // Rows beyond the slot count are not shown; slots beyond the row count are hidden. With 3
        // rows and 5 slots, slots 3 and 4 hide.
        for (int i = 0; null != anniversaryshopItemArray && i < anniversaryshopItemArray.Length; ++i)
        {
            bool is_active = i < _eventShopItemList.Count;
            UIMgr.SetActive(anniversaryshopItemArray[i].gameObject, is_active);
            if (is_active)
                anniversaryshopItemArray[i].Init(i, _eventShopItemList[i]);
        }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {      
        yield return null;
    }

    public void OnClickRefund()
    {
        Application.OpenURL("http://terms.example/terms/policy/view/M31");
    }
}
