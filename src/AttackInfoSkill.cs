/*
 * Attack info for a skill. Init needs a non-empty target list and a skill script, and derives the
 * attack type and the single-target flag from the script. After CommonInit it copies the targets,
 * stores the skill and its power, and sets the counter flag. IsValidInfo requires a valid attacker
 * snapshot, a skill script and at least one victim.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------------

public class AttackInfoSkill : AttackInfoBase
{
	public AttackInfoSkill()
	{
	}

	//---------------------------------------------------------

    private List<Actor> _victimList = new List<Actor>();
    public List<Actor> victimList
    {
        get { return _victimList; }
    }

    public GDS_ClientDefine.GDS_Skill skillScript { get; private set; }
    public float skillPower { get; private set; }

	public bool isCounterSkill { get; private set; }

    public bool Init(
		Actor			  _attacker, List<Actor> _targets, GDS_ClientDefine.GDS_Skill _skill_script,
        int               _totalHitCount, bool _isFirstHit,
        bool _isFromPassiveProc, bool _isFromSpecialSkill, float _specialSkillPower,
		AnimEvent		  _animEvent)
	{
		if (_targets == null)
            return false;
		// An empty target list fails before anything is written.
		if (_targets.Count <= 0)
            return false;

		//--------

        if (_skill_script == null)
            return false;
		
        // Auto skills count as auto; every other skill type is active.
        AttackType attackType = (_skill_script.SkillType == GDE_SkillType.Auto) ? AttackType.AutoSkill : AttackType.ActiveSkill;
        string attackerIconPath = string.Empty;
        if (null != _attacker)
            attackerIconPath = _attacker.actorScript.IconPath;
        // Single-target is taken from MultiFireCount, not from the target count: a value of 1
        // gives true, and 3 gives false even with one target.
        if (!CommonInit(
            AttackInfoType.Skill,
            attackType,
            _attacker,
            // Skill...
            _totalHitCount,
            _isFirstHit, _skill_script.MultiFireCount == 1,
            _isFromPassiveProc,
            null != _attacker && _attacker.isShowingSpecialBGEffect,
            _isFromSpecialSkill, _specialSkillPower,
            _animEvent,
            // Constant...
            attackerIconPath
            ))
        {
			return false;
		}

        // Entries are copied into the instance's own list, replacing any earlier victims.
        SetTargetList(_targets);
        skillScript = _skill_script;
		skillPower = _skill_script.SkillPower;
		// Counter skill requires both a passive-proc skill and the attacker's counter flag.
		isCounterSkill = (_skill_script.SkillType == GDE_SkillType.PassiveProc && _attacker.actorSkill.CounterSkill);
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

		victimList.Clear();
		skillScript = null;
		// isCounterSkill is not reset here and keeps its last value until the next Init.
		skillPower  = 1f;
	}

    public override bool IsValidInfo()
    {
        if (attackerInfo.IsValidActor() && null != skillScript && 0 < victimList.Count)
            return true;
        return false;
    }
}

//------------------------------------------------------------------------
