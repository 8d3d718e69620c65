#region Define

using UnityEngine;

#endregion // Define

/// <summary>
/// Idle state. Its Enter only sets the idle gacha state, and its Execute and Exit are empty; the idle
/// camera move is done by Process_MoveCamera.
/// </summary>
public sealed class LobbyTempleFSM_Idle : FSMState<LobbyExtendArea_Temple>
{
	#region Singleton

	private static readonly LobbyTempleFSM_Idle instance = new LobbyTempleFSM_Idle();

	private LobbyTempleFSM_Idle()
	{
	}

	/// <summary>
	/// The instance.
	/// </summary>
	public static LobbyTempleFSM_Idle Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Raises the enter event.
	/// </summary>
	public override void Enter(LobbyExtendArea_Temple owner)
	{
		if (null != owner)
		{
			owner.gachaState = GachaState.idle;
		}
	}

	/// <summary>
	/// Executes this instance.
	/// </summary>
	public override void Execute(LobbyExtendArea_Temple owner, float _delta_time)
	{

	}

	/// <summary>
	/// Raises the exit event.
	/// </summary>
	public override void Exit(LobbyExtendArea_Temple owner)
	{

	}

	#endregion // Singleton
}
