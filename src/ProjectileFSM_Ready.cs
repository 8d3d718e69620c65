/*
 * Acts as the first gate for a projectile. Enter checks that the owner, its data and its fire
 * info's model controller exist, then hands off to the shoot state, or to the remove state if any
 * check fails.
 */
using UnityEngine;

/// <summary>
/// 화살표 시작 단계
/// </summary>
public class ProjectileFSM_Ready : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Ready instance = new ProjectileFSM_Ready();
	public static ProjectileFSM_Ready Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Ready() {
	}
	public override void Enter (ProjectileObject owner)
	{
		if(IsvalidProjectile(owner)) {
			owner.curState = PROJECTILE_STATE.READY;
			owner.ChangeState(ProjectileFSM_Shoot.Instance);
		}
		else {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		// While the projectile stays in this state, Execute only removes it once its lifetime has
		// run out.
		if(!owner.IsAlive()) {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	public override void Exit (ProjectileObject owner)
	{

	}

	/// <summary>
	/// 유효 화살표 체크
	/// </summary>
	bool IsvalidProjectile(ProjectileObject owner) {
		if (null == owner) return false;

		if (null == owner._data)
			return false;

		// 모델컨트롤러가 없으면 사라진다. 
		if (owner._fireInfo.IsValid_ModelController() == false) {
			return false;
		}
		return true;
	}
}
