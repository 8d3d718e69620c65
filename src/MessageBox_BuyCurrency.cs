/*
 * MessageBoxInfo_BuyCurrency carries the fields of a currency purchase prompt, and its constructor
 * copies them as given. MessageBox_BuyCurrency extends MessageBox_Default with image and text
 * references for the shop item, its bonus, its value and a discount, and holds a shop entry.
 */
using UnityEngine;
using UnityEngine.UI;


public struct MessageBoxInfo_BuyCurrency
{
    public string title;
    public string desc;
    public int btnType;
    public string iconName;
    public int bundleType;
    public bool haveBonus;

    public MessageBoxInfo_BuyCurrency(string _title, string _desc, int _btnType,
        string _iconName, int _bundleType, bool _haveBonus)
    {
        title = _title;
        desc = _desc;
        btnType = _btnType;
        iconName = _iconName;
        bundleType = _bundleType;
        haveBonus = _haveBonus;
    }
}

public class MessageBox_BuyCurrency : MessageBox_Default
{
    public Image shopItemImage;
    public Image shopItemImage_bonus;
    public Text textIcon;
    public Text text;
    public Image imgicon;
    public Text shopItemValue_only;
    public Text shopItemValue;
    public Text shopItemBonusValue;
    public GameObject discountObject;
    public Text discountText;

    GDS_ClientDefine.GDS_Shop _shop_script;
}
