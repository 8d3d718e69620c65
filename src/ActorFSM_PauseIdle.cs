/*
 * Holds a paused actor in the idle animation until isPause clears. It then resumes in ActorFSM_Mes
 * if a mes condition is present, so crowd control is not skipped, and otherwise in Idle.
 */
using UnityEngine;

// 일시정지 상태
// Pause 상태 값에는 영향속 100%
public class ActorFSM_PauseIdle : FSMState<Actor>
{
    private ActorFSM_PauseIdle() { }

	private static readonly ActorFSM_PauseIdle instance = new ActorFSM_PauseIdle();


	public static ActorFSM_PauseIdle Instance
	{
		get { return instance; }
	}

    public override void Enter(Actor owner)
    {
		owner.curState = ActorStateType.PauseIdle;
		owner.actorAnimation.PlayAnimation(ANIM_STATE.IDLE, 1.0f);
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		if (!owner.isPause)
		{
			if (owner.actorAffect.HasMesCondition())
			{
				owner.ChangeState(ActorFSM_Mes.Instance);
			}
			else
			{
				owner.ChangeState(ActorFSM_Idle.Instance);	
			}
		}
    }

    public override void Exit(Actor owner)
    {
    }
}
