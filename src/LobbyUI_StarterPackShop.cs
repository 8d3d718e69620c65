/*
 * Subscribes OnShopBuy to the shop purchase event while enabled and runs it once with id 0 on
 * enable. It also offers helpers that activate an icon prefab by index and hide the whole object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_StarterPackShop : MonoBehaviour
{
    public Text package_Title;
    public PrefabList IconList;

    private List<GDS_ClientDefine.GDS_ShopLobby> _lobbyShopList;
    private GDS_ClientDefine.GDS_Shop _starter_pack = null;


    private void OnEnable()
    {
        ShopMgr.eventRecvShopBuy += OnShopBuy;
        // Id 0 is passed for the first call on enable, since no purchase has happened.
        OnShopBuy(0);
    }

    private void OnDisable()
    {
        ShopMgr.eventRecvShopBuy -= OnShopBuy;
    }

    private void OnShopBuy(int _id)
    {

    }

    private void SetIcon(int _index)
    {
        if (null != IconList)
        {
            // The prefab list activates the entry at the given index.
            IconList.OnActivePrefab(_index);
        }
    }

    private void HideStarterPack()
    {
        // Hides this entire lobby element.
        UIMgr.SetActive(gameObject, false);
    }
}
