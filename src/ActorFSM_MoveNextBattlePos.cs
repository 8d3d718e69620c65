/*
 * Runs an actor to its slot on the next battlefield while a move effect plays at a random
 * interval. If no forward position exists, it falls back to the current field's position, or the
 * stage's. Once the run stops it switches to Move, except for actors whose script marks them as
 * not moving, which stay here.
 */
using UnityEngine;


public sealed class ActorFSM_MoveNextBattlePos : FSMState<Actor>
{
	private const float EFFECT_MIN_INTERVAL = 0.2f;
	private const float EFFECT_MAX_INTERVAL = 0.5f;

	private ActorFSM_MoveNextBattlePos() { }

	private static readonly ActorFSM_MoveNextBattlePos instance = new ActorFSM_MoveNextBattlePos();


	public static ActorFSM_MoveNextBattlePos Instance
	{
		get { return instance; }
	}

	public override void Enter(Actor owner)
	{
		owner.curState = ActorStateType.MovingNextBattleField;

		owner.actorAnimation.PlayAnimation(ANIM_STATE.RUN, owner.actorMove.GetMoveAniSpeed());
		owner.eventHandle.OnPlayAnimation(owner, ANIM_STATE.IDLE);

		Vector3 targetPos;
		if (!owner.battleStage.FindForwardPosition(owner.actorType, owner.startPosIndex, out targetPos))
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogError("invalid battlePos");
			}

			if (null != owner.battleStage.curBattleField)
			{
				targetPos = owner.battleStage.curBattleField.fieldTransform.position;
			}
			else
			{
				targetPos = owner.battleStage.stageTransform.position;
			}
		}

		// Random.Range with float arguments returns a value from 0.2 to 0.5, both ends included.
		owner.actorMove.GenerateMoveEffect(UnityEngine.Random.Range(EFFECT_MIN_INTERVAL, EFFECT_MAX_INTERVAL));
		owner.actorMove.SetMove_Goal(targetPos, false);
	}

	public override void Execute(Actor owner, float _delta_time)
	{
		if (owner.actorMove.isMoving)
		{
			return;
		}
		else 
		{
			//	@ 빌린 예외처리임
			if (Helper_Actor.IsNoMove(owner.actorScript))
				return;

			owner.ChangeState(ActorFSM_Move.Instance);
		}
	}

	public override void Exit(Actor owner)
	{
		owner.actorMove.StopMoveEffect();
		owner.actorMove.Stop();

		// 기본방향으로 되돌려놔야 바라보는방향으로 이동이 되지 않고 기본방향으로만 이동함.
		owner.forwardDir = owner.absoluteForwardDir;
	}
}
