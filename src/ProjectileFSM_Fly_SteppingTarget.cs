using UnityEngine;

/// <summary>
/// 연쇄 공격
/// </summary>
public class ProjectileFSM_Fly_SteppingTarget : FSMState<ProjectileObject> {
	static readonly ProjectileFSM_Fly_SteppingTarget instance = new ProjectileFSM_Fly_SteppingTarget();
	public static ProjectileFSM_Fly_SteppingTarget Instance {
		get {
			return instance;
		}
	}
	ProjectileFSM_Fly_SteppingTarget() {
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
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		// The hit is applied without leaving this state, so the projectile may keep flying.
		bool fly_end = UpdateFly(owner, _delta_time);
		
		//적 대상 타격
		if(null != owner._HitTarget) owner.HitTarget(owner._HitTarget);
		
		//대상 지점에 도달하였으나 대상을 타격하지 못했고 연쇄 대상이 없을 경우
		if(fly_end && null == owner._HitTarget && !GetNextTarget(owner)) {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
		//소멸 시간이 지났을 경우
		else if(!owner.IsAlive()) {
			owner.ChangeState(ProjectileFSM_Remove.Instance);
		}
	}
	public override void Exit (ProjectileObject owner)
	{
	}

	/// <summary>
	/// 다음 대상을 가져온다
	/// </summary>
	bool GetNextTarget(ProjectileObject owner) {
		// Targets that fail IsValidActor are skipped. The loop ends only when NextTarget yields a
		// valid actor or leaves Target null.
		while(true) {				
			owner._fireInfo.NextTarget();
			if(null == owner._fireInfo.Target) break;
			if(owner._fireInfo.Target.IsValidActor()) {
				//다음 대상 지점으로 벡터 이동
				owner._fireInfo.SetTarget(owner._fireInfo.Target.actorModel.modelController, owner._fireInfo.Target);
				// The next hop starts where the previous one ended. The end offset applies only to
				// the first target, not to later hops.
				owner._StartPos = owner._TargetPos;
				owner._CurrentPos = owner._TargetPos;
				owner._TargetPos = owner._fireInfo.GetTargetBonePosition(owner._data.eVictimBoneType);
				SetStartPositionAndDirection(owner, ref owner._StartPos, ref owner._TargetPos, ref owner._CurrentPos);
				return true;
			}
		}
		return false;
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
		owner._CurrentPos = owner._StartPos + start_offset;
	}
	/// <summary>
	/// 위치/방향만 초기설정 세팅하고 종료
	/// 입력된 위치로 이동을 시작한다.
	/// </summary>
	void SetStartPositionAndDirection(ProjectileObject owner
	                                  , ref Vector3 _StartPos, ref Vector3 _TargetPos, ref Vector3 _CurrentPos)
	{
		// 초기 출발 위치 설정
		owner._Transform.position = _StartPos = _CurrentPos;

		// 초기 출발 경로 설정
		Vector3 fly_dir = Vector3.zero;
		fly_dir = _TargetPos - _CurrentPos;
		if (fly_dir != Vector3.zero) {
			if (owner._data.info.isTargetForword) {
				owner._Transform.rotation = Quaternion.LookRotation(fly_dir);
			}
			else {
				// Without isTargetForword the projectile faces only left or right, chosen by x;
				// equal x gives right.
				owner._Transform.forward = owner._CurrentPos.x > owner._TargetPos.x ? Vector3.left : Vector3.right;
			}
		}
	}
	/// <summary>
	/// 화살표 연쇄 이동
	/// </summary>
	bool UpdateFly(ProjectileObject owner, float _delta_time) {
		Vector3 fly_direction = owner.GetDirection();	// 투사체 이동 방향 벡터
		float moveLength = owner.GetMoveLength(_delta_time);	// 움직이는 거리
		Vector3 nextPos = owner._CurrentPos + fly_direction * moveLength;	// 다음 위치값
		float dot = Vector3.Dot(fly_direction, (owner._TargetPos - nextPos).normalized);	// 현재 내적 > 다음 내적이 크면 목표 지점으로 이동 끝냄

		if(dot <= 0f) {	// 목표지점 도달
			owner._Transform.position = owner._TargetPos;
			owner._CurrentPos = owner._TargetPos;
			
			Vector3 target_bone_pos = owner.GetTargetBoneTR();
			//목표 지점에 도착했고 대상이 범위 안에 있을 경우 타격
			float subRange = 0.25f;
			if(null != owner.GetAttackInfo() && null != owner.GetAttackInfo().skillScript) {
				subRange = owner.GetAttackInfo().skillScript.AreaEffectRange > 0f ? owner.GetAttackInfo().skillScript.AreaEffectRange : 1f;
			}
			// A hit registers only if the target bone is within range of the arrival point.
			// Otherwise the end of the hop leads to chaining.
			if(owner.IsTargetInRange(owner._CurrentPos, target_bone_pos, subRange)) {
				owner.SetHitTarget(owner._fireInfo.Target);
			}
			return true;
		}
		else {
			if (owner._data.info.isTargetForword) {
				owner._Transform.rotation = Quaternion.LookRotation(fly_direction);
			}
			else {
				owner._Transform.forward = owner._CurrentPos.x > owner._TargetPos.x ? Vector3.left : Vector3.right;
			}
			owner._Transform.position = nextPos;
			owner._CurrentPos = owner._Transform.position;
		}
		return false;
	}
}
