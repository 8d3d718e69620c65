/*
 * Lobby shop window that shows one pack per toggle. Opening builds the pack list from the lobby
 * shop sheet, enables one toggle per pack, shows the remembered toggle, hooks the purchase and
 * toggle events and asks the SDK to restore in-app purchases. Each toggle picks the level-up panel
 * or the general pack panel by goods type and hands it the shop entry; closing unhooks the events
 * and resets the remembered toggle to the first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class subwindow_LobbyShopPack : SubWindow
{
    /// <summary>
    /// Toggle shown on the next open; reset to 0 on close.
    /// </summary>
    [HideInInspector]
    public static int toggle_Index = 0;

    public ToggleGroupUI ToggleGroup;
    public LobbyShopPack productionObject;
    public LobbyLevelupPack levelupPackObject;
    public GameObject refundGroup;

    GDS_ClientDefine.GDS_Shop _select_ShopScript;
    /// <summary>
    /// Enabled lobby packs in sheet ID order; toggle i shows entry i.
    /// </summary>
    List<GDS_ClientDefine.GDS_Shop> _shop_LobbyPackList = new List<GDS_ClientDefine.GDS_Shop>();

    protected override void InitWindow()
    {

    }

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.lobbyShopPack;
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        ShopMgr.eventRecvShopBuy += OnShopBuy;
        ToggleGroupUI.eventClickToggle += OnClickToggle;

        HiveSDKMgr.Instance.Call_InappRestore();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ShopMgr.eventRecvShopBuy -= OnShopBuy;
        ToggleGroupUI.eventClickToggle -= OnClickToggle;

        toggle_Index = 0;
        yield return null;
    }

    void OnClickToggle(int _prevIndex, int _curIndexp, ToggleGroupUI _groupUI)
    {
        // The toggle event is static and shared, so other groups' clicks are ignored.
        if (_groupUI != ToggleGroup)
            return;

        if(_curIndexp < 0 && _shop_LobbyPackList.Count < _curIndexp)
        {
            return;
        }

        // Only an index inside the pack list changes the shown pack.
        if(_curIndexp >= 0 && _shop_LobbyPackList.Count > _curIndexp)
        {
            SetData(_curIndexp);
        }
    }

    void SetData(int _index)
    {
        if (_index < 0 && _shop_LobbyPackList.Count < _index)
        {
            return;
        }

        if (null != _shop_LobbyPackList && 0 < _shop_LobbyPackList.Count)
        {
            _select_ShopScript = _shop_LobbyPackList[_index];

            GDE_ShopGoodsType _goodsType = _select_ShopScript.GoodsType;

            // The level-up panel shows for level-up packs and the general panel for anything else,
            // with the other one hidden.
            SetActiveObject(_goodsType == GDE_ShopGoodsType.LevelUpPackage);

            switch (_goodsType)
            {
                case GDE_ShopGoodsType.LevelUpPackage:
                    {
                        if (null != levelupPackObject)
                        {
                            levelupPackObject.SetData(_select_ShopScript);
                        }
                    }
                    break;
                // Daily gem and plain packs share the general panel, which branches on the goods
                // type itself.
                case GDE_ShopGoodsType.DailyGemPackage:
                case GDE_ShopGoodsType.ShopPackage:
                    {
                        if (null != productionObject)
                        {
                            productionObject.SetData(_select_ShopScript);
                        }
                    }
                    break;
                default:
                    {

                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The packs of the lobby shop sheet, one toggle each; the remembered toggle is shown first.
    /// </summary>
    void Init()
    {
        _shop_LobbyPackList.Clear();
        // Copied out of the sheet's dictionary so it can be sorted by ID.
        List<GDS_ClientDefine.GDS_ShopLobby> lobbyList = new List<GDS_ClientDefine.GDS_ShopLobby>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ShopLobbyMgr>().DataList.Values);
        lobbyList.Sort((GDS_ClientDefine.GDS_ShopLobby _left, GDS_ClientDefine.GDS_ShopLobby _right) => _left.ID.CompareTo(_right.ID));

        for (int i = 0; i < lobbyList.Count; i++)
        {
            GDS_ClientDefine.GDS_Shop shop = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Shop>(lobbyList[i].ShopID);
            // Lobby rows whose shop entry is missing or disabled get no toggle, so later packs
            // move up one toggle.
            if (null != shop && !shop.Disable)
                _shop_LobbyPackList.Add(shop);
        }

        if (null != ToggleGroup)
        {
            for (int i = 0; null != ToggleGroup.toggleList && i < ToggleGroup.toggleList.Count; i++)
                ToggleGroup.SetActive(i, i < _shop_LobbyPackList.Count);
            ToggleGroup.SetToggleOnIndex(toggle_Index);
        }

        // A remembered index past the list shows no pack.
        if (0 <= toggle_Index && toggle_Index < _shop_LobbyPackList.Count)
            SetData(toggle_Index);
    }

    void SetActiveObject(bool _isLevelupPack)
    {
        if(null != productionObject)
        {
            UIMgr.SetActive(productionObject.gameObject, !_isLevelupPack);
        }
        if(null != levelupPackObject)
        {
            UIMgr.SetActive(levelupPackObject.gameObject, _isLevelupPack);
        }
    }

    //환불정책 ( default, production, levelup )
    public void OnClickRefund()
    {
        Application.OpenURL("http://terms.withhive.com/terms/policy/view/M31");
    }

    void OnShopBuy(int _id)
    {
        GDS_ClientDefine.GDS_Shop shop = _shop_LobbyPackList.Find((GDS_ClientDefine.GDS_Shop item) => { return item.ID == _id; });
        if(null != shop)
        {
            // Only level-up packs are refreshed here; the general panel listens for purchases on
            // its own.
            if(shop.GoodsType == GDE_ShopGoodsType.LevelUpPackage)
            {
                if(null != levelupPackObject)
                {
                    levelupPackObject.UpdateLevelupPackage();
                }
            }
        }
    }
}
