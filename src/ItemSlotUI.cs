/*
 * Fills an item slot from an item sheet row: its icon, its tooltip, the marks for hero and summon
 * fragments, and an optional count. Both Init overloads end in the one that clears first, so a
 * missing row leaves an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

using GDS_ClientDefine;

public class ItemSlotUI : MonoBehaviour {
	public LocalizeString actorFragmentCountText;
    public UIAssetIcon itemImage;
    public GameObject actorPieceImage;
    public GameObject actorSummonPieceImage;
    public Text countText;

    GameObject _actorFragmentParentObj;
    TooltipData_Item _tooltipData;

    /// <summary>
    /// The tooltip component is looked up once and cached; a slot without one shows no tooltip.
    /// </summary>
    void SetTooltip(GDS_Item _item_script) {
        if (null == _tooltipData) {
            _tooltipData = GetComponent<TooltipData_Item>();
        }

        if (null != _tooltipData) {
            _tooltipData.SetData(_item_script);
        }
    }

    void SetItemImage(UIAssetIcon.IconType _icon_type, string _icon_path) {
        if (null != itemImage) {
            itemImage.iconType = _icon_type;
            itemImage.LoadImage(_icon_path);
        }
    }    

    public void Init(int _item_id, int _item_count, bool _is_count) {
        // Looks the row up by id; an unknown id reaches the other overload as null.
        Init(GameDataSheetManager.GetData<GDS_Item>(_item_id), _item_count, _is_count);
    }

    /// <summary>
    /// The item's icon and tooltip; hero and summon fragments show their mark, and the count shows
    /// when asked.
    /// </summary>
    public void Init(GDS_Item _item_script, int _item_count, bool _is_count) {
        Clear();

        // Returning after Clear leaves the icon unloaded and the fragment count key empty.
        if (null == _item_script) {
            return;
        }

        SetItemImage(UIAssetIcon.IconType.Item, _item_script.IconPath);
        SetTooltip(_item_script);

        // Each mark is on only for its own item type, so at most one of them shows.
        UIMgr.SetActive(actorPieceImage, GDE_ItemType.ActorFragment == _item_script.ItemType);
        UIMgr.SetActive(actorSummonPieceImage, GDE_ItemType.ActorSummonFragment == _item_script.ItemType);

        if (null != countText) {
            // The count text is written even when it is hidden, so it holds the current count
            // either way.
            UIMgr.SetActive(countText.gameObject, _is_count);
            countText.text = Helper_Account.ConvertGoodsNumber(_item_count);
        }
    }

    public void Clear() {
        if (null != itemImage) {
            itemImage.UnloadImage();
        }

		if(null != actorFragmentCountText)
		{
			actorFragmentCountText.SetLocaleKey(string.Empty);
		}
    }
}
