/// <summary>
/// Drives one owner through FSMState objects: Configure stores the owner and enters the first
/// state, Update runs the current state each tick, and ChangeState exits the old state before
/// entering the new one while remembering it for RevertToPreviousState.
/// </summary>
public class FiniteStateMachine<T>
{
    private T Owner;
    private FSMState<T> CurrentState;
    private FSMState<T> PreviousState;

    public FiniteStateMachine()
    {
    }

    public void Awake()
    {
        CurrentState = null;
        PreviousState = null;
    }

    public void Configure(T owner, FSMState<T> InitialState)
    {
        Owner = owner;
        ChangeState(InitialState);
    }

    public void Update(float _delta_time)
    {
        if (null != Owner && null != CurrentState)
        {
            CurrentState.Execute(Owner, _delta_time);
        }
    }

    public bool ChangeState(FSMState<T> NewState)
    {
        if (null == Owner)
        {
            return false;
        }

        // This is recorded even when it is null, so a revert right after Configure does nothing.
        PreviousState = CurrentState;

        if (null != CurrentState)
        {
            CurrentState.Exit(Owner);
        }

        CurrentState = NewState;

        if (null != CurrentState)
        {
            CurrentState.Enter(Owner);
        }

        return true;
    }

    public void RevertToPreviousState()
    {
        if (null != PreviousState)
        {
            // ChangeState saves the current state as previous, so repeated reverts toggle between
            // the last two states: after A then B, a revert gives A, and another gives B.
            ChangeState(PreviousState);
        }
    }
}
