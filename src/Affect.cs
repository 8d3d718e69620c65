/*
 * Holds one status effect on an actor. Init copies the attack info, shortens crowd-control
 * duration by the actor's resistance, and creates a damage- or heal-over-time ticker and a
 * bone-attached visual. Each Update advances remaining and elapsed time, lets the ticker decide
 * whether to hit, and drives the visual. IsAlive combines a removal flag, shield energy, a
 * hit-count condition and remaining time, and Release tears down the ticker, the visual and the
 * attack info. Serial IDs come from a static counter shared by all affects.
 */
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
	private static uint GetLastSerialID()
	{
		// Pre-increment, so the first ID handed out after InitSerialID is 1.
		return uLastSerialID = ++uLastSerialID;
	}
	public static void InitSerialID()
	{
		uLastSerialID = 0;
	}
	public uint SerialID { get; private set; }

	public GDS_Skill fired_skill_script { get; private set; }
	public GDS_SkillAffect affect_script { get; private set; }

	public bool isSingleTargetDamage
	{
		// Both this and isFromPassiveProc default to true once attackInfo has been cleared by
		// Release or a failed Init.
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

		float deltaTime = _delta_time;
		// A paused owner keeps time running at 5%: a 0.1 s frame advances the affect by 0.005 s.
		if (owner.isPause)
		{
			deltaTime *= 0.05f;
		}

		// An affect reserved for removal stops aging, ticking and updating its visual.
		if (_isReservedRemove) { return; }

		// Time moves only while duration remains, so elapsed time freezes at expiry while the
		// ticker below is still handed both values.
		if (_remainDurationTime > 0.0f)
		{
			_remainDurationTime -= deltaTime;
			_elapseTime += deltaTime; // 활성 시간 
		}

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

    public bool IsAlive()
    {
        if (_isReservedRemove)
        {
            return false;
        }

		if (affect_script == null) { return false; }

        // A non-absolute shield ends as soon as its energy is spent, even with time left.
        if (Helper_Affect.IsShieldAffect(affect_script) 
            && !Helper_Affect.IsAbsoluteShield(affect_script) && 0 >= _shield_energy)
        {
            return false;
        }

        // Hit-count shields ignore the timer and stay alive until removal or spent energy ends
        // them.
        if (GDE_ConditionType.Shield_All_HitCount == affect_script.AffectConditionType)
        {
            return true;
        }

        return _remainDurationTime > 0;
    }

    /// <summary>
    /// 어펙트 생성: 공격 정보를 복사하고, CC 감소 능력치만큼 CC 지속시간을 줄이며, 도트와 본 이펙트를 만든다.
    /// </summary>
    public bool Init(Actor _owner, AttackInfoBase _attackInfo, GDS_Skill _skill_script, GDS_SkillAffect _affect_script)
    {
        owner = _owner;
        fired_skill_script = _skill_script;
        affect_script = _affect_script;

        // Created before validation so the failure path can hand it to Release for clearing.
        attackInfo = new AttackInfoAffect();
        if (null == owner || null == _affect_script || false == attackInfo.Init(_attackInfo, _owner, _skill_script, _affect_script))
        {
            Release();
            return false;
        }

        // Only a successful Init consumes a serial ID.
        SerialID = GetLastSerialID();
        _isReservedRemove = false;
        _elapseTime = 0f;
        _shield_energy = 0;
        _shield_max = 0;

        // CC 감소(%)만큼 CC 지속시간이 줄어든다. 30 이면 5초가 3.5초.
        _resistCCReduction = 0f;
        float duration = _affect_script.Duration;
        if (Helper_Affect.IsCondition_CC(_affect_script))
        {
            _resistCCReduction = GameCalculation.GetRatioResistCCReduction(owner.actorStatus.basicStat, owner.actorStatus.abil);
            // Clamp01 keeps the factor within 0..1: a reduction of 120 gives a duration of 0
            // rather than a negative one, and a negative reduction cannot stretch it past the
            // sheet value.
            duration *= Mathf.Clamp01(1f - _resistCCReduction * 0.01f);
        }
        _remainDurationTime = duration;

        // Null for affects that are neither a time bomb nor over-time damage or healing; Update
        // then skips ticking.
        skillDot = DOTCreator.Create(attackInfo, owner);

        if (false == string.IsNullOrEmpty(_affect_script.EffectName))
        {
            GameObject effectObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT_AFFECT + "/" + _affect_script.EffectName);
            // If the loaded object has no AffectBone, effect stays null and fireInfo is not
            // filled.
            effect = (null != effectObject) ? effectObject.GetComponent<AffectBone>() : null;
            if (null != effect)
            {
                BONE_TYPE boneType = effect.GetBoneType();
                fireInfo = FireEffectInfo.GetInfo(_affect_script.EffectName, boneType, effect.IsInheritParentScale,
                    effect.eEffectAttachType, effect.eEffectForeardType, Vector3.zero, Vector3.zero, effect.fAdjustmentPosition,
                    owner.actorScript.ActorRadius, owner.actorScript.ModelScale);
                // The visual starts in the owner's current pause state, attached to the bone the
                // effect itself asks for.
                effect.Init(owner.actorTransform, owner.actorModel.GetBone(boneType), owner.actorModel.multipleScale, owner.isPause, ref fireInfo);
            }
        }
        return true;
    }

    /// <summary>
    /// 도트, 이펙트, 공격 정보를 정리한다. 여러 번 불려도 안전하다.
    /// </summary>
    public void Release()
    {
        // Each member is nulled after cleanup, so a second call finds nothing left to release.
        if (null != skillDot)
        {
            skillDot.Release();
            skillDot = null;
        }

        if (null != effect)
        {
            if (null != effect.gameObject)
                Object.Destroy(effect.gameObject);
            effect = null;
        }

        if (null != attackInfo)
        {
            attackInfo.Clear();
            attackInfo = null;
        }

        abil = null;
        owner = null;
    }

    public int GetMaxShield()
    {
        // Non-shield affects report 0 whatever _shield_max holds.
        if (Helper_Affect.IsShieldAffect(affect_script))
        {
            return _shield_max;
        }

        return 0;
    } 
}
