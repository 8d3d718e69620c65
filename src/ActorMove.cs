/*
 * Moves one actor each frame according to a set of move flags. Impact movement takes priority over
 * walking toward a goal, and falling back to the ground runs on its own after either one. Stop
 * clears every flag and, if the actor is above the field height, starts a short fall back down.
 * Walking and horizontal impacts are locked to the owner's forward axis, pointing one way or the
 * other. Init subscribes to skill-affect changes so that an airborne crowd-control effect launches
 * the actor upward, and Release unsubscribes.
 */
using UnityEngine;
using System.Collections;
using GDS_ClientDefine;

public sealed class ActorMove : ActorHandle
{
    const string RUN_EFFECT_NAME = "run_01";

    BattleStage _battleStage;
    ActorStatus _status;

    /// <summary>
    /// Bit set of MoveFlag values; isMoving counts any set bit as moving, FallGround included.
    /// </summary>
    MoveFlag _curMoveFlag;
    /// <summary>
    /// Set by SetMove_Goal and read every frame by Update_MoveGoal until the goal is reached or
    /// Stop clears the Goal flag.
    /// </summary>
    Vector3 _moveGoal;
    /// <summary>
    /// Unit direction chosen once by UpdateMoveDir when the goal is set; it always lies on the
    /// owner's forward axis, not on the straight line to the goal.
    /// </summary>
    Vector3 _moveDir;
    /// <summary>
    /// When true, walking toward the goal ends early as soon as an enemy is inside attack range.
    /// </summary>
    bool _findAttackTarget;

    /// <summary>
    /// Values are single bits so several kinds of movement can be active at once and tested on
    /// their own.
    /// </summary>
    [System.Flags]
    public enum MoveFlag
    {
        None = 0, 
        Goal = 1 << 0, 
        Impact = 1 << 1, 
        FallGround = 1 << 2
    }
    public enum ImpactType
    {
        None, 
        Push, 
        AirBorn, 
    }
    
    // field move
    ImpactType _impactType;
    /// <summary>
    /// Impact start and goal are captured once in SetMove_Impact, and Update_Impact interpolates
    /// between them.
    /// </summary>
    Vector3 _impactStartPos;
    Vector3 _impactGoalPos;
    /// <summary>
    /// Absolute peak y for AirBorn: the requested height plus the start y.
    /// </summary>
    float _impactAirBornHeight;
    /// <summary>
    /// Progress from 0 to 1; each frame adds delta time divided by _impactTransTime.
    /// </summary>
    float _impactFactor;
    float _impactTransTime;

    // after move
    float _fallGroundStartHeight;
    float _fallGroundFactor;

    public Vector3 moveGoal { get { return _moveGoal; } }
    public bool isMoving { get { return _curMoveFlag != MoveFlag.None; } }


    public ActorMove(Actor owner) : base(owner, ActorHandleType.Move)
    { }

    public void AddMoveFlag(MoveFlag _flag)
    { _curMoveFlag |= _flag; }

    public void RemoveMoveFlag(MoveFlag _flag)
    { _curMoveFlag &= ~_flag; }

    public bool IsMoveFlag(MoveFlag _flag)
    { return (_curMoveFlag & _flag) != 0; }

    public override void Awake()
    {
        _status = owner.actorStatus;
    }

    public override void Destory()
    {
    }

    public override bool Init()
    {
        owner.eventHandle.eventChangedSkillAffect += OnChangedAffectSkill;
        _battleStage = owner.battleStage;
        return true;
    }

    public override void Release()
    {
        owner.eventHandle.eventChangedSkillAffect -= OnChangedAffectSkill;
        _curMoveFlag = MoveFlag.None;
        _generateMoveEffectProcess = null;
    }

    /// <summary>
    /// Only airborne crowd control triggers a launch, and removing the effect does nothing. The
    /// target height is twice the parameter. For example, a parameter of 1.5 gives 3; at y = 1 the
    /// push is 2, so the peak is 1 + 2 = 3. At y = 4 the push comes out at −1, so it becomes 4 and
    /// the peak is 8.
    /// </summary>
    private void OnChangedAffectSkill(GDS_SkillAffect affect_script, uint affectSerialID, bool isAdd)
    {
        if (affect_script.AffectConditionType != GDE_ConditionType.CC_Airborne)
            return;

        if (isAdd)
        {
            float height = affect_script.AffectConditionParam;
            height *= 2;

            float curHeight = owner.actorTransform.position.y;
            float push_height = height - curHeight;
            if (push_height < 0)
                push_height = curHeight;

            SetMove_Impact(Vector3.up, 0, push_height, affect_script.Duration);
        }
    }

    /// <summary>
    /// While an impact is active, goal walking pauses. When the impact ends, Stop clears every
    /// flag, so the walk goal is dropped as well.
    /// </summary>
    public override void Update(float _delta_time)
    {
        if (IsMoveFlag(MoveFlag.Impact))
            Update_Impact(_delta_time);
        else if (IsMoveFlag(MoveFlag.Goal))
            Update_MoveGoal(_delta_time);

        if (IsMoveFlag(MoveFlag.FallGround))
            Update_FallGround(_delta_time);
    }

    void Update_MoveGoal(float _delta_time)
    {
        Vector3 pos = owner.actorTransform.position;
        Vector3 goalDir = _moveGoal - pos;
        // A squared distance of 0.01 means the goal counts as reached within 0.1 units.
        float goalSqrLength = goalDir.sqrMagnitude;
        if (goalSqrLength > 0.01f)
        {
            float moveLength = GetMoveLength(_delta_time);

            Vector3 moveResult = pos + (_moveDir * moveLength);
            Vector3 dirNext = (_moveGoal - moveResult).normalized;
            // A non-positive dot means this step would pass the goal. For example, at x = 0 with
            // goal x = 1 and a step of 1.5, the result is 1.5, the next direction is −x and the
            // dot is −1, so the actor snaps to 1 instead.
            float dot = Vector3.Dot(_moveDir, dirNext);
            if (dot <= 0)
            {
                owner.actorTransform.position = _moveGoal;
                Stop();
            }
            else
            {
                owner.actorTransform.position = moveResult;
                if (_findAttackTarget)
                {
                    Actor findEnemy = owner.FindNearEnemy();
                    if (null != findEnemy)
                    {
                        float ourAttackRange = owner.actorStatus.GetAttackRange();
                        float distEnemy = owner.GetDistance(findEnemy);
                        if (ourAttackRange >= distEnemy)
                        {
                            // actionTarget is set before Stop so that Stop turns the owner toward
                            // this enemy.
                            owner.actionTarget = findEnemy;
                            Stop();
                        }
                    }
                }
            }
        }
        else
        {
            Stop();
        }
    }

    void Update_Impact(float _delta_time)
    {
        // With a time of 0.5 and frames of 0.1, the factor grows by 0.2 per frame and the impact
        // ends on the fifth frame.
        _impactFactor += _delta_time / _impactTransTime;
        _impactFactor = ExtendMath.Clamp01(_impactFactor);

        Vector3 forceResult = ExtendMath.Lerp(_impactStartPos, _impactGoalPos, ExtendMath.EaseOutCirc(0, 1, _impactFactor));
        if (_impactType == ImpactType.AirBorn)
        {
            // AirBorn splits the arc in halves. Up to a factor of 0.5, y eases out from the start
            // y to the peak. After that, y eases in from the peak down to the field height, with
            // the factor rescaled to 0–1 (0.6 becomes 0.2).
            float _calcHeightFactor = _impactFactor * 2;
            if (_impactFactor > 0.5f)
            {
                _calcHeightFactor -= 1;
                forceResult.y = ExtendMath.EaseInCirc(_impactAirBornHeight, BattleStage.curFieldHeight, _calcHeightFactor);
            }
            else
            {
                forceResult.y = ExtendMath.EaseOutCirc(_impactStartPos.y, _impactAirBornHeight, _calcHeightFactor);
            }
        }
        owner.actorTransform.position = forceResult;
        ClampPositionInField();

        if (_impactFactor >= 1f)
        {
            // The factor is reset before Stop; Stop then starts a ground fall if the impact left
            // the actor off the field height.
            _impactFactor = 0f;
            Stop();
        }
    }

    void Update_FallGround(float _delta_time)
    {
        // A rate of 4 per second makes every fall last 0.25 s whatever the starting height.
        _fallGroundFactor += _delta_time * 4;
        _fallGroundFactor = ExtendMath.Clamp01(_fallGroundFactor);

        Vector3 newPos = owner.actorTransform.position;
        newPos.y = ExtendMath.EaseInCirc(_fallGroundStartHeight, BattleStage.curFieldHeight, _fallGroundFactor);
        owner.actorTransform.position = newPos;
        if (_fallGroundFactor >= 1)
        {
            _fallGroundFactor = 0;
            RemoveMoveFlag(MoveFlag.FallGround);
        }
    }

    /// <summary>
    /// Returns the ratio of current move speed to the actor's base script speed: current 6 over
    /// base 4 plays the walk animation at 1.5×. A base of 0 or less leaves the speed at 1.
    /// </summary>
    public float GetMoveAniSpeed()
    {
        float moveAniSpeed = 1;

        // convert anim_speed. to actor speed. 100% : 1.0
        if (owner.actorScript.MoveSpeed > 0)
        {
            moveAniSpeed *= (_status.GetMoveSpeed() / owner.actorScript.MoveSpeed);
        }

        return moveAniSpeed;
    }

    /// <summary>
    /// Translates the actor directly, with no flags, no goal and no field clamp; the caller
    /// supplies the direction.
    /// </summary>
    public void ForceMove(Vector3 _move_dir, float _delta_time)
    {
        Vector3 actorPos = owner.actorTransform.position;

        float calcMoveLength = GetMoveLength(_delta_time);

        Vector3 moveResult = actorPos + (_move_dir * calcMoveLength);
        owner.actorTransform.position = moveResult;
    }

    /// <summary>
    /// The direction is fixed at call time, so a goal that is off the forward axis is approached
    /// only along that axis.
    /// </summary>
    public void SetMove_Goal(Vector3 _goal_pos, bool _find_attack_target = true)
    {
        AddMoveFlag(MoveFlag.Goal);

        _moveGoal = _goal_pos;
        UpdateMoveDir(_goal_pos);
        _findAttackTarget = _find_attack_target;
    }

    /// <summary>
    /// Only the sign of the force direction matters: it snaps to plus or minus absoluteForwardDir.
    /// A zero distance or zero vector gives a purely vertical impact. A non-zero height selects
    /// AirBorn, otherwise Push. A time of 0 or less becomes 0.01 so the factor step never divides
    /// by zero.
    /// </summary>
    public void SetMove_Impact(Vector3 _force_dir, float _dist, float _height = 0, float _time = 0.5f)
    {
        if (_time <= 0)
        {
            if (Debug.isDebugBuild)
                Debug.LogError("invalid time");
            _time = 0.01f;
        }

        _impactTransTime = _time;
        _impactFactor = 0f;

        if (_dist != 0 && !_force_dir.Equals(Vector3.zero))
        {
            _force_dir.Normalize();
            float dot = Vector3.Dot(_force_dir, owner.absoluteForwardDir);
            if (dot < 0)
            {
                _force_dir = -owner.absoluteForwardDir;
            }
            else
            {
                _force_dir = owner.absoluteForwardDir;
            }
        }
        else
        {
            _dist = 0;
        }

        _impactStartPos = owner.actorTransform.position;
        _impactGoalPos = _impactStartPos + (_force_dir * _dist);
        _impactAirBornHeight = _height;

        if (_impactAirBornHeight != 0)
        {
            _impactType = ImpactType.AirBorn;
            _impactAirBornHeight += _impactStartPos.y;
        }
        else
        {
            _impactType = ImpactType.Push;
        }
        AddMoveFlag(MoveFlag.Impact);
        // Clearing FallGround gives the impact sole control of y until it ends.
        RemoveMoveFlag(MoveFlag.FallGround);
    }

    /// <summary>
    /// Clears every flag at once, including Impact and Goal.
    /// </summary>
    public void Stop()
    {
        _curMoveFlag = MoveFlag.None;

        owner.RotationToActor(owner.actionTarget);

        if (owner.actorTransform.position.y != BattleStage.curFieldHeight)
        {
            _fallGroundStartHeight = owner.actorTransform.position.y;
            _fallGroundFactor = 0;
            AddMoveFlag(MoveFlag.FallGround);
        }
    }

    /// <summary>
    /// Picks whichever way along the forward axis leans toward the goal, and makes the owner face
    /// that way.
    /// </summary>
    void UpdateMoveDir(Vector3 goal)
    {
        _moveDir = owner.absoluteForwardDir;

        Vector3 curActorDir = (goal - owner.actorTransform.position).normalized;

        float dot = Vector3.Dot(_moveDir, curActorDir);
        if (dot < 0)
        {
            _moveDir *= -1;
        }

        owner.forwardDir = _moveDir;
    }

    /// <summary>
    /// Produces a point on the forward axis that leaves the target at 0.1 inside attack range. For
    /// example, distance 5 and range 2 give a move of 5 − 2 + 0.1 = 3.1, with y taken from the
    /// field's minimum coordinate when a field exists. Returns false, with the current position,
    /// for a null target or one already in range.
    /// </summary>
    public bool FindMovePos(Actor move_target, out Vector3 result)
    {
        if (null != move_target)
        {
            float distance = owner.GetDistance(move_target);
            float maxPosOffset = _status.GetAttackRange();
            if (distance > maxPosOffset)
            {
                Vector3 ownerPos = owner.actorTransform.position;
                Vector3 targetPos = move_target.actorTransform.position;
                Vector3 posDir = (targetPos - ownerPos).normalized;

                Vector3 newMoveDir = owner.absoluteForwardDir;
                float dot = Vector3.Dot(newMoveDir, posDir);
                if (dot < 0)
                {
                    newMoveDir *= -1;
                }

                distance -= maxPosOffset;
                distance += 0.1f;
                newMoveDir *= distance;

                if (null != owner.battleStage && null != owner.battleStage.curBattleField)
                {
                    ownerPos.y = owner.battleStage.curBattleField.minCoord.y;
                }
                result = ownerPos + newMoveDir;
                return true;
            }
        }

        result = owner.actorTransform.position;
        return false;
    }

    // move effect
    IEnumerator _generateMoveEffectProcess;
    
    /// <summary>
    /// Any running coroutine is stopped first, so at most one is active per handler.
    /// </summary>
    public void GenerateMoveEffect(float _interval)
    {
        StopMoveEffect();

        if (null == _generateMoveEffectProcess)
        {
            _generateMoveEffectProcess = OnGenerateMoveEffect(_interval);
            owner.StartCoroutine(_generateMoveEffectProcess);
        }
    }

    public void StopMoveEffect()
    {
        if (null != _generateMoveEffectProcess)
        {
            owner.StopCoroutine(_generateMoveEffectProcess);
            _generateMoveEffectProcess = null;
        }
    }

    // coroutine
    IEnumerator OnGenerateMoveEffect(float _interval)
    {
        // The timer starts at the interval so the threshold is met on the first frame.
        float atv = _interval;

        while (true == isMoving)
        {
            atv += Time.deltaTime;
            if (atv >= _interval)
            {
                atv = 0f;
            }
            yield return null;
        }
        // The field is cleared once movement ends so a later GenerateMoveEffect can start a new
        // coroutine.
        _generateMoveEffectProcess = null;

        yield return null;
    }

    // clamp function
    public void ClampPositionInField()
    {
        // _battleStage is only set in Init, so calls made before Init are skipped.
        if (null != _battleStage)
        {
            _battleStage.ClampPositionInField(owner);
        }
    }

    /// <summary>
    /// The frame time is capped at 0.5 s so that a hitch cannot move the actor too far in one step:
    /// a speed of 4 with a delta of 2 moves 2, not 8.
    /// </summary>
    float GetMoveLength(float _delta_time)
    {
        if (_delta_time > 0.5f)
        {
            _delta_time = 0.5f;
        }

        return _status.GetMoveSpeed() * _delta_time;
    }
}
