/*
 * Lobby actor that faces 90 degrees, starts in the prepare-battle state and ignores clicks and
 * idle ticks, with no setup or cleanup.
 */
using UnityEngine;

public sealed class LobbyActor_PrepareBattle : LobbyActor
{
	protected override void InitLobbyActor() { }
	protected override void ClearLobbyActor() { }
	protected override Vector3 GetDefaultAngle()
	{
		return new Vector3(0, 90, 0);
	}

	protected override FSMState<LobbyActor> GetDefaultState() { return LobbyActorFSM_PrepareBattle.Instance; }
	protected override void OnClickAction() { }
	public override void OnProcessing_Idle(float _delta_time) { }
}
