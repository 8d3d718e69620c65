/*
 * Unity component that drives a pet through a FiniteStateMachine. Awake creates the machine,
 * InitPet binds this pet and its first state, and Update ticks the machine every frame with the
 * frame time.
 */
using UnityEngine;

public class PetActor : MonoBehaviour, IPetFSMInterface
{
	[HideInInspector]
	public ActorStateType curState;
	// Model Instance
	public ActorModelController _modelController;
	// FSM
	private FiniteStateMachine<PetActor> _FSM;
	// target Transform
	public Transform targetTransform;
	// 원래 위치 Transform
	public Transform OrginTransform;

	#region mono

	void Awake() { _FSM = new FiniteStateMachine<PetActor>(); }
	void Update() { OnEnter(); }

	#endregion

	public void InitPet(FSMState<PetActor> _default_state)
	{
		_FSM.Configure(this, _default_state);
	}

	public void ChangeState(FSMState<PetActor> e)
	{
		// While curState is Mesmerization, only the down, idle, victory and run states are
		// accepted, and any other request is dropped.
		if (curState == ActorStateType.Mesmerization)
		{
			if (e != PetActor_Down.Instance && e != PetActor_IDLE.Instance && e != PetActor_Victory.Instance && e != PetActor_Run.Instance)
				return;
		}
		_FSM.ChangeState(e);
	}

	#region On

	void OnDestroy()
	{
		_FSM = null;
		OnFinsh();
	}
	//每一帧都会执行的方法   
	public void OnEnter()
	{
		_FSM.Update(Time.deltaTime);
	}
	// 移除时触发的方法
	public void OnRelease()
	{
		// Switching to null runs the current state's exit and leaves the pet with no state.
		_FSM.ChangeState(null);
	}
	public void OnFinsh()
	{
	}

	public virtual void PlayAnimation(ANIM_STATE _ani_id, float _speed = 1f)
	{
		if (null != _modelController)
			_modelController.PlayAnimation(_ani_id, _speed);
	}
	public bool IsAnimationEnd()
	{
		if (null != _modelController)
			return _modelController.IsAnimationEnd();
		// Without a model controller, animations count as finished.
		return true;
	}

	#endregion
}
