/*
 * Fires the skill from AbleAutoSkill as a single animation. Enter proceeds only if StartSkillFire
 * accepts the skill; it then turns toward the target and plays the skill's animation at speed 1
 * from the start. Execute runs the current skill each frame at power 1.0 without the special flag,
 * and returns to Idle when the animation is almost over or no skill is in use. Exit runs the
 * shared skill cleanup.
 */
using UnityEngine;


public class ActorFSM_AutoSkill : FSMState<Actor>
{
    private ActorFSM_AutoSkill() { }

	private static readonly ActorFSM_AutoSkill instance = new ActorFSM_AutoSkill();


	public static ActorFSM_AutoSkill Instance
	{
		get { return instance; }
	}




    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.Skill;

        SkillInfo skillInfo = owner.actorSkill.AbleAutoSkill;
        if (null != skillInfo && owner.actorSkill.StartSkillFire(skillInfo))
        {
            Helper_FSMSkill.RotateToTarget(owner, skillInfo.Script);

            owner.eventHandle.OnPlayAnimation(owner, skillInfo.AnimState);
            owner.actorAnimation.PlayAnimation(skillInfo.AnimState, 1f, 0f);
            owner.actorSkill.PrintFireSkillInfluence(skillInfo.Script);
        }
        else
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
		var curSkillinfo = owner.actorSkill.CurUsingSkill;
		if (curSkillinfo == null)
		{
            owner.ChangeState(ActorFSM_Idle.Instance); 
		}
		else
		{
			Helper_FSMSkill.Execute_SkillAttack(owner, curSkillinfo, false, 1.0f, _delta_time);

			// animation 끝나면
			if (owner.actorAnimation.IsAlmostEnd())
			{
				owner.ChangeState(ActorFSM_Idle.Instance);
			}
		}
    }

    public override void Exit(Actor owner)
    {
		Helper_FSMSkill.Common_Exit(owner);
    }
}
