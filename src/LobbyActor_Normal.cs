/*
 * Lobby actor that faces 180 degrees and starts idle. On a click it switches to the click state
 * unless it is already there, and idle ticks do nothing.
 */
using UnityEngine;

public sealed class LobbyActor_Normal : LobbyActor
{
	protected override void InitLobbyActor() { }
	protected override void ClearLobbyActor() { }
	protected override Vector3 GetDefaultAngle()
	{
		return new Vector3(0, 180, 0);
	}

	protected override FSMState<LobbyActor> GetDefaultState() { return LobbyActorFSM_Idle.Instance; }
	protected override void OnClickAction()
	{
		if (LobbyActorStateType.Click != curState)
			ChangeState(LobbyActorFSM_Click.Instance);
	}
	public override void OnProcessing_Idle(float _delta_time) { }
}
