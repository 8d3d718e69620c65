/*
 * Fills a scroll list with cards for a given list of actor ids and tracks which one the player
 * touched, redrawing the cards so only that one is checked. Card touches arrive through the static
 * TouchSlotUI click event while the component is enabled, and disabling it clears both the list
 * and the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class ActorSelectList : MonoBehaviour
{
    public ScrollRect actorListScrollRect;

    private ScrollContent_ActorCardSlotUI _actorListScrollContent;           // 주인공 리스트
    public int selectActorID = 0;

    private List<int> _actorIDList = null;

    /// <summary>
    /// Touches on slots without an ActorCardSlotUI, or on the card already picked, change nothing;
    /// otherwise the visible cards are redrawn to move the check mark.
    /// </summary>
    private void OnTouchSlot (TouchSlotUI _slot_ui, PointerEventData eventData)
    {
        ActorCardSlotUI actor_ui = _slot_ui.GetComponent<ActorCardSlotUI> ();
        if (null != actor_ui && selectActorID != actor_ui.slotData.actorID) {
            selectActorID = actor_ui.slotData.actorID;
            _actorListScrollContent.TryListUpdate ();
        }
	}

    private void Awake ()
    {
        if (null != actorListScrollRect) {
            // The item callback is wired once here; without a ScrollContent_ActorCardSlotUI on the
            // content, Init does not refresh any cards.
            _actorListScrollContent = actorListScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI> ();
            if (null != _actorListScrollContent) {
                _actorListScrollContent.eventItemUpdate = OnScrollUpdateActorCardItem;
            }
        }
	}

    private void OnDisable ()
    {
        selectActorID = 0;
        _actorIDList = null;

        TouchSlotUI.eventClick -= OnTouchSlot;
	}

    /// <summary>
    /// The heroes one can pick from (by actor id), nothing picked yet.
    /// </summary>
    public void Init (List<int> _actor_id_list)
    {
        _actorIDList = _actor_id_list;
        selectActorID = 0;

        if (null != _actorListScrollContent) {
            // A null list is shown as zero cards.
            _actorListScrollContent.TryListUpdate ((null != _actorIDList) ? _actorIDList.Count : 0);
        }
    }

    /// <summary>
    /// Each card shows its hero at level 1; the picked one is checked.
    /// </summary>
    private void OnScrollUpdateActorCardItem (int _item_index, ActorCardSlotUI _instance)
    {
        GDS_ClientDefine.GDS_Actor actor_script = (null != _actorIDList && _item_index < _actorIDList.Count)
            ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor> (_actorIDList[_item_index]) : null;

        // Indexes past the list, or ids with no sheet row, leave an empty card.
        if (null == actor_script) {
            _instance.Clear ();
            return;
        }

        _instance.Init (actor_script, 1, actor_script.LevelMax);
        _instance.SetCheck (selectActorID == actor_script.ID);
    }

    private void OnEnable ()
    {
        TouchSlotUI.eventClick += OnTouchSlot;
    }
}
