/// <summary>
/// Shared single idle state for pets: entering plays the normal idle animation through the pet,
/// while updating and leaving do nothing.
/// </summary>
public class PetActor_IDLE : FSMState<PetActor>
{
	private static readonly PetActor_IDLE instance = new PetActor_IDLE();

	public static PetActor_IDLE Instance { get { return instance; } }

	public override void Enter(PetActor owner)
	{
		owner.PlayAnimation(ANIM_STATE.NORMAL_IDLE);
	}

	public override void Execute(PetActor owner, float _delta_time)
	{
	}

	public override void Exit(PetActor owner)
	{
	}
}
