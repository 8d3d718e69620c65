/*
 * Holds an actor in a casting pause before an active skill. On entry it spends team energy, shows
 * the casting bar and turns on counter skills. Each frame it then fills the bar and, once the bar
 * is full, moves to the special or the normal active-skill state. One shared instance serves all
 * actors.
 */
using UnityEngine;

public class ActorFSM_SkillCast : FSMState<Actor>
{
    static readonly ActorFSM_SkillCast instance;
    ActorFSM_SkillCast()
    { }
    static ActorFSM_SkillCast()
    {
        instance = new ActorFSM_SkillCast();
    }

    public static ActorFSM_SkillCast Instance
    { get { return instance; } }

    public override void Enter(Actor owner)
    {
        owner.curState = ActorStateType.SkillCast;

        if (null != owner.battleStage && null != owner.hpBarUI)
        {
            // Energy is spent only when the bar is not already running, so entering again in the
            // middle of a cast does not charge twice.
            if(!owner.hpBarUI.casting.isActiveCastingBar)
            {
                owner.battleStage.DecreaseTeamEnergy_For_UseActiveSkill(owner);
                owner.hpBarUI.SetVisible(true);
                owner.hpBarUI.casting.ActiveCastingBar(GameDB.MonsterCastingTime);
                Helper_Skill.ActiveCounterSkill(owner);
            }
            
            owner.actorAnimation.PlayAnimation(ANIM_STATE.IDLE);
        }
        else
        {
            owner.ChangeState(ActorFSM_Idle.Instance);
        }
    }

    public override void Execute(Actor owner, float _delta_time)
    {
        // While paused, the bar fills at 5% of normal speed instead of stopping.
        if (owner.isPause)
            _delta_time *= 0.05f;

        owner.hpBarUI.casting.UpdateCastingBar(_delta_time);
        if (owner.hpBarUI.casting.IsFillCastingTime())
        {
            owner.hpBarUI.casting.DeactiveCastingBar();
            if (null != owner.actorSkill.special_action_list)
                owner.ChangeState(ActorFSM_ActiveSpecialSkill.Instance);
            else
                owner.ChangeState(ActorFSM_ActiveSkill.Instance);

            if (owner.actorType == ActorType.Enemy)
                Helper_Skill.DeactiveCounterSkill(owner);
        }
    }
    
    public override void Exit(Actor owner)
    {
        // Enemies also turn counter skills off here, so leaving the state by any path ends them.
        if (owner.actorType == ActorType.Enemy)
            Helper_Skill.DeactiveCounterSkill(owner);
    }
}
