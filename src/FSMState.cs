/// <summary>
/// Base for one state of an owner of type T: entered, run each tick with elapsed time, then exited.
/// </summary>
public abstract class FSMState<T>
{
    public abstract void Enter(T _entity);
    public abstract void Execute(T _entity, float _delta_time);
    public abstract void Exit(T _entity);
}
