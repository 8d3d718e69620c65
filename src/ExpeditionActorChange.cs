using UnityEngine;

public partial class ExpeditionActorChange : MonoBehaviour
{
	public void init(Actor _dieActor, Actor _actor)
	{
		// Both slots must be assigned; otherwise nothing is cleared, initialised or animated.
		if (null != this.outActor && this.InActor)
		{
			this.outActor.Clear();
			this.InActor.Clear();
			// Slots are cleared before Init so nothing from a previous swap is left showing.
			this.outActor.Init(_dieActor.actorID, _dieActor.actorLevel, _dieActor.actorMaxLevel, 0, 0, 0, false);
			this.InActor.Init(_actor.actorID, _actor.actorLevel, _actor.actorMaxLevel, 0, 0, 0, false);
			base.StartCoroutine(this.Unload());
		}
	}

	public ActorSlotUI outActor;

	public ActorSlotUI InActor;

	public Animator animator;
}
