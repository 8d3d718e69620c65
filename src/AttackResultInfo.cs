/*
 * Records the outcome of one hit on one victim. Init copies the attack info's flags, victim and
 * skill script, derives the ignore-defense and ignore-element flags, and resets the damage,
 * life-steal, shield and bonus fields that other code writes afterward. ReflectionReset reuses the
 * record for a reflected hit: the attack info is reset for the new attacker and the hit type
 * starts as Reflection. attackerInfo and ResistType read through the current attack info, so they
 * change whenever that info does, and Clear drops the references until the next Init.
 */
using UnityEngine;
using GDS_Skill = GDS_ClientDefine.GDS_Skill;


public class AttackResultInfo
{
    public AttackResultInfo()
    {
    }


    // attack info & target
    public AttackInfoBase curAttackInfo { get; private set; }

    public Actor victim { get; private set; }
    public bool isCounterCasting { get; private set; }

    public bool isIgnoreDefense { get; private set; }

    public bool isIgnoreElement { get; private set; }

    public bool isSkipElementPenalty { get; private set; }

    public GDS_Skill skillScript { get; private set; }

    public bool isFromSpecialSkill { get; private set; }

    public float specialSkillPower { get; private set; }

    /// <summary>
    /// Returns the attacker snapshot only while the attack info is set and reports itself valid;
    /// otherwise null, which IsValidAttacker treats as no attacker.
    /// </summary>
    public ActorLastStat attackerInfo
    {
        get
        {
            if (null != curAttackInfo && curAttackInfo.IsValidInfo())
            {
                return curAttackInfo.attackerInfo;
            }

            return null;
        }

    }


    // results
    public HitType hitType;
    /// <summary>
    /// Result fields are public and left for other code to write; Init and ReflectionReset zero
    /// them first.
    /// </summary>
    public int finalDamage;
    public int stoleLife;

    public bool isChangedShieldEnergy;


    // victim info
    public int victim_finalAbsorb;
    public int elementBonusDamage;
    public int elementBonusReduction;
    public int positionBonusDamage;
    public int positionBonusReduction;


    public bool isFirstHit { get; private set; }

    public bool isSingleTargetDamage { get; private set; }

    public bool isFromPassiveProc { get; private set; }


    
    public int attakerMaxHP { get; private set; }




    public ResistType ResistType
    {
        get
        {
            if (null != curAttackInfo)
            {
                return curAttackInfo.ResistType;
            }

            return ResistType.None;
        }
    }


    public void Init(AttackInfoBase _attackInfo, Actor _victim, bool _isCounterCasting, GDS_Skill _skillScript)
    {
        curAttackInfo = _attackInfo;

        victim = _victim;
        isCounterCasting = _isCounterCasting;
        skillScript = _skillScript;
        isFromSpecialSkill = _attackInfo.isFromSpecialSkill;
        specialSkillPower = _attackInfo.specialSkillPower;
        // skillScript is assigned just above, so these helpers see the new script; calling them
        // earlier would read the previous hit's script.
        isIgnoreDefense = GetIgnoreDefense();
        isIgnoreElement = GetIgnoreElement();
        isSkipElementPenalty = _attackInfo.isSkipElementPenalty;

        isFirstHit = (null != _attackInfo) ? _attackInfo.isFirstHit : false;

        isSingleTargetDamage = (null != _attackInfo) ? _attackInfo.isSingleTargetDamage : false;

        // When there is no attack info this defaults to true rather than false.
        isFromPassiveProc = (null != _attackInfo) ? _attackInfo.isFromPassiveProc : true;

        // Each hit starts as a Miss with zero damage and life steal until later steps write the
        // outcome.
        hitType = HitType.Miss;
        finalDamage = 0;
        stoleLife = 0;

        isChangedShieldEnergy = false;

        victim_finalAbsorb = _victim.actorAffect.ShieldEnergy;

        elementBonusDamage = 0;
        elementBonusReduction = 0;
        positionBonusDamage = 0;
        positionBonusReduction = 0;

        attakerMaxHP = _attackInfo.attackerMaxHP;
    }

    public void Clear()
    {
        curAttackInfo = null;
        victim = null;
        skillScript = null;
        isFromSpecialSkill = false;
        // Clear resets only the references, specialSkillPower and hitType, leaving the other flags
        // and results as they were; Init overwrites all of them.
        specialSkillPower = 1f;
        hitType = HitType.Miss;
    }


    public bool IsValidAttacker()
    {
        if (null != attackerInfo && attackerInfo.IsValidActor())
        {
            return true;
        }

        return false;
    }

    public bool IsValidVictim()
    {
        if (null != victim && victim.IsValidActor())
        {
            return true;
        }

        return false;
    }

    public bool IsValidNormalAttackType()
    {
        if (null != curAttackInfo && AttackType.Normal == curAttackInfo.actorAttackType)
        {
            return true;
        }

        return false;
    }

    public bool IsValidSkillAttackType()
    {
        // Any attack type other than Normal counts as a skill attack, so every non-null attack
        // info passes exactly one of these two checks, and both fail only without attack info.
        if (null != curAttackInfo && AttackType.Normal != curAttackInfo.actorAttackType)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Affect attack info always ignores defense; otherwise only a skill whose hit type is
    /// IgnoreDefense does. Example: a Skill attack with hit type IgnoreElement returns false here.
    /// </summary>
    bool GetIgnoreDefense()
    {
        if (curAttackInfo.attackInfoType == AttackInfoType.Affect)
        {
            return true;
        }

        if (null != skillScript)
        {
            if (GDE_SkillHitType.IgnoreDefense == skillScript.SkillHitType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Element is ignored only when a skill script exists, the info is a Skill or Projectile
    /// attack, and the hit type is IgnoreElement; an Affect attack with that hit type returns
    /// false.
    /// </summary>
    bool GetIgnoreElement()
    {
        if (null != skillScript)
        {
            if (curAttackInfo.attackInfoType == AttackInfoType.Skill || curAttackInfo.attackInfoType == AttackInfoType.Projectile)
            {
                if (GDE_SkillHitType.IgnoreElement == skillScript.SkillHitType)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void ReflectionReset(Actor attacker, Actor _victim)
    {
        // The reset runs first, so every value copied below is read from the attack info after it
        // has taken the new attacker.
        curAttackInfo.StealNReset(attacker);

        victim = _victim;
        isCounterCasting = false;
        // With the script cleared, GetIgnoreDefense can return true only for Affect info, and
        // GetIgnoreElement returns false for every reflected hit.
        skillScript = null;
        isFromSpecialSkill = curAttackInfo.isFromSpecialSkill;
        specialSkillPower = curAttackInfo.specialSkillPower;
        isIgnoreDefense = GetIgnoreDefense();
        isIgnoreElement = GetIgnoreElement();
        isSkipElementPenalty = curAttackInfo.isSkipElementPenalty;

        isFirstHit = (null != curAttackInfo) ? curAttackInfo.isFirstHit : false;

        isSingleTargetDamage = (null != curAttackInfo) ? curAttackInfo.isSingleTargetDamage : false;

        isFromPassiveProc = (null != curAttackInfo) ? curAttackInfo.isFromPassiveProc : true;

        // Reflection takes the place of the Miss that Init uses as the starting hit type.
        hitType = HitType.Reflection;
        finalDamage = 0;
        stoleLife = 0;

        isChangedShieldEnergy = false;

        victim_finalAbsorb = _victim.actorAffect.ShieldEnergy;

        elementBonusDamage = 0;
        elementBonusReduction = 0;
        positionBonusDamage = 0;
        positionBonusReduction = 0;

        attakerMaxHP = curAttackInfo.attackerMaxHP;
    }
}
