/*
 * Classifies skill affects for battle logic by testing their affect type, their condition type
 * and, for shields, a condition parameter. Most checks take the data-sheet affect record and
 * return false on null. The Affect overloads first require the affect, its fired skill record and
 * its affect record to be present, then weigh whether the fired skill targets the caster or
 * enemies. Several checks are built from others: the DoT, heal and bomb record checks reuse their
 * enum versions, and HasCounterAffect reuses the mesmerization list.
 */
using UnityEngine;
using ProtoDefine.GameProtocol;

public class Helper_Affect
{
    public static bool IsBadCondition( GDE_AffectType _type )
    {
        // Bad types are DoT, CC, Debuff and TimeBomb, while IsGoodAffect covers Heal, Shield and
        // Buff. A type in neither set returns false from both.
        if (    GDE_AffectType.DoT       == _type
            ||  GDE_AffectType.CC        == _type
            ||  GDE_AffectType.Debuff    == _type
            ||  GDE_AffectType.TimeBomb  == _type )
            return true;

        return false;
    }

    public static bool IsCondition_CC( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if (    null                  != affect_script
            &&  GDE_AffectType.CC == affect_script.AffectType )
        {
            return true;
        }

        return false;
    }

    public static bool IsCC_Of( GDE_ConditionType eConditionType, GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        // Matches on the condition type alone and never checks that the affect type is CC, so pair
        // it with IsCondition_CC when only CC affects should count.
        if ( null != affect_script
            && affect_script.AffectConditionType == eConditionType )
        {
            return true;
        }

        return false;
    }


    public static bool IsShieldAffect( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if (    null                  != affect_script
            &&  GDE_AffectType.Shield == affect_script.AffectType )
        {
            return true;
        }

        return false;
    }

    public static bool IsMesmerizationTypeCondition( GDE_ConditionType eConditionType )
    {
        // Nine CC conditions that take a target out of action. CC_Silence is not among them and is
        // added separately in HasCounterAffect.
        if (    GDE_ConditionType.CC_Stun            == eConditionType
            ||  GDE_ConditionType.CC_Airborne        == eConditionType
            ||  GDE_ConditionType.CC_Sleep           == eConditionType
            ||  GDE_ConditionType.CC_Polymorph       == eConditionType
            ||  GDE_ConditionType.CC_Stone           == eConditionType
            ||  GDE_ConditionType.CC_Stun_Push       == eConditionType
            ||  GDE_ConditionType.CC_Stun_Pull       == eConditionType
            ||  GDE_ConditionType.CC_Stun_Loc_Mov    == eConditionType
            ||  GDE_ConditionType.CC_Freezing        == eConditionType )
            return true;
        return false;
    }

    public static bool HasCounterAffect( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if( null != affect_script )
        {
            // A counter affect is any mesmerizing condition or silence. A null record returns
            // false.
            if( IsMesmerizationTypeCondition( affect_script.AffectConditionType ) )
                return true;

            if( GDE_ConditionType.CC_Silence == affect_script.AffectConditionType )
                return true;
        }

        return false;
    }

    public static bool IsBuffAffect( Affect affect )
    {
        if (    null                                    != affect
            &&  null                                    != affect.fired_skill_script
            &&  null                                    != affect.affect_script
            &&  GDE_AffectType.Buff                     == affect.affect_script.AffectType )
        {
            // A Buff-type affect from a self-targeting skill always counts. Otherwise the fired
            // skill must not be an enemy-target skill as judged by
            // Helper_Skill.IsEnemyTargetSkill.
            if( true == affect.fired_skill_script.AffectSelfTarget )
            {
                return true;
            }
            else
            {
                if( false == Helper_Skill.IsEnemyTargetSkill( affect.fired_skill_script ) )
                    return true;
            }
        }

        return false;
    }

    public static bool IsDebuffAffect( GDS_ClientDefine.GDS_SkillAffect affectScript )
    {
        if (null != affectScript
            && GDE_AffectType.Debuff == affectScript.AffectType)
        {
            return true;
        }

        return false;
    }

    public static bool IsDebuffAffect( Affect affect )
    {
        if (null != affect
            && null != affect.fired_skill_script
            && null != affect.affect_script
            && IsDebuffAffect(affect.affect_script))
        {
            // Mirrors IsBuffAffect in reverse: a Debuff-type affect counts when its skill targets
            // the caster itself or is an enemy-target skill. A Debuff from any other skill returns
            // false.
            if (true == affect.fired_skill_script.AffectSelfTarget)
            {
                return true;
            }
            else
            {
                return Helper_Skill.IsEnemyTargetSkill(affect.fired_skill_script);
            }
        }

        return false;
    }

    public static bool IsSameConditionOf( Affect affect, GDE_ConditionType eConditionType )
    {
        if (    null                                    != affect
            &&  null                                    != affect.affect_script
            &&  eConditionType                          == affect.affect_script.AffectConditionType )
        {
            return true;
        }

        return false;
    }

    public static bool IsDOTAffect( GDE_AffectType _type )
    {
        return ( GDE_AffectType.DoT == _type );
    }

    public static bool IsHOTAffect( GDE_AffectType _type )
    {
        // HOT here means the Heal affect type.
        return ( GDE_AffectType.Heal == _type );
    }

    public static bool IsBombAffect( GDE_AffectType _type )
    {
        return ( GDE_AffectType.TimeBomb == _type );
    }

    public static bool IsDOTAffect( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if ( null != affect_script )
            return IsDOTAffect( affect_script.AffectType );

        return false;
    }

    public static bool IsHOTAffect( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if ( null != affect_script )
            return IsHOTAffect( affect_script.AffectType );

        return false;
    }

    public static bool IsBombAffect( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if ( null != affect_script )
            return IsBombAffect( affect_script.AffectType );

        return false;
    }

    public static bool IsAbsoluteShield( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        // An absolute shield is a Shield affect whose AffectConditionParam is exactly -1.0f.
        // Because the float is compared for equality, the sheet must hold that exact value.
        if ( null != affect_script && IsShieldAffect( affect_script ) && affect_script.AffectConditionParam == -1.0f)
            return true;

        return false;
    }

    public static bool IsAllShield( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if( null != affect_script )
        {
            // Switches on the condition type only, as the physical and magical checks below also
            // do, so the affect type is not required to be Shield here.
            switch( affect_script.AffectConditionType )
            {
            case GDE_ConditionType.Shield_All_ByMaxHP:
            case GDE_ConditionType.Shield_All_HitCount:
            case GDE_ConditionType.Shield_All_ByMyMaxhP:
            case GDE_ConditionType.Shield_All:
                return true;
            }
        }

        return false;
    }

    public static bool IsPhysicalShield( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if( null != affect_script )
        {
            switch( affect_script.AffectConditionType )
            {
            case GDE_ConditionType.Shield_Physic:
            case GDE_ConditionType.Shield_Physic_ByMyMaxhP:
                return true;
            }
        }

        return false;
    }

    public static bool IsMagicalShield( GDS_ClientDefine.GDS_SkillAffect affect_script )
    {
        if( null != affect_script )
        {
            switch( affect_script.AffectConditionType )
            {
            case GDE_ConditionType.Shield_Magic:
            case GDE_ConditionType.Shield_Magic_ByMyMaxhP:
                return true;
            }
        }

        return false;
    }

    public static bool IsDispellableAffect( Affect affect )
    {
        if( null != affect )
        {
            // Reads affect.affect_script without a null check, so a non-null affect must carry its
            // record. A null affect returns false.
            return IsCondition_Dispellable( affect.affect_script.AffectConditionType );
        }

        return false;
    }

    public static bool IsCondition_Dispellable( GDE_ConditionType _type )
    {
        switch( _type )
        {
        // Hit-count all-damage shields are the one condition that cannot be dispelled. Every other
        // condition, including any not listed, is dispellable.
        case GDE_ConditionType.Shield_All_HitCount:     return false;
        default                                         : return true;
        }
    }

    public static bool IsGoodAffect( GDE_AffectType _type )
    {
        if (   GDE_AffectType.Heal    == _type
            || GDE_AffectType.Shield  == _type
            || GDE_AffectType.Buff    == _type)
        {
            return true;
        }

        return false;
    }
}
