/*
 * Turns an affect's attack info into a ticker that the owning affect drives each frame with its
 * elapsed and remaining time. DOTCreator picks the variant from the affect's condition: a time
 * bomb hits once the duration has run out, while damage- or heal-over-time affects tick every
 * interval seconds. Both variants send the hit through AttackProcessor.ExecuteDOTAttack with the
 * heal flag worked out in Init, and do nothing once the victim or attack info stops being valid.
 */
using UnityEngine;

/// <summary> 지속 데미지 생성자 </summary>
public class DOTCreator
{
    public static SkillDOT Create(AttackInfoAffect _attack_info, Actor _victim)
    {
        if (null == _attack_info) { return null; }
        if (null == _victim) { return null; }
        if (false == _victim.IsValidActor()) { return null; }

        SkillDOT newDot = null;

        GDS_ClientDefine.GDS_SkillAffect affectScript = _attack_info.affectScript;
        if (null != affectScript)
        {
            // Time bombs are checked first, so that condition wins over any DOT or HOT
            // classification; any other affect gets no ticker.
            if (GDE_ConditionType.TimeBomb == affectScript.AffectConditionType)
            {
                newDot = new SkillDOT_TimeBomb();
            }
            else if (Helper_Affect.IsDOTAffect(affectScript) || Helper_Affect.IsHOTAffect(affectScript))
            {
                newDot = new SkillDOT_Normal();
            }
        }
        
        if (null != newDot)
        {
            // The victim is the actor the affect sits on and becomes the ticker's owner.
            newDot.Init(_attack_info, _victim);
        }

        return newDot;
    }
}

public abstract class SkillDOT
{
    protected Actor owner;
    protected AttackInfoAffect attackInfo;
	protected bool isHOT;       // Heal Over Time

    protected int interval = 1;

    protected SkillDOT()
    {
    }

    public virtual void Init(AttackInfoAffect _attack_info, Actor _victim)
    {
        owner = _victim;
        attackInfo = _attack_info;

        if (false == IsValid())
        {
            // Clearing both references makes IsValid fail, so Fire does nothing for a ticker whose
            // Init failed.
            Release();
            return;
        }

        // Rounded up and floored at 1 second: 2.3 becomes 3, and 0 or a negative value becomes 1.
        interval = Mathf.CeilToInt(attackInfo.affectScript.AffectConditionParam2);
        if (interval < 1) { interval = 1; }

		isHOT = Helper_Affect.IsHOTAffect(_attack_info.affectScript);
    }

    public virtual void Release()
    {
        owner = null;
        attackInfo = null;
    }

    public bool IsValid()
    {
        if (null == owner) { return false; }
        if (false == owner.IsValidActor()) { return false; }
        if (null == attackInfo) { return false; }
        if (false == attackInfo.IsValidInfo()) { return false; }

        return true;
    }

    public void Fire(float _elapse_time, float _remain_duration)
    {
        if (IsValid())
        {
            Check(_elapse_time, _remain_duration);
        }
    }

    // 데미지 발생 시간 검사
    protected virtual void Check(float _elapse_time, float _remain_duration)
    {
    }
}


/// <summary>
/// 일정 간격 카운트 해서 데미지 처리[지속 데미지]
/// </summary>
public class SkillDOT_Normal : SkillDOT
{
    private int fired_dot_count = 0;

    public SkillDOT_Normal()
    {
    }

    protected override void Check(float _elapse_time, float _remain_duration)
    {
        // Counts whole intervals elapsed and fires at most one tick per call, so boundaries
        // skipped by a long frame are paid on later calls. With interval 2, elapsed 4.1 and none
        // fired yet, times is 2: one tick now, one on the next call.
        int times = (int)(_elapse_time / interval);
        if (times > fired_dot_count)
        {
            ++fired_dot_count;

            AttackProcessor.ExecuteDOTAttack(attackInfo, owner, this.isHOT, false);
        }
    }
}

/// <summary>
/// 지속시간 만료후 데미지
/// </summary>
public class SkillDOT_TimeBomb : SkillDOT
{
    public SkillDOT_TimeBomb()
    {
    }

    protected override void Check(float _elapse_time, float _remain_duration)
    {
        // Hits on every call where remaining duration is zero or below, along with a fixed effect
        // and sound on the owner.
        if (_remain_duration <= 0)
        {
            owner.actorEffect.OnFireEffect(FireEffectInfo.GetInfo("explosion_hit_01_red", BONE_TYPE.Bip001_Spine, true, EFFECT_ATTACH_TYPE.ONCE_POSITION, EFFECT_FORWARD_TYPE.TEAM, Vector3.zero, Vector3.zero, 1f, owner.actorScript.ActorRadius, owner.actorScript.ModelScale));
            owner.actorSound.OnFireSound(FireSoundInfo.GetInfo(AssetBundleType.SoundCommon, "m_explosion_normal_small01", owner.actorScript.Bundle));

            AttackProcessor.ExecuteDOTAttack(attackInfo, owner, this.isHOT, false);
        }
    }
}
