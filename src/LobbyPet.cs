/*
 * Drives a lobby pet. Start puts owner into its idle state and animation, and Update waits out a
 * delay before switching the pet to a run or victory state. After each action a new delay is drawn
 * between 10 and 30, and the delay that just expired picks the action.
 */
using UnityEngine;

//===========================================================================
//
// Lobby pet class
//
//===========================================================================

public class LobbyPet : MonoBehaviour
{
    const float MIN_ACTION_TIME = 10f;
    const float MAX_ACTION_TIME = 30f;

    float               _elapsedTime        = 0f;
    public PetActor     owner;
                                
    float               autoAction          = 0f;

    // auto action time
    float               _autoActionDelayTime   = MIN_ACTION_TIME;

    void Start()
    {
        // init
        owner.InitPet(PetActor_IDLE.Instance);
        owner.PlayAnimation(ANIM_STATE.NORMAL_IDLE, 1f);
    }

    void Update()
    {
        _elapsedTime += Time.fixedDeltaTime;
        // A delay under 20 gives a run and one of 20 or more gives a victory; the first delay is
        // 10, so the first action is a run, and a redraw of 24.5 would make the next one a
        // victory.
        if (_elapsedTime >= _autoActionDelayTime &&
            _autoActionDelayTime < 20f)
        {
            _elapsedTime = 0f;
            ReflashActionDelayTime();
            OnActionRun();
        }
        else if (_elapsedTime >= _autoActionDelayTime &&
                 _autoActionDelayTime >= 20f)
        {
            _elapsedTime = 0f;
            ReflashActionDelayTime();
            OnActionVictory();
        }
    }

    //================================================================================
    //
    // action run
    //
    //================================================================================

    protected void OnActionVictory()
    {
        _elapsedTime = 0f;
        owner.ChangeState(PetActor_Victory.Instance);
    }

    protected void OnActionRun()
    {
        _elapsedTime = 0f;

        owner.ChangeState(PetActor_Run.Instance);
    }

    //================================================================================
    //
    // action reflash random
    //
    //================================================================================
    void ReflashActionDelayTime()
    {
        // Unity's float Random.Range may return either bound.
        _autoActionDelayTime = Random.Range(MIN_ACTION_TIME, MAX_ACTION_TIME);
    }

}
