/*
 * Flies a projectile along an arc. Enter fixes the start, the target and a raised via point on the
 * owner. Each Execute tick then moves a straight-line progress point and puts the transform on the
 * curve at the matching fraction. On arrival the target is marked hit only if it passes the range
 * check. Execute then applies the hit or removes the projectile, and it also removes it when its
 * lifetime runs out.
 */
using UnityEngine;

/// <summary>
/// Projectile Bezier 노드
/// </summary>
public class ProjectileFSM_Fly_Bezier : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Fly_Bezier instance = new ProjectileFSM_Fly_Bezier();
	public static ProjectileFSM_Fly_Bezier Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Fly_Bezier() {
	}
	public override void Enter (ProjectileObject owner)
	{
		if(null != owner && null != owner._data) {
			owner.curState = PROJECTILE_STATE.FLY;
			InitPosition(owner);
			// Must follow InitPosition, which fills the three positions passed by ref. This snaps
			// the start to the offset spawn point and faces the via point.
			SetStartPositionAndDirection(owner._Transform
			                             , ref owner._StartPos, ref owner._BezierViaPos, ref owner._CurrentPos);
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

		owner._StartPos = owner._fireInfo.GetShooterBonePosition(owner._data.eShooterBoneType);
		owner._TargetPos = owner._fireInfo.GetTargetBonePosition(owner._data.eVictimBoneType);
		owner._TargetPos += end_offset;
		// Duplicates land at a scattered point on the ground plane, y = 0.
		if(owner._fireInfo.isDuplicateProjectile) {
			owner._TargetPos = Helper_Projectile.GetDuplicateProjectileRandomPosition(owner);
			owner._TargetPos.y = 0f;
		}
		owner._CurrentPos = owner._StartPos + start_offset;

		// 중간 경유 지점 설정
		owner._BezierViaPos = Vector3.Lerp(owner._StartPos, owner._TargetPos, 0.5f);
		// The arc height grows with range: start (0,0,0), target (10,0,0) and a spawn point at the
		// start give a via point of (5,10,0).
		owner._BezierViaPos.y += Vector3.Distance(owner._CurrentPos, owner._TargetPos); // 대상거리에 따라 포물선의 길이를 추가해준다.
	}
	/// <summary>
	/// Bezier 타입은 위치/방향만 세팅하고 종료한다.
	/// </summary>
	void SetStartPositionAndDirection(Transform _transform, ref Vector3 _StartPos, ref Vector3 _BezierViaPos, ref Vector3 _CurrentPos) {
		// 초기 출발 위치 설정
		_transform.position = _StartPos = _CurrentPos;
		// 초기 출발 경로 설정
		Vector3 fly_dir = Vector3.zero;
		fly_dir = _BezierViaPos - _CurrentPos;
		if (fly_dir != Vector3.zero) {
			_transform.rotation = Quaternion.LookRotation(fly_dir);
		}
	}
	/// <summary>
	/// 화살표 Bezier 이동
	/// </summary>
	bool UpdateFly(ProjectileObject owner, float _delta_time) {
		Vector3 fly_direction = owner.GetDirection();	// 투사체 이동 방향 벡터
		float moveLength = owner.GetMoveLength(_delta_time);	// 움직이는 거리
		Vector3 nextPos = owner._CurrentPos + fly_direction * moveLength;	// 다음 위치값
		// A dot of zero or less means nextPos has reached or passed the target. For example, x 9
		// moving 2 toward target x 10 gives nextPos 11 and dot -1.
		float dot = Vector3.Dot(fly_direction, (owner._TargetPos - nextPos).normalized);	// 현재 내적 > 다음 내적이 크면 목표 지점으로 이동 끝냄

		if(dot <= 0f) {	// 목표지점 도달
			owner._Transform.position = owner._TargetPos;
			owner._CurrentPos = owner._TargetPos;

			Vector3 target_bone_pos = owner.GetTargetBoneTR();
			float subRange = 0.25f;
			if(null != owner.GetAttackInfo() && null != owner.GetAttackInfo().skillScript) {
				// The hit radius is 0.25 with no skill script, otherwise the skill's area range,
				// or 1 when that range is zero or less.
				subRange = owner.GetAttackInfo().skillScript.AreaEffectRange > 0f ? owner.GetAttackInfo().skillScript.AreaEffectRange : 1f;
			}
			if(owner.IsTargetInRange(owner._CurrentPos, target_bone_pos, subRange)) {
				owner.SetHitTarget(owner._fireInfo.Target);
			}
			return true;
		}
		else {
			float totalDis = Vector3.Distance(owner._StartPos, owner._TargetPos);
			float midDis = Vector3.Distance(owner._CurrentPos, owner._TargetPos);
			// _CurrentPos advances in a straight line and only measures progress, while the
			// rendered position comes from the curve. For example, a total of 10 with 4 remaining
			// gives a fraction of 0.6.
			float midPercent = (totalDis - midDis) / totalDis;
			Vector3 rot = owner._Transform.position;
			Vector3 pos = Bezier.GetPosition(owner._StartPos, owner._BezierViaPos, owner._TargetPos, midPercent);
			Vector3 dir = pos - rot;
			if (!dir.Equals(Vector3.zero)) {
				owner._Transform.rotation = Quaternion.LookRotation(dir);

			}
			owner._Transform.position = pos;
			owner._CurrentPos = nextPos;
		}
		return false;
	}
}
