#region Define

using UnityEngine;

#endregion // Define

/// <summary>
/// Summoning state. Its Enter, Execute and Exit hooks are empty; the camera move to offset 0
/// happens in Process_MoveCamera before this state is entered.
/// </summary>
public sealed class LobbyTempleFSM_Cacha : FSMState<LobbyExtendArea_Temple>
{
	#region Singleton

	private static readonly LobbyTempleFSM_Cacha instance = new LobbyTempleFSM_Cacha();

	private LobbyTempleFSM_Cacha()
	{
	}

	/// <summary>
	/// The instance.
	/// </summary>
	public static LobbyTempleFSM_Cacha Instance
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
