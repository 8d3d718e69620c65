/*
 * Opens a hero or rune tooltip for slots touched anywhere beneath this object. It listens to the
 * shared touch event only while enabled, fills the matching tooltip's static data and then opens
 * that sub window.
 */
using UnityEngine;
using ProtoDefine.GameProtocol;
using UnityEngine.UI;

public partial class UIControl_ActorAndRuneTooltip : MonoBehaviour
{
	void OnEnable()
	{
		TouchSlotUI.eventClick += OnTouchSlot;
	}

	void OnDisable()
	{
		TouchSlotUI.eventClick -= OnTouchSlot;
	}

	/// <summary>
	/// A touched hero or rune slot under this object opens its tooltip.
	/// </summary>
	void OnTouchSlot(TouchSlotUI _slot_ui, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		// The nearest ancestor of this type must be this component, so when these controls are
		// nested only the innermost one reacts.
		if (null == _slot_ui || _slot_ui.GetComponentInParent<UIControl_ActorAndRuneTooltip>() != this)
			return;

		ActorSlot actor_slot = _slot_ui.GetComponent<ActorSlot>();
		if (null != actor_slot && null != actor_slot.slotData.actorScript)
		{
			ActorSlotData slot_data = actor_slot.slotData;
			// A held hero passes its full data. A slot with only a sheet script passes the script
			// together with level, transCount, awakeLevel and LeaderSkillID.
			if (null != slot_data.actorData)
				SubWindow_ActorInfoTooltip.data.SetData(slot_data.actorData);
			else
				SubWindow_ActorInfoTooltip.data.SetData(slot_data.actorScript, slot_data.level, slot_data.transCount, slot_data.awakeLevel, false, slot_data.LeaderSkillID);

			UIMgr.OpenSubWindow(SubWindowType.actorTooltip);
			// Returning here means a slot that has both components opens only the hero tooltip.
			return;
		}

		RuneSlotUI rune_slot = _slot_ui.GetComponent<RuneSlotUI>();
		if (null != rune_slot && (null != rune_slot.runeData || null != rune_slot.runeScript))
		{
			if (null != rune_slot.runeData)
				SubWindow_RuneInfoTooltip.data.SetData(rune_slot.runeData);
			else
				SubWindow_RuneInfoTooltip.data.SetData(rune_slot.runeScript, rune_slot.runeAbilityInfo, rune_slot.isFixedRune);

			UIMgr.OpenSubWindow(SubWindowType.runeTooltip);
		}
	}
}
