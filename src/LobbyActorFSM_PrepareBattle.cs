/// <summary>
/// Pre-battle state singleton: on entry it marks the actor PrepareBattle and plays IDLE rather than
/// the lobby's NORMAL_IDLE.
/// </summary>
public sealed class LobbyActorFSM_PrepareBattle : FSMState<LobbyActor>
{
	private static LobbyActorFSM_PrepareBattle instance = null;

	private LobbyActorFSM_PrepareBattle()
	{
	}

	static LobbyActorFSM_PrepareBattle()
	{
		instance = new LobbyActorFSM_PrepareBattle();
	}

	public static LobbyActorFSM_PrepareBattle Instance
	{
		get { return instance; }
	}

	public override void Enter(LobbyActor owner)
	{
		owner.curState = LobbyActorStateType.PrepareBattle;
		owner.PlayAnimation(ANIM_STATE.IDLE, 1.0f);
	}

	/// <summary>
	/// No per-frame work, so the actor holds this animation until another state is entered.
	/// </summary>
	public override void Execute(LobbyActor owner, float _delta_time)
	{
	}

	public override void Exit(LobbyActor owner)
	{
	}
}
