/*
 * Singleton state-machine state for an actor using its active skill. Enter starts the skill fire.
 * On success it may start the skill effect pause, spends team energy when no casting bar is
 * needed, turns toward the target and plays the skill animation; on failure it switches to Idle.
 * Execute applies skill attacks each frame from the skill in use and returns to Idle when none is
 * in use or the animation is almost over. Exit stops the pause and runs the shared skill cleanup.
 */
using UnityEngine;


public class ActorFSM_ActiveSkill : FSMState<Actor>
{
    static readonly ActorFSM_ActiveSkill instance;

    ActorFSM_ActiveSkill() { }

    static ActorFSM_ActiveSkill()
    {
        instance = new ActorFSM_ActiveSkill();
    }

    public static ActorFSM_ActiveSkill Instance
    {
        get { return instance; }
    }


    public override void Enter(Actor owner)
    {
        Helper_Skill.UseSkill(owner);

        owner.curState = ActorStateType.ActiveSkill;
        
        SkillInfo skillInfo = owner.actorSkill.ActiveSkill;

        if (null != skillInfo && owner.actorSkill.StartSkillFire(skillInfo))
        {
            if (owner.IsUsableActiveSkillEffect() && Helper_Skill.SlowEffect)
            {
                Helper_FSMSkill_Effect.Pause_Start(owner);
            }

            owner.eventHandle.OnActiveSkillFire();

            // auto skill effect can't show casting bar
            if (false == Helper_Actor.IsNeedActiveSkillCastingBar(owner))
            {
                // Energy is taken here only when no casting bar is needed; skills that show a
                // casting bar skip this deduction in this state.
                owner.battleStage.DecreaseTeamEnergy_For_UseActiveSkill(owner);
            }

            Helper_FSMSkill.RotateToTarget(owner, skillInfo.Script);

            // play anim
            owner.actorAnimation.PlayAnimation(skillInfo.AnimState, 1f, 0f);
        }
        else
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // Execute reads CurUsingSkill rather than ActiveSkill, so it follows whatever skill
        // actorSkill reports as running.
        SkillInfo skillInfo = owner.actorSkill.CurUsingSkill;
        if (null == skillInfo)
        {
            owner.ChangeState(ActorFSM_Idle.Instance);

            return;
        }

        // attack Actors by weapon script
        Helper_FSMSkill.Execute_SkillAttack(owner, skillInfo, false, 1f, _delta_time);

        // end of animation -> To Idle state
        if (true == owner.actorAnimation.IsAlmostEnd())
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Exit(Actor owner)
    {
        // Exit makes the same UseSkill call that Enter makes first, so both entering and leaving
        // the state go through it.
        Helper_Skill.UseSkill(owner);

        if (owner.IsUsableActiveSkillEffect())
        {
            Helper_FSMSkill_Effect.Pause_Stop(owner);
        }

        Helper_FSMSkill.Common_Exit(owner);
    }
}
