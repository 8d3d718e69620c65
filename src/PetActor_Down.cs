/*
 * Shared single pet state whose enter, execute and exit do nothing; PetActor still accepts it
 * during Mesmerization.
 */
using UnityEngine;

public class PetActor_Down : FSMState<PetActor>
{
	private static readonly PetActor_Down instance = new PetActor_Down();

	public static PetActor_Down Instance { get { return instance; } }

	public override void Enter(PetActor _entity)
	{
	}

	public override void Execute(PetActor _entity, float _delta_time)
	{
	}

	public override void Exit(PetActor _entity)
	{
	}
}
