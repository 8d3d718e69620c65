/*
 * Moves a pet along an arc between its origin and target transforms, then hands over to the
 * victory state. Enter records the start time, plays the run animation and picks the direction
 * from where the pet stands; Execute steps the arc each frame until the goal is reached. One
 * shared instance holds the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetActor_Run : FSMState<PetActor>
{
    public PetActor_Run() { }
    static readonly PetActor_Run instance = new PetActor_Run();

    public static PetActor_Run Instance
    {
        get { return instance; }
    }

    float startTime = 0;

    float journeyTime = 1.75f;
    float speed = 0.1f;
    bool isEndMove = false;
    bool isEndRotation = false;

    Vector3 startPos = Vector3.zero;
    Vector3 goalPos = Vector3.zero;
    Transform targetTransform = null;

    

    public override void Enter(PetActor owner)
    {
        startTime = Time.time;
        owner.PlayAnimation(ANIM_STATE.RUN, 1);

        InitSetting(owner);

    }

    public override void Execute(PetActor owner,float _delta_time)
    {
        if(isEndMove)
        {
            owner.ChangeState(PetActor_Victory.Instance);
            return;
        }

        if (!isEndMove)
        {
            ProcessRun(owner);
        }
    }

    public override void Exit(PetActor owner)
    {
        isEndMove = false;
    }

    void ProcessRun(PetActor owner)
    {
        if (!isEndMove && !owner.IsAnimationEnd())
        {
            // The check reads the previous frame's position, so the victory state follows one
            // frame after arrival.
            if (owner.transform.position == goalPos)
            {
                isEndMove = true;

                owner.transform.rotation = targetTransform.rotation;
            }

            owner.transform.LookAt(targetTransform);

            {
                Vector3 center = (startPos + goalPos) * 0.5F;
                // Shifting the center by (1, 0, 1) off the midpoint makes Slerp bend the path.
                center -= new Vector3(1, 0, 1);

                Vector3 riseRelCenter = goalPos - center;
                Vector3 setRelCenter = startPos - center;

                // fracComplete passes 1 after journeyTime (1.75 s); Slerp clamps it, holding the
                // pet at goalPos.
                float fracComplete = (Time.time - startTime) / journeyTime;
                owner.transform.position = Vector3.Slerp(setRelCenter, riseRelCenter, fracComplete);
                owner.transform.position += center;
            }

        }
    }

    void InitSetting(PetActor owner)
    {
        // A pet standing on the target runs back to its origin; otherwise it runs from origin to
        // target.
        if(owner.transform.position == owner.targetTransform.position)
        {//앞에 있을때
            startPos = owner.targetTransform.position;
            goalPos = owner.OrginTransform.position;

            targetTransform = owner.OrginTransform;
        }
        else
        {
            startPos = owner.OrginTransform.position;
            goalPos = owner.targetTransform.position;

            targetTransform = owner.targetTransform;
        }
    }
}
