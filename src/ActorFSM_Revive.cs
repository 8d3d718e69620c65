using UnityEngine;

public class ActorFSM_Revive : FSMState<Actor>
{
    private ActorFSM_Revive() { }

	private static readonly ActorFSM_Revive instance = new ActorFSM_Revive();


	public static ActorFSM_Revive Instance
	{
		get { return instance; }
	}

    /// <summary>
    /// Reuses the death clip and the death counter. Conditions are removed after
    /// StartProcess_Revive has run.
    /// </summary>
    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Revive;
        owner.actorAnimation.PlayAnimation(ANIM_STATE.DEATH, 1.0f);

		owner.actorStatus.SetZeroHP();
        owner.actorStatus.IncreaseDeath();

		owner.StartProcess_Revive();

		// 부활 시에는 conditon도 삭제한다.
        // affect 의 target 에 Revive 대상 적혀 있으면 condition 데이터 파기 
		owner.actorAffect.RemoveAffectAll();
    }

    public override void Execute(Actor owner, float _delta_time)
    {
    }

    public override void Exit(Actor owner)
    {

    }
}
