/*
 * Plays an actor swap: one slot shows the fallen actor and the other the replacement. The
 * animator's PlayAni trigger fires, and both slots are cleared two seconds later.
 */
using UnityEngine;

public partial class ExpeditionActorChange : MonoBehaviour
{
	public void init(Actor _dieActor, Actor _actor)
	{
		// Both slots must exist; otherwise nothing is shown and no coroutine starts.
		if (null != this.outActor && this.InActor)
		{
			this.outActor.Clear();
			this.InActor.Clear();
			this.outActor.Init(_dieActor.actorID, _dieActor.actorLevel, _dieActor.actorMaxLevel, 0, 0, 0);
			this.InActor.Init(_actor.actorID, _actor.actorLevel, _actor.actorMaxLevel, 0, 0, 0);
			base.StartCoroutine(this.Unload());
		}
	}

	public ActorSlotUI outActor;

	public ActorSlotUI InActor;

	public Animator animator;

	/// <summary>
	/// 교체 연출이 끝나면 두 슬롯을 비운다.
	/// </summary>
	System.Collections.IEnumerator Unload()
	{
		if (null != this.animator)
			this.animator.SetTrigger("PlayAni");

		yield return new WaitForSeconds(2f);

		this.outActor.Clear();
		this.InActor.Clear();
	}
}
