using UnityEngine;

/// <summary>
/// 입력있는 위치로 선형 이동
/// 대상지점 도달 후 대상 처리
/// </summary>
public class ProjectileFSM_Fly_Direct : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Fly_Direct instance = new ProjectileFSM_Fly_Direct();
	public static ProjectileFSM_Fly_Direct Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Fly_Direct() {
	}
	public override void Enter (ProjectileObject owner)
	{
		if(null != owner && null != owner._data) {
			owner.curState = PROJECTILE_STATE.FLY;
			InitPosition(owner);
			SetStartPositionAndDirection(owner, ref owner._StartPos, ref owner._TargetPos, ref owner._CurrentPos);
		}
		else {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	/// <summary>
	/// The hit is applied before the end-of-flight check, so an arrival hit lands in the same
	/// frame.
	/// </summary>
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		bool fly_end = UpdateFly(owner, _delta_time);

		if(null != owner._HitTarget) {
			owner.HitTarget(owner._HitTarget);
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
		else if(fly_end && null == owner._HitTarget) {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
		else if(!owner.IsAlive()) {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	public override void Exit (ProjectileObject owner)
	{
		
	}

	/// <summary>
	/// 초기 화살표 위치 설정
	/// </summary>
	void InitPosition(ProjectileObject owner) {
		Vector3 start_offset = owner.GetStartOffset(owner.IsFowardRight());
		Vector3 end_offset = owner.GetEndOffset(owner.IsFowardRight());

		owner._StartPos = owner._fireInfo.GetShooterBonePosition(owner._data.eShooterBoneType);		// 시전자 본 위치
		owner._TargetPos = owner._fireInfo.GetTargetBonePosition(owner._data.eVictimBoneType);		// 타겟 본 위치
		owner._TargetPos += end_offset;
		owner._CurrentPos = owner._StartPos + start_offset;											// 만들어지는 위치

		//중복발사체 이펙트일 경우, 타겟 위치를 지나침
		if (owner._fireInfo.isDuplicateProjectile) {
			owner._TargetPos = Helper_Projectile.GetDuplicateProjectileRandomPosition(owner);
			Vector3 dulicatedProjectileOffset = owner._TargetPos - owner._CurrentPos;
			dulicatedProjectileOffset.Normalize();
			// Overshoot: a random point 4 units from the current position is pushed 10 further
			// along that line, ending 14 units away. If the random point equals the current
			// position, the offset stays zero and the target is unchanged.
			owner._TargetPos = owner._TargetPos + dulicatedProjectileOffset * 10f;
		}
	}
	/// <summary>
	/// 위치/방향만 초기설정 세팅하고 종료
	/// 입력된 위치로 이동을 시작한다.
	/// </summary>
	void SetStartPositionAndDirection(ProjectileObject owner, ref Vector3 _StartPos, ref Vector3 _TargetPos, ref Vector3 _CurrentPos) {
		// 초기 출발 위치 설정
		owner._Transform.position = _StartPos = _CurrentPos;
		// 초기 출발 경로 설정
		Vector3 fly_dir = Vector3.zero;
		fly_dir = _TargetPos - _CurrentPos;
		if (fly_dir != Vector3.zero) {
			// With isTargetForword the projectile faces its path; otherwise it faces the fire
			// info's absolute forward, whatever the path direction.
			if (owner._data.info.isTargetForword) {
				owner._Transform.rotation = Quaternion.LookRotation(fly_dir);
			}
			else {
				owner._Transform.forward = owner._fireInfo.GetAbsoluteForward();
			}
		}
	}
	bool UpdateFly(ProjectileObject owner, float _delta_time) {
		Vector3 fly_direction = owner.GetDirection();	// 투사체 이동 방향 벡터
		float moveLength = owner.GetMoveLength(_delta_time);	// 움직이는 거리
		Vector3 nextPos = owner._CurrentPos + fly_direction * moveLength;	// 다음 위치값
		float dot = Vector3.Dot(fly_direction, (owner._TargetPos - nextPos).normalized);	// 현재 내적 > 다음 내적이 크면 목표 지점으로 이동 끝냄

		// Arrival always sets the fire target as hit, with no range check, unlike the arc and drop
		// shots.
		if(dot <= 0f) {	// 목표지점 도달
			owner._Transform.position = owner._TargetPos;
			owner._CurrentPos = owner._TargetPos;
			owner.SetHitTarget(owner._fireInfo.Target);
			return true;
		}
		else {
			// The same facing rule as at launch is reapplied every frame.
			if (owner._data.info.isTargetForword) {
				owner._Transform.rotation = Quaternion.LookRotation(fly_direction);
			}
			else {
				owner._Transform.forward = owner._fireInfo.GetAbsoluteForward();
			}
			owner._Transform.position = nextPos;
			owner._CurrentPos = owner._Transform.position;
		}
		return false;
	}
}
