/*
 * Drives one projectile GameObject. Fire stores the shot, attack and projectile data, resets
 * per-shot counters, follows the shooter's pause event and configures the FSM in
 * ProjectileFSM_Ready. Update then advances lifetime and the FSM each frame, slowed while the
 * shooter is paused. SetHitTarget filters candidate actors, then either stores a single target or
 * queues penetration targets for HitTargets_Penetrate. HitTarget plays effects and sound and
 * applies damage unless the shot is a duplicate. The GameObject is destroyed once curState is
 * REMOVE and IsAlive fails. OnDisable unhooks the pause event and clears per-shot state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[ExecuteInEditMode]
public partial class ProjectileObject : MonoBehaviour
{
    /// <summary>
    /// Measured in pause-scaled seconds. IsAlive reports false past this value in any state.
    /// </summary>
    private const float MAX_LIFE_TIME = 10.0f;


    //!< FSM...
    private FiniteStateMachine<ProjectileObject> _FSM = null;


    //!< data, object properties...
    [HideInInspector]
    public ProjectileData _data = null;
    [HideInInspector]
    public FireProjectileInfo _fireInfo;
    [HideInInspector]
    public PROJECTILE_STATE curState;
    [HideInInspector]
    public Rigidbody _rigid_body = null;
    [HideInInspector]
    public BoxCollider _box_collider = null;
    [HideInInspector]
    public Vector3 _original_collider_size = Vector3.zero;
    private Transform _transform = null;
    [HideInInspector]
    public Transform _Transform
    {
        get { return _transform; }
    }


    //!< condition...
    [HideInInspector]
    public Vector3 _StartPos = Vector3.zero;
    [HideInInspector]
    public Vector3 _BezierViaPos = Vector3.zero;
    [HideInInspector]
    public Vector3 _CurrentPos = Vector3.zero;
    [HideInInspector]
    public Vector3 _TargetPos = Vector3.zero;


    //!< hit stuff...
    [HideInInspector]
    public Actor _HitTarget = null;
    /// <summary>
    /// _HitTargets queues penetration targets until HitTargets_Penetrate. _HittedTargets remembers
    /// every actor queued since the last Fire or Clear, so no actor is queued twice in one shot.
    /// </summary>
    public List<Actor> _HitTargets = new List<Actor>();
    public List<Actor> _HittedTargets = new List<Actor>();


    //!< remove stuff...
    private float _RemoveDelay = 0.0f;

    
    //!< lifetime...
    private float _elapseLifeTime = 0.0f;

    
    //!< attack info...
    private AttackInfoProjectile _attackInfo = null;


    //!< effect element...
    private FXElement _fxElement = new FXElement();


    //!< pause...
    private bool _bPause = false;


    /// <summary>
    /// The FSM and component references are created once here and reused by every Fire on this
    /// object. OnDestroy drops them.
    /// </summary>
    void Awake()
    {
        this._transform = transform;
        this._FSM = new FiniteStateMachine<ProjectileObject>();
        this._box_collider = GetComponent<BoxCollider>();
        this._rigid_body = GetComponent<Rigidbody>();

        this._fxElement.Awake(this.gameObject);
    }
    
    void OnEnable()
    {
        ProjectileLog("OnEnable");
    }

    void OnDisable()
    {
        this.Clear();

        this._func_hit_for_tool = null;

        // Puts the box collider back to _original_collider_size, so a reused object starts its
        // next shot at the stored size.
        if (null != this._box_collider)
        {
            this._box_collider.size = this._original_collider_size;
        }

        // The handler added in Fire is removed through the Shooter before _fireInfo.Clear() runs,
        // because the Shooter reference is needed to reach the event.
        if (null != this._fireInfo.Shooter)
        {
            this._fireInfo.Shooter.eventHandle.eventChangedPause -= OnChangedPause;
            this._fireInfo.Clear();
        }

        ProjectileLog("OnDisable");
    }

    void OnDestroy()
    {
        this._data = null;
        this._transform = null;

        this._FSM = null;

        this._fxElement = null;
    }

    /// <summary>
    /// Uses the GameObject's name as the lookup key for the data.
    /// </summary>
    public PROJECTILE_LOAD_RESULT LoadProjectileData()
    {
        return ProjectileIntegratedDataLoader.Load(this.gameObject.name, out this._data);
    }

    /// <summary>
    /// The scale goes to the effect element. Configure then puts the FSM in ProjectileFSM_Ready.
    /// </summary>
    public void StartFSM(float scale = 1.0f)
    {
        if (_fxElement != null)
        {
            _fxElement.Init(scale, false, false, false);
        }

        if (this._FSM != null)
        {
            this._FSM.Configure(this, ProjectileFSM_Ready.Instance);
        }
    }

    public void ChangeState(FSMState<ProjectileObject> NewState)
    {
        ProjectileLog("ChangeState[" + NewState + "]");
        this._FSM.ChangeState(NewState);
    }

    /// <summary>
    /// Only the flag and the effects react here. UpdateProjectile reads _bPause on the next frame.
    /// </summary>
    void OnChangedPause(bool pause)
    {
        _bPause = pause;

        if (_fxElement != null) _fxElement.SetPause(pause);
    }

    public bool SetProjectileData(ProjectileData projectile_data)
    {
        // A null argument leaves the previous _data in place and returns false. Fire ignores this
        // return value.
        if (null != projectile_data)
        {
            this._data = projectile_data;
            return true;
        }
        return false;
    }

    public bool IsAlive()
    {
        // A removing projectile stays alive while _RemoveDelay is positive. For example,
        // fRemoveDelayTime 0.5 keeps it for half a second of scaled time as OnProcess_Remove
        // counts down.
        if (this.curState == PROJECTILE_STATE.REMOVE && this._RemoveDelay <= 0.0f)
        {
            return false;
        }
        else if (this._elapseLifeTime > MAX_LIFE_TIME)
        {
            return false;
        }
        return true;
    }

    public Vector3 GetTargetBoneTR()
    {
        return this._fireInfo.GetTargetBonePosition(this._data.eVictimBoneType);
    }

    public void HitTargets_Penetrate()
    {
        int count = this._HitTargets.Count;
        // Each queued actor is hit once and then the queue is emptied. _HittedTargets is kept, so
        // those actors are not queued again this shot.
        for (int index = 0; index < count; index++)
        {
            HitTarget(this._HitTargets[index]);
        }

        this._HitTargets.Clear();
    }

    public void HitTarget(Actor hitActor)
    {
        ProjectileLog("HitTarget");

        if (null == hitActor)
        {
            return;
        }

        // The impact point is taken as _TargetPos, not the actor's actual position.
        this._fireInfo.lastClashPosition = this._TargetPos;

        if (null != this._fireInfo.Shooter && this._fireInfo.Shooter.IsValidActor() && this._fireInfo.skill_script != null && GDE_SkillType.Active == this._fireInfo.skill_script.SkillType && true == this._fireInfo.Shooter.IsUsableActiveSkillEffect() )
        {
        }

        // The count rises for duplicate copies too. SetHitTarget adds it to the queue length to
        // cap penetration.
        this.TargetHitCount++;

        FireEffect(hitActor);

        FireSound(hitActor);

        // Duplicate copies only show the first effect and play the sound. Damage and the second
        // effect come from the original shot alone.
        if (!this._fireInfo.isDuplicateProjectile)
        {
            HitDamage(hitActor);

            FireSecondEffect(hitActor);
        }

        // Cleared so the single stored target is not hit again by a later call.
        _HitTarget = null;
    }

    private void FireEffect(Actor victim)
    {
        ProjectileLog("FireEffect[" + this._data.info.sHitEffectName + "]");

        if (null == victim || victim.actorScript == null) return;
        // An empty effect name turns the hit effect off. The same rule applies to the second
        // effect and the sound.
        if (false == this._data.info.sHitEffectName.Equals(string.Empty))
        {
            FireEffectInfo effectInfo = FireEffectInfo.GetInfo(
                this._data.info.sHitEffectName,
                this._data.eVictimBoneType,
                false,
                EFFECT_ATTACH_TYPE.ONCE_POSITION,
                EFFECT_FORWARD_TYPE.TEAM,
                this._data.info.vEffectOffsetPos,
                this._data.info.vEffectOffsetRot,
                this._data.info.fHitEffectDontAdjustmentPosition,
                victim.actorScript.ActorRadius,
                victim.actorScript.ModelScale);

            victim.actorEffect.OnFireEffect(effectInfo);
        }
    }

    private void FireSecondEffect(Actor victim)
    {
        ProjectileLog("FireEffect[" + this._data.info.sHitEffectName_second + "]");

        if (null == victim) return;
        if (false == this._data.info.sHitEffectName_second.Equals(string.Empty))
        {
            FireEffectInfo effectInfo = FireEffectInfo.GetInfo(
                this._data.info.sHitEffectName_second,
                this._data.eVictimBoneType,
                false,
                EFFECT_ATTACH_TYPE.ONCE_POSITION,
                EFFECT_FORWARD_TYPE.TEAM,
                this._data.info.vEffectOffsetPos_second,
                this._data.info.vEffectOffsetRot_second,
                this._data.info.fHitEffectDontAdjustmentPosition_second,
                victim.actorScript.ActorRadius,
                victim.actorScript.ModelScale);

            victim.actorEffect.OnFireEffect(effectInfo);
        }
    }

    private void FireSound(Actor victim)
    {
        ProjectileLog("FireSound[" + this._data.info.sHitEffectName + "]");

        if (null == victim) return;
        if (false == this._data.info.sHitSoundName.Equals(string.Empty))
        {
            // The sound bundle type was set by the loader's SetData. The shooter script's Bundle
            // is passed along with it.
            victim.actorSound.OnFireSound(FireSoundInfo.GetInfo(this._data.eSoundAssetBundleType, this._data.info.sHitSoundName, this._fireInfo.shooterScript.Bundle));
        }
    }

    private void HitDamage(Actor hitActor)
    {
        if (hitActor.IsValidActor())
        {
            // Normal attacks take the normal path. Every other attack type goes through the skill
            // path with the attack info's skill script.
            if (AttackType.Normal == this._attackInfo.actorAttackType)
            {
                AttackProcessor.ExecuteNormalAttack(this._attackInfo, hitActor, true);
            }
            else
            {
                AttackProcessor.ExecuteSkillAttack(this._attackInfo, hitActor, this._attackInfo.skillScript, false, true);
            }
        }
    }

    /// <summary>
    /// Optional hook run on every SetHitTarget call before any filtering. OnDisable clears it.
    /// </summary>
    public Action<ProjectileObject> _func_hit_for_tool = null;
    /// <summary>
    /// Returns true only for a valid actor that is not the shooter and passes the attack rule. For
    /// penetration shots it also requires spare capacity.
    /// </summary>
    public bool SetHitTarget(Actor hitActor)
    {
        if(_func_hit_for_tool != null )
        {
            _func_hit_for_tool(this);
        }

        if (null == hitActor)
        {
            return false;
        }

        if (false == hitActor.IsValidActor())
        {
            return false;
        }

        if (hitActor == this._fireInfo.Shooter)
        {
            return false;
        }

        // With a live shooter, its IsAttackerbleTarget rule decides. Otherwise the stored
        // shooterActorType is used, so only actors of a different type are accepted.
        if (null != this._fireInfo.Shooter && this._fireInfo.Shooter.IsValidActor())
        {
            if (false == this._fireInfo.Shooter.IsAttackerbleTarget(hitActor))
            {
                ProjectileLog("OnTriggerEnter[clash IsAttackerbleTarget : " + hitActor.name + "]");
                return false;
            }
        }
        else
        {
            if (this._fireInfo.shooterActorType == hitActor.actorType)
            {
                return false;
            }
        }

        // Penetration shots queue targets. Every other fly type keeps only the latest accepted
        // actor, overwriting any earlier one.
        if (this._data.eFlyType == PROJECTILE_FLY_TYPE.DIRECT_PENETRATION)
        {
            // With iMaxPenetrationCount 3, no new target is accepted once three are hit or queued.
            if (this.TargetHitCount + this._HitTargets.Count >= this._fireInfo.iMaxPenetrationCount)
            {
                return false;
            }

            // An actor already hit or queued this shot is not added again, yet the call still
            // returns true.
            if (false == this._HittedTargets.Contains(hitActor))
            {
                this._HittedTargets.Add(hitActor);

                this._HitTargets.Add(hitActor);
            }
        }
        else
        {
            this._HitTarget = hitActor;
        }

        return true;
    }
    
    [HideInInspector]
    public int TargetHitCount = 0;

    public void Update()
    {
        this.UpdateProjectile(Time.deltaTime);
    }

    public void OnProcess_Remove(float _delta_time)
    {
        // Once this reaches zero or below while curState is REMOVE, IsAlive turns false and
        // UpdateProjectile destroys the object.
        this._RemoveDelay -= _delta_time;
    }

    public Vector3 GetDirection()
    {
        // When current and target coincide, the zero vector is returned as is instead of being
        // normalized.
        Vector3 dir = this._TargetPos - this._CurrentPos;
        if (dir != Vector3.zero)
            dir.Normalize();
        return dir;
    }

    public float GetMoveLength(float _delta_time)
    {
        // For example, fFlySpeed 12 over a 0.02 s frame gives 0.24 units.
        return this._data.info.fFlySpeed * _delta_time;
    }

    public bool IsFowardRight()
    {
        // Only the x positions are compared, and equal x counts as not facing right.
        bool result = (this._fireInfo.GetShooterTR().position.x < _fireInfo.GetTargetTR().position.x) ? true : false;
        return result;
    }

    public bool IsTargetInRange(Vector3 vCur, Vector3 vTar, float _goal_length_squared = 0.25f)
    {
        // The default 0.25 is a squared distance, meaning within 0.5 units. Points 0.3 apart give
        // 0.09, which is in range.
        float len = Vector3.SqrMagnitude(vCur - vTar);
        if (len < _goal_length_squared)
        {
            return true;
        }
        return false;
    }

    public Vector3 GetStartOffset(bool bForwardIsRight)
    {
        // Turns the shooter offset 90 degrees about Y, one way for right-facing shots and the
        // other for left-facing ones. (1,2,3) becomes (3,2,-1) facing right and (-3,2,1) facing
        // left.
        Vector3 offset = Vector3.zero;

        if (bForwardIsRight)
        {
            offset.x = this._data.info.vShooterOffsetPos.z;
            offset.y = this._data.info.vShooterOffsetPos.y;
            offset.z = this._data.info.vShooterOffsetPos.x * -1.0f;
        }
        else
        {
            offset.x = this._data.info.vShooterOffsetPos.z * -1.0f;
            offset.y = this._data.info.vShooterOffsetPos.y;
            offset.z = this._data.info.vShooterOffsetPos.x;
        }

        return offset;
    }

    public Vector3 GetEndOffset(bool bForwardIsRight)
    {
        // Applies the same quarter-turn about Y as GetStartOffset, but to the victim offset.
        Vector3 offset = Vector3.zero;

        if (bForwardIsRight)
        {
            offset.x = this._data.info.vVictimOffsetPos.z;
            offset.y = this._data.info.vVictimOffsetPos.y;
            offset.z = this._data.info.vVictimOffsetPos.x * -1.0f;
        }
        else
        {
            offset.x = this._data.info.vVictimOffsetPos.z * -1.0f;
            offset.y = this._data.info.vVictimOffsetPos.y;
            offset.z = this._data.info.vVictimOffsetPos.x;
        }

        return offset;
    }

    private void ProjectileLog(string content)
    {
    }

    public void SetProjectileDataForTool(ProjectileData newData)
    {
    }

    public AttackInfoProjectile GetAttackInfo()
    {
        return this._attackInfo;
    }

    /// <summary>
    /// 발사: 발사 정보, 공격 정보, 투사체 정보를 받아 쏜 사람의 일시정지를 따르고 FSM 을 시작한다.
    /// </summary>
    public void Fire(FireProjectileInfo fireInfo, AttackInfoProjectile attackInfo, ProjectileData projectileData)
    {
        // Every per-shot field is reset here, so a pooled object reused after OnDisable starts
        // from a clean state.
        this._fireInfo = fireInfo;
        this._attackInfo = attackInfo;
        SetProjectileData(projectileData);

        this.TargetHitCount = 0;
        this._elapseLifeTime = 0.0f;
        // The delay comes from whatever _data holds after SetProjectileData. With no data at all
        // it is 0.
        this._RemoveDelay = (null != this._data) ? this._data.info.fRemoveDelayTime : 0.0f;
        this._HitTarget = null;
        this._HitTargets.Clear();
        this._HittedTargets.Clear();

        float scale = 1.0f;
        // Without a shooter there is no pause subscription and the scale stays 1. OnDisable
        // removes a subscription made here.
        if (null != this._fireInfo.Shooter)
        {
            this._fireInfo.Shooter.eventHandle.eventChangedPause += OnChangedPause;
            // Copies the current pause state, so a shot fired during a pause starts slowed.
            this._bPause = this._fireInfo.Shooter.isPause;
            scale = this._fireInfo.Shooter.actorModel.multipleScale;
        }

        StartFSM(scale);
    }

    /// <summary>
    /// 수명과 상태를 비운다. 다음 발사 전에 OnDisable 에서 불린다.
    /// </summary>
    public void Clear()
    {
        // Leaves _fireInfo, _attackInfo and _data alone. Fire overwrites the first two, and
        // replaces _data only when given non-null data.
        this.TargetHitCount = 0;
        this._elapseLifeTime = 0.0f;
        this._RemoveDelay = 0.0f;
        this._HitTarget = null;
        this._HitTargets.Clear();
        this._HittedTargets.Clear();
        this._bPause = false;
    }

    /// <summary>
    /// 한 프레임: 수명을 늘리고 FSM 을 돌린다. 쏜 사람이 멈춰 있으면 5% 속도로 흐른다.
    /// 다 끝난 투사체는 지운다.
    /// </summary>
    public void UpdateProjectile(float _delta_time)
    {
        // Nothing runs until data is set, or after OnDestroy has dropped the FSM.
        if (null == this._FSM || null == this._data)
            return;

        // While paused, a 0.02 s frame advances by 0.001 s, so a paused projectile needs 200 real
        // seconds to pass the 10 s limit.
        float deltaTime = this._bPause ? _delta_time * 0.05f : _delta_time;
        this._elapseLifeTime += deltaTime;
        this._FSM.Update(deltaTime);

        // Checked after the FSM update, so a remove state entered this frame with no delay left
        // destroys the object in the same frame.
        if (PROJECTILE_STATE.REMOVE == this.curState && false == IsAlive())
        {
            Destroy(this.gameObject);
        }
    }
}
