/*
 * Info panel for a selected hero selector row. init remembers the row, fills the tooltip from the
 * hero in the row's actor slot, enables the summon button when enough items are held, and shows
 * the panel. Close removes the row's selection mark and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempleSelectActorInfo : MonoBehaviour {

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

        if (null != actorInfoTooltipUI)
            actorInfoTooltipUI.Init(_templeItem.actorSlot.slotData.actorScript, 1, 0, 0, 0);
        if (null != btnSelectSummon)
            btnSelectSummon.interactable = CanSummonActor(_templeItem.curItemData);

        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        if (null != _templeItem)
        {
            _templeItem.SetSelect(false);
        }

        this.gameObject.SetActive(false);
    }

    private bool CanSummonActor(ItemInfo _item)
    {
        // Param2 is used as it is, so 3 held against a Param2 of 3 passes and a null item fails.
        if (_item != null && _item.ItemCount >= _item.item_script.Param2)
            return true;
        return false;
    }
}
