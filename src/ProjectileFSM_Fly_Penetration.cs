using UnityEngine;

/// <summary>
/// 일직선 직진, 관통
/// </summary>
public partial class ProjectileFSM_Fly_Penetration : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Fly_Penetration instance = new ProjectileFSM_Fly_Penetration();
	public static ProjectileFSM_Fly_Penetration Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Fly_Penetration() {
	}
	public override void Enter (ProjectileObject owner)
	{
		if(null != owner && null != owner._data) {
			owner.curState = PROJECTILE_STATE.FLY;
			if(null != owner._fireInfo.skill_script) {
				// The penetration count comes from the skill script. Zero or less is logged in
				// debug builds and forced to 1.
				owner._fireInfo.iMaxPenetrationCount = owner._fireInfo.skill_script.ProjectileMaxPenetration;
				if(0 >= owner._fireInfo.iMaxPenetrationCount) {
					if(Debug.isDebugBuild) {
						Debug.LogError("invalid penetration count. skill_ID: " + owner._fireInfo.skill_script.ID);
					}
					owner._fireInfo.iMaxPenetrationCount = 1;
				}
			}
			InitPosition(owner);
			SetStartPositionAndDirection(owner._Transform
			                             , ref owner._StartPos, ref owner._TargetPos, ref owner._CurrentPos);
			ResizeCollider(owner);
		}
		else {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		// The position before the move is kept so CheckTargets receives both ends of this frame's
		// step.
		Vector3 beforePos = owner._CurrentPos;

		UpdateFly(owner, _delta_time);
		CheckTargets(owner, beforePos);

		// While hit targets are gathered, the removal checks are skipped for this frame.
		if(0 < owner._HitTargets.Count) {
			owner.HitTargets_Penetrate();
		}
		else {
			// Without a skill script the radius is 0.25; AreaEffectRange of zero or less uses 1.
			float subRange = 0.25f;
			if(null != owner.GetAttackInfo() && null != owner.GetAttackInfo().skillScript) {
				subRange = owner.GetAttackInfo().skillScript.AreaEffectRange > 0f ? owner.GetAttackInfo().skillScript.AreaEffectRange : 1f;
			}
			// Removal at the far end relies on this range check, not on UpdateFly's result.
			// UpdateFly snaps to _TargetPos on arrival, so the check then passes.
			if(owner.IsTargetInRange(owner._CurrentPos, owner._TargetPos, subRange)) {
				owner.ChangeState(ProjectileFSM_Remove.Instance);
			}
			else if(!owner.IsAlive()) {
				owner.ChangeState(ProjectileFSM_Remove.Instance);
			}
		}
	}
	public override void Exit (ProjectileObject owner)
	{

	}

	/// <summary>
	/// 초기 화살표 위치 설정
	/// </summary>
	void InitPosition(ProjectileObject owner) {
		bool isfowardRight = owner.IsFowardRight();
		Vector3 start_offset = owner.GetStartOffset(isfowardRight);

		owner._StartPos = owner._fireInfo.GetShooterBonePosition(owner._data.eShooterBoneType);
		// The target is copied from the shooter bone before a duplicate replaces the start.
		// Duplicates therefore start at random positions but share the same far end.
		owner._TargetPos = owner._StartPos;
		if(owner._fireInfo.isDuplicateProjectile) owner._StartPos = Helper_Projectile.GetDuplicateProjectileRandomPosition(owner);
		// Flight runs 30 units along x only: a shooter at x 2 ends at x 32 facing right, or at x
		// -28 facing left.
		owner._TargetPos.x += isfowardRight ? 30f : -30f; // map size 명시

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

	/// <summary>
	/// 방향만큼 가로 크기
	/// </summary>
	void ResizeCollider(ProjectileObject owner) {
		if(null != owner._box_collider) {
			Vector3 collider_size = owner._box_collider.size;
			//충돌체가 가까운 거리에서 생성될 경우 반대 방향으로 날아갈 수도 있어,
			//화면 전체를 타격하도록 X 값을 20으로 설정한다.
			collider_size.x = 20f;
			//높이와 깊이값만큼 사이즈 변경
			collider_size.y = 4f;
			collider_size.z = 2f;
			owner._box_collider.size = collider_size;
		}
	}
	/// <summary>
	/// 화살표 직선 이동
	/// </summary>
	bool UpdateFly(ProjectileObject owner, float _delta_time) {
		Vector3 fly_direction = owner.GetDirection();	// 투사체 이동 방향 벡터
		float moveLength = owner.GetMoveLength(_delta_time);	// 움직이는 거리
		Vector3 nextPos = owner._CurrentPos + fly_direction * moveLength;	// 다음 위치값
		float dot = Vector3.Dot(fly_direction, (owner._TargetPos - nextPos).normalized);	// 현재 내적 > 다음 내적이 크면 목표 지점으로 이동 끝냄

		if(dot <= 0f) {	// 목표지점 도달
			owner._Transform.position = owner._TargetPos;
			owner._CurrentPos = owner._TargetPos;
			return true;
		}
		else {
			// Facing follows the fire info's absolute forward, not the path.
			owner._Transform.forward = owner._fireInfo.GetAbsoluteForward();
			owner._Transform.position = nextPos;
			owner._CurrentPos = owner._Transform.position;
		}
		return false;
	}

	/// <summary>
	/// 이번 프레임에 지나간 구간(이전 x ~ 지금 x) 안에 있는 공격 가능한 대상을 맞힌 대상으로 모은다.
	/// </summary>
	void CheckTargets(ProjectileObject owner, Vector3 beforePos) {
		Actor shooter = owner._fireInfo.Shooter;
		if(null == shooter || null == shooter.battleStage) {
			return;
		}

		System.Collections.Generic.List<Actor> targets = shooter.battleStage.GetActorList(shooter.GetActorTargetType());
		if(null == targets) {
			return;
		}

		for(int i = 0, max = targets.Count; i < max; ++i) {
			Actor target = targets[i];
			if(null == target || false == target.IsValidActor()) {
				continue;
			}
			if(ExtendMath.IsBetween(target.actorTransform.position.x, beforePos.x, owner._CurrentPos.x)) {
				owner.SetHitTarget(target);
			}
		}
	}
}
