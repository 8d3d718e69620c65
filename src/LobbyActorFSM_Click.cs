#region Define

using UnityEngine;

#endregion // Define

/// <summary>
/// Click reaction state. It plays the victory animation once, then returns the actor to idle.
/// </summary>
public sealed class LobbyActorFSM_Click : FSMState<LobbyActor>
{
	#region Singleton

	private static readonly LobbyActorFSM_Click instance = new LobbyActorFSM_Click();

	private LobbyActorFSM_Click()
	{
	}

	/// <summary>
	/// The instance.
	/// </summary>
	public static LobbyActorFSM_Click Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Raises the enter event.
	/// </summary>
	/// <param name="owner">Owner.</param>
	public override void Enter(LobbyActor owner)
	{
		owner.curState = LobbyActorStateType.Click;
		owner.PlayAnimation(ANIM_STATE.VICTORY, 1);
	}
	
	/// <summary>
	/// Executes this instance.
	/// </summary>
	/// <param name="owner">Owner.</param>
	/// <param name="_delta_time">Delta time.</param>
	public override void Execute(LobbyActor owner, float _delta_time)
	{
		// Ending the animation is the only way out of this state, so the actor stays here until
		// the clip finishes.
		if (owner.IsAnimationEnd())
		{
			owner.ChangeState(LobbyActorFSM_Idle.Instance);
		}
	}
	
	/// <summary>
	/// Raises the exit event.
	/// </summary>
	/// <param name="owner">Owner.</param>
	public override void Exit(LobbyActor owner)
	{

	}

	#endregion // Singleton
}
