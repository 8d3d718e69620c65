/*
 * Value bundle for a package purchase prompt: title, description, button type, icon name, bundle
 * type and a long flag, which the constructor copies as given.
 */
using UnityEngine;
using UnityEngine.UI;
public struct MessageBoxInfo_BuyPackage
{
    public string title;
    public string desc;
    public int btnType;
    public string iconName;
    public int bundleType;
    public bool longType;

    public MessageBoxInfo_BuyPackage(string _title, string _desc, int _btnType, string _iconName, int _bundleType, bool _longType)
    {
        title = _title;
        desc = _desc;
        btnType = _btnType;
        iconName = _iconName;
        bundleType = _bundleType;
        longType = _longType;
    }
}
