/*
 * A rune-making list entry that holds rune slots and an icon. While enabled, it hears every slot
 * touch and ignores slots that aren't in its own list. For one of its own, it shows the check mark
 * on that slot only and selects the slot's rune. Disabling it unhooks the listener and unloads the
 * icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class RuneMakeListItemUI : MonoBehaviour
{
    public UIAssetIcon item_image;

    public List<RuneSlotUI> _runeSlotData;

    private void SetIcon(string iconpath)
    {
        if (!string.IsNullOrEmpty(iconpath) && null != item_image)
        {
            item_image.LoadImage(iconpath, true);
        }
    }

    public void ClearCheckImage()
    {
        for (int i = _runeSlotData.Count, cnt = 0; cnt < i; ++cnt)
        {
            _runeSlotData[cnt].SetActiveCheckImage(false);
        }
    }

    private bool IsRuneSlotList(RuneSlotUI _rune_slot)
    {
        // Null entries never match, so a touch on a non-rune slot gives null here and OnTouchSlot
        // returns.
        return null != _runeSlotData.Find(slot => null != slot && slot == _rune_slot);
    }

    #region MonoBehaviour
    private void OnEnable()
    {

        TouchSlotUI.eventClick += OnTouchSlot;
    }
    private void OnDisable()
    {
        if (null != item_image)
        {
            item_image.UnloadImage();
        }

        TouchSlotUI.eventClick -= OnTouchSlot;
    }
    #endregion

    /// <summary>
    /// Touching one of this item's rune slots checks it alone.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot_ui, PointerEventData _event_data)
    {
        RuneSlotUI slot = (null != _slot_ui) ? _slot_ui.GetComponent<RuneSlotUI>() : null;
        if (!IsRuneSlotList(slot))
            return;

        ClearCheckImage();
        slot.SetActiveCheckImage(true);
        if (null != slot.runeData)
            RuneDataMgr.Instance.SelectRune(slot.runeData);
    }
}
