/*
 * Attack info for a skill affect. The first Init copies the common fields from an existing attack
 * info and stores the skill and affect scripts. The second Init builds a Normal attack for an
 * owner from the affect script alone. IsValidInfo needs both scripts, and the owner-only Init does
 * not set skillScript.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------

public class AttackInfoAffect : AttackInfoBase
{
	public AttackInfoAffect()
	{
	}

	//---------------------------------------------------------

	public GDS_ClientDefine.GDS_Skill skillScript { get; private set; }
	public GDS_ClientDefine.GDS_SkillAffect affectScript { get; private set; }

	public bool Init ( AttackInfoBase _attackInfo, Actor _victim, GDS_ClientDefine.GDS_Skill _skill_script, GDS_ClientDefine.GDS_SkillAffect _affect_script )
	{
		// All checks run before any field is written; _victim is not used.
		if (_attackInfo == null)
            return false;
        
        if ( !_attackInfo.IsValidInfo() )
            return false;
		
		if (_affect_script == null)
            return false;
		
		// When CommonInit fails, the scripts are not assigned and keep their earlier values.
		if ( !CommonInit(
            AttackInfoType.Affect,
            _attackInfo.actorAttackType,
            _attackInfo.attacker,
            // Skill...
            _attackInfo.totalHitCount, _attackInfo.isFirstHit, _attackInfo.isSingleTargetDamage,
            _attackInfo.isFromPassiveProc,
            _attackInfo.isSkipElementPenalty,
            _attackInfo.isFromSpecialSkill, _attackInfo.specialSkillPower,
            _attackInfo.animEvent,
            // Constant...
            _attackInfo.attackerIconPath
            ))
        {
			return false;
		}

        skillScript = _skill_script;
		affectScript = _affect_script;

		return true;
	}

	public bool Init(Actor _owner, GDS_ClientDefine.GDS_SkillAffect _affect_script)
	{
		// The affect script is assigned before CommonInit, so it stays set even when that call
		// returns false; the arguments give one hit, not first, not single target, no passive
		// proc, power 1 and no animation event.
		affectScript = _affect_script;
        return CommonInit(
            AttackInfoType.Normal, AttackType.Normal, _owner, 1, false, false, false,
            _owner.isShowingSpecialBGEffect, false, 1.0f, null, _owner.actorScript.IconPath);
    }

	//---------------------------------------------------------

	public override void Clear()
	{
		CommonClear();

		skillScript = null;
		affectScript = null;
	}

    public override bool IsValidInfo()
    {
        if (null != skillScript && null != affectScript)
            return true;
        return false;
    }

    /// <summary>
    /// This hides the base method rather than overriding it, so the owner check applies only when
    /// called through an AttackInfoAffect reference.
    /// </summary>
    public void StealNReset(Actor owner)
    {
        if (null != owner && owner.IsValidActor())
        {
            base.StealNReset(owner);
        }
    }
}

//------------------------------------------------------------------------
