/*
 * Maps the four action names Attack and Skill1 to Skill3 to ANIM_STATE values and back. Matching
 * is exact and case-sensitive: an unknown name gives ANIM_STATE.END, and any other state gives an
 * empty string.
 */
using UnityEngine;
using ProtoDefine.GameProtocol;

public class Helper_Animation
{
    public static ANIM_STATE ConvertAnimState( string action_type )
    {
        switch( action_type )
        {
        case "Attack"       : return ANIM_STATE.ATTACK;
        case "Skill1"       : return ANIM_STATE.SKILL_1;
        case "Skill2"       : return ANIM_STATE.SKILL_2;
        case "Skill3"       : return ANIM_STATE.SKILL_3;
        }

        return ANIM_STATE.END;
    }

    public static string ConvertAnimState( ANIM_STATE anim_state )
    {
        switch( anim_state )
        {
        case ANIM_STATE.ATTACK        : return "Attack";
        case ANIM_STATE.SKILL_1       : return "Skill1";
        case ANIM_STATE.SKILL_2       : return "Skill2";
        case ANIM_STATE.SKILL_3       : return "Skill3";
        }

        return string.Empty;
    }

}
