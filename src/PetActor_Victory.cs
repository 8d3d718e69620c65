/*
 * Turns a pet to the rotation of the transform it stands on, plays the victory animation and
 * switches to idle when the animation ends.
 */
using UnityEngine;

public class PetActor_Victory : FSMState<PetActor>
{
    public PetActor_Victory() { }
    static readonly PetActor_Victory instance = new PetActor_Victory();

    public static PetActor_Victory Instance
    {
        get { return instance; }
    }

    Transform targetTransform = null;

    public override void Enter(PetActor owner)
    {
        InitSetting(owner);

        owner.transform.rotation = targetTransform.rotation;
        owner.PlayAnimation(ANIM_STATE.VICTORY, 1);
    }

    public override void Execute(PetActor owner, float _delta_time)
    {
        if (owner.IsAnimationEnd())
        {
            owner.ChangeState(PetActor_IDLE.Instance);
        }
    }

    public override void Exit(PetActor owner)
    {

    }

    void InitSetting(PetActor owner)
    {
        // A pet on the target takes the target's rotation; otherwise it takes the origin's.
        if (owner.transform.position == owner.targetTransform.position)
        {//앞에 있을때
            targetTransform = owner.targetTransform;
        }
        else
        {
            targetTransform = owner.OrginTransform;
        }
    }
}
