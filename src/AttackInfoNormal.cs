/*
 * Attack info for a plain hit. Init runs CommonInit as a Normal attack, then requires the attacker
 * to have a valid action target and an animation event. The hit counts as single-target only when
 * totalHitCount is 1, and the element penalty is skipped while the attacker shows the special
 * background effect.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------

public class AttackInfoNormal : AttackInfoBase
{
	public AttackInfoNormal()
	{
	}

	//---------------------------------------------------------

	public bool Init(Actor _attacker, int _totalHitCount, bool _isFirstHit, AnimEvent _animEvent)
	{
        string attackerIconPath = string.Empty;
        if (null != _attacker)
            attackerIconPath = _attacker.actorScript.IconPath;
        if (!CommonInit(
            AttackInfoType.Normal, AttackType.Normal, _attacker,
            _totalHitCount, _isFirstHit, (_totalHitCount == 1), false, 
            (null != _attacker && _attacker.isShowingSpecialBGEffect), false, 1.0f, _animEvent, attackerIconPath))
        {
            return false;
		}

		// These checks run after CommonInit has written the fields, so a false result can still
		// leave the instance filled.
		if (null == _attacker.actionTarget )
            return false;
		if ( !_attacker.actionTarget.IsValidActor() )
            return false;

		if (_animEvent == null)
            return false;

		return true;
	}

    //---------------------------------------------------------

	public override void Clear() 
	{
		CommonClear();
	}

    public override bool IsValidInfo()
    {
        // Validity depends only on the attacker snapshot, not on the target or the animation
        // event.
        if (null != _attackerInfo && _attackerInfo.IsValidActor())
            return true;
        return false;
    }
}

//------------------------------------------------------------------------
