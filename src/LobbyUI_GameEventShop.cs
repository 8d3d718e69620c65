/*
 * Stores a shop row together with its game event shop data, and only when both are non-null;
 * otherwise any earlier values stay as they were.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_GameEventShop : MonoBehaviour
{
    public Text GameEventShopText;

    private GameEventShopData _gameEventShopData;
    private GDS_ClientDefine.GDS_Shop _script;
    private TimeSpan _timeSpan;
    
    public void SetData(GDS_ClientDefine.GDS_Shop _shop_script, GameEventShopData _data)
    {
        if (_shop_script == null)
        {
            return;
        }

        if (_data == null)
        {
            return;
        }

        _script = _shop_script;
        _gameEventShopData = _data;
    }
}
