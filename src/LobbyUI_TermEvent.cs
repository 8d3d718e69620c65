/*
 * Holds a remaining-time Text reference and private season shop and time span fields, with no
 * methods.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUI_TermEvent : MonoBehaviour
{
    public Text remainTimeText;

    private GDS_ClientDefine.GDS_ShopSeason _shopSeason;
    private TimeSpan _remainTimeSpan;
}
