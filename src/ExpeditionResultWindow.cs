/*
 * Shows the result after an expedition battle: the progress bar, either the next-field group or
 * the finish group, and the team row with fallen heroes marked. While open it listens for drag
 * ends. Dropping one team slot on another swaps those two members in the team data and redraws the
 * row.
 */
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
		this.clearInfo.Init();
		this.UpdateResultGroupUI();
		this.UpdateActorSlot();

		// The drag event is static, so it is removed again in OnProcess_Close.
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
		bool	is_last	= this.IsLastBattleField();

		if(null != this.nextFieldGroup)
			this.nextFieldGroup.SetActive(false == is_last);

		if(null != this.finishGroup)
			this.finishGroup.SetActive(is_last);
	}

	private void	OnDragEnd(DragSlotUI _src, DragSlotUI _dst, PointerEventData _event_data)
	{
		// Only drags that start on an ActorSlot are handled; all others are ignored.
		switch(_src.dragSlotType)
		{
		case GameSlotType.ActorSlot:
			this.OnDrop_ActorSlot(_src, _dst);
			break;
		default:
			break;
		}
	}

	static BattleHandle_Expedition	GetHandle()
	{
		return	(BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
	}

	/// <summary>
	/// 원정 팀 (쓰러진 영웅은 쓰러짐 표시).
	/// </summary>
	private void	UpdateActorSlot()
	{
		if(null == this.actorSlotList)
			return;

		System.Collections.Generic.List<BattleActorData>	list	= GetHandle().myTeamData.actorList;
		for(int i = 0; i < this.actorSlotList.Count; ++i)
		{
			ActorSlotUI	slot	= this.actorSlotList[i];
			if(null == slot)
				continue;

			slot.Clear();
			// Slot i shows team member i; slots past the end of the team, or holding invalid
			// members, stay cleared.
			if(i < list.Count && list[i].IsValidActor())
			{
				slot.Init(list[i]);
				slot.SetDeadImg(list[i].IsDeadActor());
			}
		}
	}

	/// <summary>
	/// 마지막 전장까지 왔으면 끝 묶음, 아니면 다음 전장 묶음.
	/// </summary>
	private bool	IsLastBattleField()
	{
		BattleHandle_Expedition	handle	= GetHandle();
		// Uses the stage group's size, or STAGE_MAX_COUNT when the group is missing or empty. With
		// five stages, a startBattleFieldID of 5 is the last field and 4 is not.
		int	stage_count	= (null != handle.curExpeditionStageGroup && 0 < handle.curExpeditionStageGroup.Count) ? handle.curExpeditionStageGroup.Count : BattleHandle_Expedition.STAGE_MAX_COUNT;
		return	stage_count <= handle.startBattleFieldID;
	}

	/// <summary>
	/// 팀 자리를 다른 자리에 놓으면 두 영웅의 순서를 바꾼다.
	/// </summary>
	private void	OnDrop_ActorSlot(DragSlotUI _src, DragSlotUI _dst)
	{
		if(null == _src || null == _dst || null == this.actorSlotList)
			return;

		// Indices come from matching the dragged and target GameObjects against actorSlotList,
		// whose order matches team order through UpdateActorSlot.
		int	src_index	= this.actorSlotList.FindIndex(slot => null != slot && slot.gameObject == _src.gameObject);
		int	dst_index	= this.actorSlotList.FindIndex(slot => null != slot && slot.gameObject == _dst.gameObject);
		if(0 <= src_index && 0 <= dst_index && src_index != dst_index)
		{
			GetHandle().myTeamData.Swap(src_index, dst_index);
			this.UpdateActorSlot();
		}
	}
}
