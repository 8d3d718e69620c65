/*
 * Puts an actor into the Die state. It plays the death animation, forces HP to zero, counts the
 * death and hands off to the owner's die process. Execute and Exit do nothing, so no transition
 * out is made here.
 */
using UnityEngine;

public class ActorFSM_Die : FSMState<Actor>
{
    private ActorFSM_Die() { }
	private static readonly ActorFSM_Die instance = new ActorFSM_Die();


	public static ActorFSM_Die Instance
	{
		get { return instance; }
	}

    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Die;
        owner.actorAnimation.PlayAnimation(ANIM_STATE.DEATH, 1.0f);

        owner.actorStatus.SetZeroHP();
        owner.actorStatus.IncreaseDeath();

        owner.eventHandle.OnPlayAnimation(owner, ANIM_STATE.DEATH);

		// When the last valid enemy dies, its position clamped to the battlefield becomes the
		// reward start position.
		if (owner.isEnemyType && 0 == owner.battleStage.GetValidActorCount(ActorType.Enemy))
		{
			// 드랍 위치 설정
			var pos = owner.actorTransform.position;
			owner.battleStage.rewardObjectStartPos = owner.battleStage.curBattleField.GetClampPosition(pos);
		}

		owner.StartProcess_Die();
    }

    public override void Execute(Actor owner, float _delta_time)
    {

    }

    public override void Exit(Actor owner)
    {

    }
}
