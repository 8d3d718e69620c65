/*
 * Holds the state shared by every kind of attack info: an attacker snapshot in _attackerInfo,
 * hit-count flags, special-skill power and the animation event. Subclasses validate their own
 * inputs and then call CommonInit, which returns false without writing any property when the
 * snapshot cannot be taken. CommonClear resets part of this state, and StealNReset rebinds the
 * snapshot to another actor.
 */
using UnityEngine;

public abstract class AttackInfoBase
{
    public abstract void Clear();
    public abstract bool IsValidInfo();

    protected AttackInfoBase() { }

    /// <summary>
    /// Created once per instance and re-initialised in place by CommonInit and StealNReset.
    /// </summary>
    protected ActorLastStat _attackerInfo = new ActorLastStat();

    //---------------------------------------------------------

    public AttackInfoType attackInfoType { get; private set; }

    //---------------------------------------------------------

    public bool isActiveSkill
    {
        // True only for ActiveSkill; AutoSkill and Normal give false.
        get { return this.actorAttackType == AttackType.ActiveSkill; }
    }

    public AttackType actorAttackType { get; private set; }
    public ActorLastStat attackerInfo
    {
        get { return _attackerInfo; }
    }
    
    //------------------------------------------

    public Actor attacker
    {
        // Read from the snapshot, so after StealNReset this returns the new owner.
        get { return _attackerInfo.owner; }
    }

    public int totalHitCount { get; private set; }     // 이번 타겟에게 가하는 피격 회수
    
    public bool isFirstHit { get; private set; }       // 이번 피격이 totalHitCount 회수에 포함되어 있지만 totalHitCount 회수 중에서 첫 피격인 경우 true

    public bool isSingleTargetDamage { get; private set; }
    public bool isFromPassiveProc { get; private set; }
    public bool isSkipElementPenalty { get; private set; }
    public bool isFromSpecialSkill { get; private set; }
    public float specialSkillPower { get; private set; }

    public AnimEvent animEvent { get; private set; }
    public string attackerIconPath { get; private set; }
    public int attackerMaxHP { get; private set; }

    public ResistType ResistType { get; set; }

    protected bool CommonInit(
        AttackInfoType _eAttackInfoType, AttackType _actorAttackType, Actor _attacker,
        int _totalHitCount, bool _isFirstHit, bool _isSingleTarget, bool _isFromPassiveProc, bool _isSkipElementPenalty,
        bool _isFromSpecialSkill, float _specialSkillPower,
        AnimEvent _animEvent, string _attackerIconPath)
    {
        // A failed snapshot returns before any property below is written.
        if (!_attackerInfo.Init(_attacker))
            return false;

        totalHitCount = _totalHitCount;
        isFirstHit = _isFirstHit;
        isSingleTargetDamage = _isSingleTarget;
        isFromPassiveProc = _isFromPassiveProc;
        isSkipElementPenalty = _isSkipElementPenalty;
        isFromSpecialSkill = _isFromSpecialSkill;
        specialSkillPower = _specialSkillPower;
        animEvent = _animEvent;

        attackInfoType = _eAttackInfoType;
        actorAttackType = _actorAttackType;
        attackerIconPath = _attackerIconPath;
        // Max HP is captured once at init, not read live, and _attacker is dereferenced only after
        // the snapshot succeeded.
        attackerMaxHP = _attacker.actorStatus.GetMaxHP();

        // ResistType is publicly settable, so it is reset on every init to avoid carrying a value
        // from the previous use.
        ResistType = ResistType.None;
        return true;
    }

    protected void CommonClear()
    {
        // Only the type, snapshot, event and special-skill fields are reset; hit counts, flags,
        // icon path, max HP and ResistType keep their last values.
        attackInfoType = AttackInfoType.None;

        attackerInfo.Clear();
        animEvent = null;
        isFromSpecialSkill = false;
        specialSkillPower = 1.0f;
    }

    public void StealNReset(Actor owner)
    {
        // Only the attacker-dependent values and the special-skill state change; type, hit counts
        // and event are kept.
        if (!_attackerInfo.Init(owner))
            return;
        isFromSpecialSkill = false;
        specialSkillPower = 1.0f;
        attackerIconPath = owner.actorScript.IconPath;
        attackerMaxHP = owner.actorStatus.GetMaxHP();
    }
};
