/*
 * Mutable struct carrying what a projectile launch needs: the projectile name, shooter and target
 * actors with their model controllers, an optional list of further targets, attacker stats, hit
 * flags, skill data and battlefield bounds. GetInfo builds a cleared value holding just a name.
 * The SetInfo_ methods then fill it by ref from a normal or skill attack, each running SetInfoBase
 * before setting shooter, target and attack type. Changes made through a copy never reach the
 * original, except in the Targets list, whose reference every copy shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial struct FireProjectileInfo
{
    public string sProjectileName;
    public bool isDuplicateProjectile;

    public Vector3 battleFieldCoordMin;
    public Vector3 battleFieldCoordMax;

    public bool isFromSpecialSkill;
    public float specialSkillPower;

    public bool isFromTool;


    Actor _shooter;
    ActorModelController _shooter_model_controller;

    public Actor Shooter
    {
        get { return _shooter; }
    }

    public GDS_ClientDefine.GDS_Actor shooterScript { get; private set; }
    public ActorType shooterActorType { get; private set; }


    Actor _target;
    ActorModelController _target_model_controller;

    public Actor Target
    {
        get { return _target; }
    }

    public GDS_ClientDefine.GDS_Actor targetScript { get; private set; }


    /// <summary>
    /// The setter copies the items into the struct's own list, creating it on first use, so later
    /// edits to the caller's list do not reach it; null just empties it.
    /// </summary>
    List<Actor> _targets;
    public List<Actor> Targets
    {
        get { return _targets; }

        set
        {
            if (null == _targets)
            {
                _targets = new List<Actor>();
            }

            _targets.Clear();

            if (null != value)
            {
                int max = value.Count;
                for (int i = 0; i < max; ++i)
                {
                    _targets.Add(value[i]);
                }
            }
        }
    }

    public static void SetInfo_Normal(AttackInfoNormal _attackInfo, Actor _victim, ref FireProjectileInfo info)
    {
        SetInfoBase(_attackInfo, ref info);

        info.SetShooter(_attackInfo.attacker.actorModel.modelController, _attackInfo.attacker);
        info.SetTarget(_victim.actorModel.modelController, _victim);

        // Null empties the extra-target list, so NextTarget leaves the target unchanged for this
        // launch.
        info.Targets = null;


        // Normal is written directly instead of being read from the attack info's actorAttackType,
        // as the skill setters do.
        info.eAttackType = AttackType.Normal;

    }


    public static void SetInfo_Skill_Default(AttackInfoSkill _attackInfo, Actor _victim, ref FireProjectileInfo info)
    {
        SetInfoBase(_attackInfo, ref info);

        info.SetShooter(_attackInfo.attacker.actorModel.modelController, _attackInfo.attacker);
        info.SetTarget(_victim.actorModel.modelController, _victim);

        info.Targets = null;

        info.eAttackType = _attackInfo.actorAttackType;
        info.skill_script = _attackInfo.skillScript;
        info.skill_power = _attackInfo.skillPower;
    }


    public static void SetInfo_Skill_Stepping(AttackInfoSkill _attackInfo, ref FireProjectileInfo info)
    {
        SetInfoBase(_attackInfo, ref info);

        info.SetShooter(_attackInfo.attacker.actorModel.modelController, _attackInfo.attacker);
        // The first victim becomes the target and the whole victim list is copied into Targets, so
        // Targets[0] matches the target until NextTarget advances; the list needs at least one
        // entry for the [0] access.
        info.SetTarget(_attackInfo.victimList[0].actorModel.modelController, _attackInfo.victimList[0]);

        info.Targets = _attackInfo.victimList;

        info.eAttackType = _attackInfo.actorAttackType;
        info.skill_script = _attackInfo.skillScript;
        info.skill_power = _attackInfo.skillPower;
    }


    public ActorLastStat attackerInfo;
    public AttackType eAttackType;
    public int totalHitCount;

    public bool isFirstHit;
    public bool isSingleTargetDamage;
    public bool isFromPassiveProc;
    public bool isSkipElementPenalty;

    public GDS_ClientDefine.GDS_Skill skill_script;
    public float skill_power;
    public int iMaxPenetrationCount;
    public Vector3 lastClashPosition;

    public static FireProjectileInfo GetInfo(AnimEvent animEvent)
    {
        return GetInfo(animEvent.info.sProjectileName);
    }

    /// <summary>
    /// Both controllers are required; a launch set up without a shooter or target controller fails
    /// this check.
    /// </summary>
    public bool IsValid_ModelController()
    {
        if (null == _shooter_model_controller || null == _target_model_controller)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tool launches skip the actor checks; otherwise both actors must be set and the shooter
    /// valid, while the target's validity is not checked.
    /// </summary>
    public bool IsValid_Actor()
    {
        if(false == isFromTool)
        {
            if(null == _shooter || null == _target)
            {
                return false;
            }

            if(false == _shooter.IsValidActor())
            {
                return false;
            }
        }

        return true;
    }

    public void SetShooter(ActorModelController controller, Actor shooter)
    {
        _shooter_model_controller = controller;
        _shooter = shooter;
        // Script and actor type are cached when the shooter is set; a null shooter gives a null
        // script and ActorType.Unknown.
        shooterScript = (null != shooter) ? shooter.actorScript : null;
        shooterActorType = (null != shooter) ? shooter.actorType : ActorType.Unknown;
    }

    public void SetTarget(ActorModelController controller, Actor target)
    {
        _target_model_controller = controller;
        _target = target;
        targetScript = (null != target) ? target.actorScript : null;
    }

    /// <summary>
    /// Returns Vector3.zero when the controller or bone is missing, so callers cannot tell that
    /// case from a bone at the world origin.
    /// </summary>
    public Vector3 GetShooterBonePosition(BONE_TYPE _bone_type)
    {
        if (null != _shooter_model_controller)
        {
            Transform bone = _shooter_model_controller.GetBone(_bone_type);
            if (null != bone)
            {
                return bone.position;
            }
        }

        return Vector3.zero;
    }

    public Vector3 GetTargetBonePosition(BONE_TYPE _bone_type)
    {
        if (null != _target_model_controller)
        {
            Transform bone = _target_model_controller.GetBone(_bone_type);
            if (null != bone)
            {
                return bone.position;
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Prefers the actor's transform and otherwise uses the model controller's, which must then be
    /// set.
    /// </summary>
    public Transform GetShooterTR()
    {
        if (null != _shooter)
        {
            return _shooter.actorTransform;
        }

        return _shooter_model_controller.modelTransform;
    }

    public Transform GetTargetTR()
    {
        if (null != _target)
        {
            return _target.actorTransform;
        }

        return _target_model_controller.modelTransform;
    }

    /// <summary>
    /// Only x is compared: right when the shooter lies left of the target, left otherwise,
    /// including equal x. Example: shooter x 2, target x 5 gives Vector3.right.
    /// </summary>
    public Vector3 GetAbsoluteForward()
    {
        Vector3 shooter_pos = GetShooterTR().position;
        Vector3 target_pos = GetTargetTR().position;

        return (shooter_pos.x < target_pos.x) ? Vector3.right : Vector3.left;
    }

    /// <summary>
    /// Drops the head of Targets and makes the new head the target; removing the last entry leaves
    /// the target null. Example: [A, B, C] becomes [B, C] with target B. The target's controller
    /// and targetScript stay as they were.
    /// </summary>
    public void NextTarget()
    {
        if (null != Targets)
        {
            if (1 < Targets.Count)
            {
                Targets.RemoveAt(0);

                _target = Targets[0];
            }
            else if (1 == Targets.Count)
            {
                Targets.RemoveAt(0);

                _target = null;
            }
        }
    }

    public void Clear()
    {
        sProjectileName = string.Empty;
        isDuplicateProjectile = false;
        battleFieldCoordMin = Vector3.zero;
        battleFieldCoordMax = Vector3.zero;

        isFromTool = false;

        _shooter = null;
        _shooter_model_controller = null;

        _target = null;
        _target_model_controller = null;

        Targets = null;

        // Hit count, skill power and penetration count reset to 1 rather than 0.
        totalHitCount = 1;
        isFirstHit = false;
        isSingleTargetDamage = false;

        skill_script = null;
        skill_power = 1f;
        iMaxPenetrationCount = 1;

        lastClashPosition = Vector3.zero;

        eAttackType = AttackType.Normal;

        shooterScript = null;
        targetScript = null;

        // isFromPassiveProc, isSkipElementPenalty, isFromSpecialSkill and specialSkillPower are
        // left as they were; SetInfoBase sets them.
        attackerInfo = null;
    }

    /// <summary>
    /// 투사체 이름만 채운 빈 발사 정보.
    /// </summary>
    public static FireProjectileInfo GetInfo(string sProjectileName)
    {
        FireProjectileInfo info = new FireProjectileInfo();
        info.Clear();
        // sProjectileName is never null after this, since a null name becomes an empty string.
        info.sProjectileName = (null != sProjectileName) ? sProjectileName : string.Empty;
        return info;
    }

    /// <summary>
    /// 공격 정보에서 공통 값(공격자 스탯, 타격 수, 첫 타격, 단일 대상, 패시브 발동, 특수 스킬, 전장 범위)을 옮긴다.
    /// </summary>
    static void SetInfoBase(AttackInfoBase _attackInfo, ref FireProjectileInfo info)
    {
        info.attackerInfo = _attackInfo.attackerInfo;
        info.totalHitCount = _attackInfo.totalHitCount;
        info.isFirstHit = _attackInfo.isFirstHit;
        info.isSingleTargetDamage = _attackInfo.isSingleTargetDamage;
        info.isFromPassiveProc = _attackInfo.isFromPassiveProc;
        info.isSkipElementPenalty = _attackInfo.isSkipElementPenalty;
        info.isFromSpecialSkill = _attackInfo.isFromSpecialSkill;
        info.specialSkillPower = _attackInfo.specialSkillPower;
        // The penetration count is set to 1 for every launch; a caller that wants more must raise
        // it after this call.
        info.iMaxPenetrationCount = 1;

        Actor attacker = _attackInfo.attacker;
        // Bounds are copied only when attacker, stage and field all exist; otherwise they keep
        // their earlier values, zero after Clear.
        if (null != attacker && null != attacker.battleStage && null != attacker.battleStage.curBattleField)
        {
            info.battleFieldCoordMin = attacker.battleStage.curBattleField.minCoord;
            info.battleFieldCoordMax = attacker.battleStage.curBattleField.maxCoord;
        }
    }
}
