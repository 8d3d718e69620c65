/*
 * Final state for a projectile. Enter marks the owner removed, and if it never hit anything, plays
 * its hit effect and sound at its last position, plus a second effect for non-duplicates. Execute
 * then passes each tick to the owner's removal processing.
 */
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
		owner._fireInfo.attackerInfo = null;
	}
	public override void Execute (ProjectileObject owner, float _delta_time)
	{
		owner.OnProcess_Remove(_delta_time);
	}
	public override void Exit (ProjectileObject owner)
	{

	}

	/// <summary>
	/// 아무도 맞히지 못하고 사라질 때, 마지막 위치에 타격 이펙트와 사운드를 낸다.
	/// </summary>
	void FireEffect(ProjectileObject owner) {
		// Each effect or sound is skipped when the data or its asset name is missing. Effects are
		// placed at the last _CurrentPos plus their own offset.
		if(null == owner._data || string.IsNullOrEmpty(owner._data.info.sHitEffectName)) {
			return;
		}
		GameObject effectObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + owner._data.info.sHitEffectName);
		if(null != effectObject) {
			effectObject.transform.position = owner._CurrentPos + owner._data.info.vEffectOffsetPos;
		}
	}

	void FireSecondEffect(ProjectileObject owner) {
		if(null == owner._data || string.IsNullOrEmpty(owner._data.info.sHitEffectName_second)) {
			return;
		}
		GameObject effectObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + owner._data.info.sHitEffectName_second);
		if(null != effectObject) {
			effectObject.transform.position = owner._CurrentPos + owner._data.info.vEffectOffsetPos_second;
		}
	}

	void FireSound(ProjectileObject owner) {
		// The sound also needs a shooter, since it is played through the shooter's sound component
		// with the shooter script's bundle.
		if(null == owner._data || string.IsNullOrEmpty(owner._data.info.sHitSoundName) || null == owner._fireInfo.Shooter) {
			return;
		}
		owner._fireInfo.Shooter.actorSound.OnFireSound(FireSoundInfo.GetInfo(owner._data.eSoundAssetBundleType, owner._data.info.sHitSoundName, owner._fireInfo.shooterScript.Bundle));
	}
}
