/*
 * Lobby actor that faces 90 degrees, starts in the prepare-battle state and ignores clicks and
 * idle ticks. It holds a serial that clearing resets to zero.
 */
using UnityEngine;

public class LobbyActor_ExplorePrepare : LobbyActor
{
	private ulong _actorSerial = 0;

	protected override void InitLobbyActor() { }
	protected override void ClearLobbyActor()
	{
		_actorSerial = 0;
	}
	protected override Vector3 GetDefaultAngle()
	{
		return new Vector3(0, 90, 0);
	}
	protected override FSMState<LobbyActor> GetDefaultState() { return LobbyActorFSM_PrepareBattle.Instance; }
	protected override void OnClickAction() { }
	public override void OnProcessing_Idle(float _delta_time) { }
	public void SetActorSerial(ulong _serial)
	{
		_actorSerial = _serial;
	}
}
