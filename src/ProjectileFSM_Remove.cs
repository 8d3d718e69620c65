using UnityEngine;

/// <summary>
/// 화살표 소멸
/// </summary>
public partial class ProjectileFSM_Remove : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Remove instance = new ProjectileFSM_Remove();
	public static ProjectileFSM_Remove Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Remove() {
	}
	public override void Enter (ProjectileObject owner)
	{
		owner.curState = PROJECTILE_STATE.REMOVE;

		//대상을 타격하지 못했을 경우 스킬 이펙트, 사운드를 처리한다.
		if(0 >= owner.TargetHitCount) {
			FireEffect(owner);
			FireSound(owner);
			if(!owner._fireInfo.isDuplicateProjectile)
				FireSecondEffect(owner);
		}
		// Cleared on every removal, whether a target was hit or not.
		owner._fireInfo.attackerInfo = null;
	}
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		owner.OnProcess_Remove(_delta_time);
	}
	public override void Exit (ProjectileObject owner)
	{

	}
}
