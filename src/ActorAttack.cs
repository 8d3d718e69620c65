/*
 * Tracks an actor's attack cooldown and answers range and animation-speed questions using the
 * actor's status. Awake caches the status handle. ResetAttackCooltime starts a wait after each
 * attack, and Update counts it down each frame until IsAttackCooling turns false.
 */
using UnityEngine;

using System.Collections.Generic;
using GDS_ClientDefine;
using Dic_string_GDS_Skill	= System.Collections.Generic.Dictionary<string, GDS_ClientDefine.GDS_Skill>;


public class ActorAttack : ActorHandle {
    
    // ------------------------------------------------
	// Members:
	
    ActorStatus          _status = null;
    
    /// <summary>
    /// Seconds left before the next attack. Only a positive value counts as cooling.
    /// </summary>
    private float        _attackCooltime = 0.0f;
	private float        _firstAttackCoolTime = 0.0f;
	/// <summary>
	/// While this is true, the next ResetAttackCooltime uses _firstAttackCoolTime once instead of
	/// the speed-based value. Release and SetFirstAttackCoolTime set it back to true.
	/// </summary>
	private bool         _isFirstAttackCoolTime = true;

    
    
    // ------------------------------------------------
	// Member functions:
	
    public bool IsAttackCooling() {
        return (0.0f < _attackCooltime);
    }

    public ActorAttack(Actor owner) : base(owner, ActorHandleType.Attack) {
    }
    
    public override void Awake() {
        // The status handle is cached here, so the owner's actorStatus must already exist when
        // Awake runs.
        _status = owner.actorStatus;
    }

    public override void Destory() {
    }

    public override bool Init() {
        return true;
    }

    public override void Release() {
        _attackCooltime = 0.0f;
		_firstAttackCoolTime = 0.0f;
		_isFirstAttackCoolTime = true;
    }

    public override void Update(float _delta_time) {
        if (owner.isPause) {
            // While the owner is paused the cooldown runs at 5% speed, so a 0.02 s frame removes
            // only 0.001 s.
            _delta_time *= 0.05f;
        }
        
        if (0.0f < _attackCooltime) {
            // The value can end slightly below zero, which is harmless because only its sign is
            // checked.
            _attackCooltime -= (_delta_time);
        }
    }

    public void ResetAttackCooltime() {
		if (true == _isFirstAttackCoolTime) {
			// With no SetFirstAttackCoolTime call since Release, this value is 0 and the first
			// attack has no wait.
			_attackCooltime = _firstAttackCoolTime;
			_firstAttackCoolTime = 0.0f;
			_isFirstAttackCoolTime = false;
		}
		else {
			float atkSpeed = _status.GetAttackSpeed();
			if (0.0f < atkSpeed) {
				// Attacks per second become seconds per attack: a speed of 2.0 gives 0.5 s.
				_attackCooltime = 1.0f/atkSpeed;
			}
			else {
				if (Debug.isDebugBuild) {
					Debug.LogError("invalid attackSpeed(" + atkSpeed + ")");
                }
				_attackCooltime = 0.1f;
			}
		}
    }
    
	public void SetFirstAttackCoolTime(float _first_gobal_cool_time)
	{
		_firstAttackCoolTime = _first_gobal_cool_time;
		_isFirstAttackCoolTime = true;
	}
    
    // ------------------------------------------------
    // AI
    
    public Actor FindAttackTarget() {

        Actor target = owner.FindNearEnemy();
        if (CheckAttackRange(target)) {
            return target;
        }
        else {
            return null;
        }
    }

    public bool CheckAttackRange(Actor target) {
        // A taunt target always counts as in range, whatever its distance.
        if (null != target && target == owner.tauntTarget) {
            return true;
        }

        float distance = owner.GetDistance(target);

        // less will return minus value.
        return ((0.0f <= distance) && (distance <= _status.GetAttackRange()));
    }

    public float GetAttackAniSpeed() {
        // calculate ani speed
        float fAniSpeed = 1.0f;

        float fAttackSpeedByStatus = _status.GetAttackSpeed();

        // Animation can only speed up, never slow down. A status speed of 2.2 gives 2.2 / 1.1 =
        // 2.0. A speed of 1.0, or a script AttackSpeed that is not positive, leaves 1.0.
        if (0f < owner.actorScript.AttackSpeed && 1.1f < fAttackSpeedByStatus) {
            fAniSpeed *= fAttackSpeedByStatus / 1.1f;
        }

        return fAniSpeed;
    }
}
