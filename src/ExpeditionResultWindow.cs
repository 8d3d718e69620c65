using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public partial class ExpeditionResultWindow : MainWindow
{
	public ExpeditionClearInfo clearInfo;
	public System.Collections.Generic.List<ActorSlotUI>	actorSlotList;
	public GameObject	nextFieldGroup;
	public GameObject	finishGroup;

	protected override WindowType	GetWindowType()	{	return	WindowType.expeditionResult;	}

	protected override void	InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		// Clear info is set first; the result group and the actor slots are updated after it.
		this.clearInfo.Init();
		this.UpdateResultGroupUI();
		this.UpdateActorSlot();

		// Static event subscription, removed again on close.
		DragSlotUI.eventDragEnd	+= this.OnDragEnd;

		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		DragSlotUI.eventDragEnd	-= this.OnDragEnd;

		yield	return	null;
	}

	protected override void	OnEscapeProcess()
	{
	}

	private void	UpdateResultGroupUI()
	{
		// On the last field only the finish group shows; otherwise only the next-field group
		// shows.
		bool	is_last	= this.IsLastBattleField();

		if(null != this.nextFieldGroup)
			this.nextFieldGroup.SetActive(false == is_last);

		if(null != this.finishGroup)
			this.finishGroup.SetActive(is_last);
	}

	private void	OnDragEnd(DragSlotUI _src, DragSlotUI _dst, PointerEventData _event_data)
	{
		// Only actor slot drags are handled; other drag types are ignored.
		switch(_src.dragSlotType)
		{
		case GameSlotType.ActorSlot:
			this.OnDrop_ActorSlot(_src, _dst);
			break;
		default:
			break;
		}
	}
}
