/*
 * Info panel for a selected accessory selector row. init remembers the row, enables the summon
 * button only when enough of its item is held, and shows the panel. Close clears the row's
 * selection mark and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempleSelectAccessoryInfo : MonoBehaviour {

    public Text priceText;
    public Button btnSelectSummon;
    public SpriteList pricetySpriteList;

    ////////////////////////////////////
    public ActorInfoTooltipUI actorInfoTooltipUI;

    private TempleItem _templeItem;

    public void init(TempleItem _item)
    {
        if (null == _item)
            return;

        _templeItem = _item;

        if(null != btnSelectSummon)
            btnSelectSummon.interactable = CanSummonActor(_templeItem.curItemData);

        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        if(null != _templeItem)
        {
            _templeItem.SetSelect(false);
        }

        this.gameObject.SetActive(false);
    }

    private bool CanSummonActor(ItemInfo _item)
    {
        // Uses Param2 as it is, so 3 held against a Param2 of 3 passes, and a null item fails.
        if (_item != null && _item.ItemCount >= _item.item_script.Param2)
            return true;
        return false;
    }
}
