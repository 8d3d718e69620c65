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

    /// <summary>
    /// An empty locale key blanks the fragment count text.
    /// </summary>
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
