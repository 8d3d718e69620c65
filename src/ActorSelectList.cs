using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class ActorSelectList : MonoBehaviour
{
    /// <summary>
    /// Scrollable list of actor cards; selecting one redraws the list so the highlight follows the
    /// selection.
    /// </summary>
    public ScrollRect actorListScrollRect;

    private ScrollContent_ActorCardSlotUI _actorListScrollContent;           // 주인공 리스트
    public int selectActorID = 0;

    private List<int> _actorIDList = null;

    private void OnTouchSlot (TouchSlotUI _slot_ui, PointerEventData eventData)
    {
        ActorCardSlotUI actor_ui = _slot_ui.GetComponent<ActorCardSlotUI> ();
        // Touching the card that is already selected does nothing, which avoids a redundant list
        // refresh.
        if (null != actor_ui && selectActorID != actor_ui.slotData.actorID) {
            selectActorID = actor_ui.slotData.actorID;
            _actorListScrollContent.TryListUpdate ();
        }
	}

    private void Awake ()
    {
        if (null != actorListScrollRect) {
            _actorListScrollContent = actorListScrollRect.content.GetComponent<ScrollContent_ActorCardSlotUI> ();
            if (null != _actorListScrollContent) {
                _actorListScrollContent.eventItemUpdate = OnScrollUpdateActorCardItem;
            }
        }
	}

    private void OnDisable ()
    {
        // Selection and cached IDs are cleared on disable, so reopening starts with nothing
        // selected.
        selectActorID = 0;
        _actorIDList = null;

        TouchSlotUI.eventClick -= OnTouchSlot;
	}
}
