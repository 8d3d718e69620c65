/*
 * Drops a projectile straight down onto its target. Enter places the start 5 units above the
 * target's bone and aims at the target. Each Execute tick then steps the owner along its direction
 * until it reaches or passes the target point. On arrival the target is marked hit only if its
 * bone is within range. Execute applies that hit and removes the projectile, removes it after a
 * miss, and otherwise removes it only when its lifetime has run out.
 */
using UnityEngine;

/// <summary>
/// 위쪽에서 아래로 직선 이동
/// </summary>
public class ProjectileFSM_Fly_TopDown : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Fly_TopDown instance = new ProjectileFSM_Fly_TopDown();
	public static ProjectileFSM_Fly_TopDown Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Fly_TopDown() {
	}
	public override void Enter (ProjectileObject owner)
	{
		if(null != owner && null != owner._data) {
			owner.curState = PROJECTILE_STATE.FLY;
			InitPosition(owner);
			SetStartPositionAndDirection(owner._Transform
			                             , ref owner._StartPos, ref owner._TargetPos, ref owner._CurrentPos);
		}
		else {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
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
			return;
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

		owner._TargetPos = owner._fireInfo.GetTargetBonePosition(owner._data.eVictimBoneType);
		// The start is copied before the end offset and any duplicate scatter are applied, so it
		// sits above the unshifted bone: bone (3,1,0) gives start (3,6,0) before the start offset.
		owner._StartPos = owner._TargetPos;
		owner._TargetPos += end_offset;
		if(owner._fireInfo.isDuplicateProjectile) owner._TargetPos = Helper_Projectile.GetDuplicateProjectileRandomPosition(owner);
		owner._StartPos.y += 5f;
		owner._CurrentPos = owner._StartPos + start_offset;
	}
	/// <summary>
	/// 위치/방향만 초기설정 세팅하고 종료
	/// 입력된 위치로 이동을 시작한다.
	/// </summary>
	void SetStartPositionAndDirection(Transform _transform
	                                  , ref Vector3 _StartPos, ref Vector3 _TargetPos, ref Vector3 _CurrentPos)
	{

		// 초기 출발 위치 설정
		_transform.position = _StartPos = _CurrentPos;

		// 초기 출발 경로 설정
		Vector3 fly_dir = Vector3.zero;
		fly_dir = _TargetPos - _CurrentPos;
		if (fly_dir != Vector3.zero) {
			_transform.rotation = Quaternion.LookRotation(fly_dir);
		}
	}
	bool UpdateFly(ProjectileObject owner, float _delta_time) {
		Vector3 fly_direction = owner.GetDirection();	// 투사체 이동 방향 벡터
		float moveLength = owner.GetMoveLength(_delta_time);	// 움직이는 거리
		Vector3 nextPos = owner._CurrentPos + fly_direction * moveLength;	// 다음 위치값
		// Zero or less means nextPos is at or beyond the target along the direction, which ends
		// the fall.
		float dot = Vector3.Dot(fly_direction, (owner._TargetPos - nextPos).normalized);	// 현재 내적 > 다음 내적이 크면 목표 지점으로 이동 끝냄

		if(dot <= 0f) {	// 목표지점 도달
			owner._Transform.position = owner._TargetPos;
			owner._CurrentPos = owner._TargetPos;
			Vector3 target_bone_pos = owner.GetTargetBoneTR();
			// Hit radius is 0.25 without a skill script, else the skill's area range, or 1 if that
			// range is not positive.
			float subRange = 0.25f;
			if(null != owner.GetAttackInfo() && null != owner.GetAttackInfo().skillScript) {
				subRange = owner.GetAttackInfo().skillScript.AreaEffectRange > 0f ? owner.GetAttackInfo().skillScript.AreaEffectRange : 1f;
			}
			if(owner.IsTargetInRange(owner._CurrentPos, target_bone_pos, subRange)) {
				owner.SetHitTarget(owner._fireInfo.Target);
			}
			return true;
		}
		else {
			// Faces the travel direction every tick, unlike the initial facing, which is skipped
			// for a zero vector.
			owner._Transform.rotation = Quaternion.LookRotation(fly_direction);
			owner._Transform.position = nextPos;
			owner._CurrentPos = owner._Transform.position;
		}
		return false;
	}
}
