/*
 * Generic state machine. Configure binds an owner and enters the first state, and Update runs the
 * current state each tick. ChangeState exits the old state, enters the new one and keeps the old
 * one as the previous state.
 */
using System;

public class FSMPet<T>
{
    private T             Owner;
    private FSMState<T>   CurrentState;
    private FSMState<T>   PreviousState;

    public FSMPet()
    {
    }

    public void Awake()
    {
        CurrentState = null;
        PreviousState = null;
    }

    public void Configure( T owner, FSMState<T> InitialState )
	{
		Owner = owner;
        ChangeState(InitialState);
	}

    public void Update(float _delta_time)
    {
        if ((Owner != null) && (CurrentState != null))
        {
            CurrentState.Execute(Owner, _delta_time);
        }
    }

    /// <summary>
    /// Fails while there is no owner, so Configure must run first. A null new state is allowed and
    /// leaves nothing to execute.
    /// </summary>
    public Boolean ChangeState(FSMState<T> NewState)
    {
        if(Owner == null)
        {
            return false;
        }

        PreviousState = CurrentState;

        if (CurrentState != null)
        {
            CurrentState.Exit(Owner);
        }

        CurrentState = NewState;

        if(CurrentState != null)
        {
            CurrentState.Enter(Owner);
        }

        return true;
    }
    
    public void RevertToPreviousState() 
    {
        // Reverting makes the current state the new previous state, so two reverts in a row switch
        // back again.
        if (PreviousState != null)
        {
            this.ChangeState(PreviousState);
        }
    }
}
