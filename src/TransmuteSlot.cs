/*
 * Shows one material slot: the item's icon, the count held, a selection marker and a transmute
 * animation. Init stores the ItemInfo, which AlchemyCombineGroup reads back to match slots by item
 * ID.
 */
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

public class TransmuteSlot : MonoBehaviour
{
    public Image materialImage;
    public Text materialCount;
    public GameObject selectObject;
    public Animator transmuteAni;

    ItemInfo _item_info;

    /// <summary>
    /// 슬롯의 아이템 정보
    /// </summary>
    public ItemInfo ItemInfo { get { return _item_info; } }

    public void SetSelect(bool _is_select)
    {
        if (null != selectObject)
        {
            selectObject.SetActive(_is_select);
        }
    }

    public void OnTransmuteItem(bool _is_select)
    {
        if (null != transmuteAni && _is_select)
        {
          	// Only a true flag fires the PlayAni trigger, so the group can call every slot and
          	// just the match animates.
          	transmuteAni.SetTrigger("PlayAni");
        }
    }

    /// <summary>
    /// One material item: its icon and how many are held.
    /// </summary>
    public void Init(ItemInfo _itemInfo)
    {
        _item_info = _itemInfo;
        SetSelect(false);

        // A null item is passed on as a count of 0.
        if (null != materialCount)
            materialCount.text = Helper_Account.ConvertGoodsNumber(null != _itemInfo ? _itemInfo.ItemCount : 0);

        UIAssetIcon icon = (null != materialImage) ? materialImage.GetComponent<UIAssetIcon>() : null;
        // Without a UIAssetIcon on the image or an item script, the image is left as it was.
        if (null != icon && null != _itemInfo && null != _itemInfo.item_script)
        {
            icon.iconType = UIAssetIcon.IconType.Item;
            icon.LoadImage(_itemInfo.item_script.IconPath);
        }
    }
}
