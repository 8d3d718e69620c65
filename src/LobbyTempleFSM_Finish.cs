#region Define

using UnityEngine;

#endregion // Define

public sealed class LobbyTempleFSM_Finish : FSMState<LobbyExtendArea_Temple>
{
	#region Singleton

	private static readonly LobbyTempleFSM_Finish instance = new LobbyTempleFSM_Finish();

	private LobbyTempleFSM_Finish()
	{
	}

	/// <summary>
	/// The instance.
	/// </summary>
	public static LobbyTempleFSM_Finish Instance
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
			// gachaState is set before the sequence event fires, so listeners receive Finish.
			owner.gachaState = GachaState.Finish;
			
			// This assumes a temple controller is present; only the owner is null-checked.
			owner.templeController.PlayAnimation(CachaAniState.gatcha_end);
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
