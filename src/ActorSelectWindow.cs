/*
 * Main window for choosing a hero to summon: ActorSelectList holds the candidates, and a touched
 * card fills in that hero's name, grade and skill slots and reveals the summon button. Opening
 * hides any details left from before and starts listening for card touches; closing stops
 * listening. The home and escape handlers pass straight to their assigned components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DefineSound.UI;
using UnityEngine.UI;

public partial class ActorSelectWindow : MainWindow
{
    public ActorSelectList selectList;
    public Text actorName;
    public ActorGradeUI actorGrade;
    public DictionarySkillSlotGroup skillSlotGroup;
    public Button SummonButton;
    public CloseAllWindowButton CloseAllWindowButton;
    public CloseUI CloseUi;

    private GDS_ClientDefine.GDS_Actor _selectActor = null;
    private GameObject _nameParentObj = null;

    protected override WindowType GetWindowType ()
    {
        return WindowType.actorSelect;
    }

    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.BuyActor;
    }

    protected override void InitWindow ()
    {
        // Cached so CloseUI and OnTouchSlot can hide and show the whole name area, not just the
        // text.
        _nameParentObj = actorName.transform.parent.gameObject;

        if (null != SummonButton) {
            // The button starts hidden unless the list already has a pick; 0 stands for no pick.
            SummonButton.gameObject.SetActive (0 != selectList.selectActorID);
        }
    }

    protected override IEnumerator OnProcess_Open ()
    {
        // Clears before subscribing so an open starts with no hero details shown; the summon
        // button is left as it is.
        CloseUI ();

        TouchSlotUI.eventClick += OnTouchSlot;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close ()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;

        yield return null;
    }

    public void OnClick_HomeBtn()
    {
        if (null != CloseAllWindowButton) {
            CloseAllWindowButton.CloseAllWindow ();
        }
    }

    public void CloseEscape()
    {
        if (null != CloseUi) {
            CloseUi.OnEscapeFunc();
        }
    }

	private void CloseUI()
	{
		UIMgr.SetActive (_nameParentObj, false);

		if (null != skillSlotGroup) {
			UIMgr.SetActive (skillSlotGroup.gameObject, false);
		}

		if (null != actorGrade) {
			actorGrade.Clear ();
		}
	}

    /// <summary>
    /// A touched card shows its hero's name, grade and skills; the summon button appears.
    /// </summary>
    private void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
    {
        // Touches on non-card slots or empty cards are ignored; the same static event also reaches
        // ActorSelectList, which tracks the pick by id.
        ActorCardSlotUI actor_ui = (null != _slot_ui) ? _slot_ui.GetComponent<ActorCardSlotUI>() : null;
        if (null == actor_ui || null == actor_ui.slotData.actorScript)
        {
            return;
        }

        _selectActor = actor_ui.slotData.actorScript;

        UIMgr.SetActive(_nameParentObj, true);
        actorName.text = LocalizeMgr.GetLocalizeString(_selectActor.InName);

        if (null != actorGrade)
        {
            actorGrade.SetGrade(_selectActor.Grade);
        }

        if (null != skillSlotGroup)
        {
            UIMgr.SetActive(skillSlotGroup.gameObject, true);
            skillSlotGroup.Init(_selectActor);
        }

        if (null != SummonButton)
        {
            SummonButton.gameObject.SetActive(true);
        }
    }
}
