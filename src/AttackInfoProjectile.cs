/*
 * Attack info for a projectile hit. It holds the main victim, a copied list of all victims and,
 * for skill projectiles, the skill script and power. Init checks the attacker, victim and event
 * before CommonInit and stores the projectile fields only after it succeeds. isProjectileOfSkill
 * is true whenever a skill script was given, and validity rests only on the main victim still
 * being valid.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------------

public class AttackInfoProjectile : AttackInfoBase
{
	public AttackInfoProjectile()
	{
	}

	//---------------------------------------------------------

    public Actor victim { get; private set; }

    /// <summary>
    /// The same list object lives for the whole instance; it is refilled, never replaced.
    /// </summary>
    private List<Actor> _victimList = new List<Actor>();
    public List<Actor> victimList
    {
        get { return _victimList; }
    }

    public bool isProjectileOfSkill
    {
        get { return (null != skillScript); }
    }

    public GDS_ClientDefine.GDS_Skill skillScript { get; private set; }
    public float skillPower { get; private set; }

	public bool Init(
		Actor		 		_attacker         , Actor _victim, List<Actor> _victims, AttackType _eAttackType,
        int                 _totalHitCount    , bool _isFirstHit, bool _isSingleTargetDamage, bool _isFromPassiveProc,
        bool _isFromSpecialSkill, float _specialSkillPower,
		AnimEvent			_animEvent        ,
		GDS_ClientDefine.GDS_Skill		_skillScript      , float _skillPower
		)
	{
        if (null == _attacker)
            return false;
        if (!_attacker.IsValidActor())
            return false;

        if (null == _victim)
            return false;
		if ( !_victim.IsValidActor() )
            return false;

		if (_animEvent == null)
            return false;

        // The attacker's special background effect flag is passed as the skip-element-penalty
        // argument.
        if (!CommonInit(
            AttackInfoType.Projectile,
            _eAttackType,
            _attacker,
            // Skill...
            _totalHitCount, _isFirstHit, _isSingleTargetDamage,
            _isFromPassiveProc,
            _attacker.isShowingSpecialBGEffect,
            _isFromSpecialSkill, _specialSkillPower,
            _animEvent,
            // Constant...
            _attacker.actorScript.IconPath
            ))
        {
			return false;
		}


        victim = _victim;
        // Entries are copied, so later changes to the caller's list do not reach this info; a null
        // list leaves it empty.
        SetTargetList(_victims);
        skillScript = _skillScript;
		skillPower = _skillPower;

		return true;
	}

    private void SetTargetList(List<Actor> _targetList)
    {
        victimList.Clear();
        if (null != _targetList)
        {
            int targetCnt = _targetList.Count;
            for (int i = 0; i < targetCnt; ++i)
                victimList.Add(_targetList[i]);
        }
    }

    //---------------------------------------------------------

	public override void Clear()
	{
		CommonClear();

        victim = null;
        victimList.Clear();
		skillScript = null;
		// Power returns to 1 so a reused instance does not scale by an old skill's power.
		skillPower = 1f;
	}

    public override bool IsValidInfo()
    {
        if (null != victim)
            return victim.IsValidActor();
        return false;
    }
}

//------------------------------------------------------------------------
