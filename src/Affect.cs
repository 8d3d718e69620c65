using UnityEngine;
using GDS_ClientDefine;

public partial class Affect
{
	public AttackInfoAffect attackInfo;
	private Actor owner;
	public AffectBone effect;
	public FireEffectInfo fireInfo;

	private float _remainDurationTime;
	private float _elapseTime;         // 활성 시간 

	private SkillDOT skillDot;        // 도트 데미지

	public Abil_of_affect_ability abil;
	public int _shield_energy;
	public int _shield_max;

	private bool _isReservedRemove;

	private float _resistCCReduction;

	private static uint uLastSerialID = 0;
	/// <summary>
	/// Pre-increments, so the first ID after InitSerialID is 1. The counter is shared by all Affect
	/// instances.
	/// </summary>
	private static uint GetLastSerialID()
	{
		return uLastSerialID = ++uLastSerialID;
	}
	public static void InitSerialID()
	{
		uLastSerialID = 0;
	}
	public uint SerialID { get; private set; }

	public GDS_Skill fired_skill_script { get; private set; }
	public GDS_SkillAffect affect_script { get; private set; }

	/// <summary>
	/// With no attackInfo, this and isFromPassiveProc both report true.
	/// </summary>
	public bool isSingleTargetDamage
	{
		get { return ((null != attackInfo) ? attackInfo.isSingleTargetDamage : true); }
	}

	public bool isFromPassiveProc
	{
		get { return ((null != attackInfo) ? attackInfo.isFromPassiveProc : true); }
	}

	~Affect()
	{
		Release();
	}

	public float remainDurationTime
	{
		get { return _remainDurationTime; }
	}

	public string AttckerIconPath
	{
		get { return (null != attackInfo) ? attackInfo.attackerIconPath : string.Empty; }
	}

	public void SetReservedRemove()
	{
		_isReservedRemove = true;
	}

	// 도트 & HOT 처리 & 시간 차감
	public void Update(float _delta_time)
	{
        if (null == owner)
        {
            return;
        }

		// While the owner is paused, time runs at 5%: a 0.1 s frame advances the affect by 0.005
		// s.
		float deltaTime = _delta_time;
		if (owner.isPause)
		{
			deltaTime *= 0.05f;
		}

		if (_isReservedRemove) { return; }

		// Time stops once the duration reaches zero, so _elapseTime then holds the total active
		// time.
		if (_remainDurationTime > 0.0f)
		{
			_remainDurationTime -= deltaTime;
			_elapseTime += deltaTime; // 활성 시간 
		}

        // Called every frame, also after the duration has ended, which is when the time bomb goes
        // off.
        if (skillDot != null)
        {
            skillDot.Fire(_elapseTime, _remainDurationTime);
        }

        if (null != effect)
        {
            effect.Update_Impl(deltaTime);
        }
	}

    public void SetPause(bool pause)
    {
        if (null != effect)
        {
            effect.SetPause(pause);
        }
    }

    /// <summary>
    /// Checks run in order: pending removal, missing script, a spent non-absolute shield, hit-count
    /// shields that ignore time, then the duration.
    /// </summary>
    public bool IsAlive()
    {
        if (_isReservedRemove)
        {
            return false;
        }

		if (affect_script == null) { return false; }

        if (Helper_Affect.IsShieldAffect(affect_script) 
            && !Helper_Affect.IsAbsoluteShield(affect_script) && 0 >= _shield_energy)
        {
            return false;
        }

        if (GDE_ConditionType.Shield_All_HitCount == affect_script.AffectConditionType)
        {
            return true;
        }

        return _remainDurationTime > 0;
    }

    public int GetMaxShield()
    {
        if (Helper_Affect.IsShieldAffect(affect_script))
        {
            return _shield_max;
        }

        return 0;
    } 
}
