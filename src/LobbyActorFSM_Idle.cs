/// <summary>
/// Idle state singleton: on entry it marks the actor Idle and plays the normal idle animation, then
/// hands each frame to the actor.
/// </summary>
public sealed class LobbyActorFSM_Idle : FSMState<LobbyActor>
{
	private static LobbyActorFSM_Idle instance = null;

	private LobbyActorFSM_Idle()
	{
	}

	static LobbyActorFSM_Idle()
	{
		instance = new LobbyActorFSM_Idle();
	}

	public static LobbyActorFSM_Idle Instance
	{
		get { return instance; }
	}

	public override void Enter(LobbyActor owner)
	{
		owner.curState = LobbyActorStateType.Idle;
		owner.PlayAnimation(ANIM_STATE.NORMAL_IDLE, 1.0f);
	}

	public override void Execute(LobbyActor owner, float _delta_time)
	{
		// Each LobbyActor subclass supplies its own per-frame idle behaviour.
		owner.OnProcessing_Idle(_delta_time);
	}

	public override void Exit(LobbyActor owner)
	{
	}
}
