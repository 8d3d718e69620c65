/*
 * Converts EFFECT_ATTACH_TYPE values to their enum names and back, falling back to ONCE_POSITION,
 * with an error log in debug builds, when no key matches.
 */
using UnityEngine;


public struct EffectAttachType
{
    public static string TypeToString( EFFECT_ATTACH_TYPE eType )
    {
        return System.Enum.GetName( typeof( EFFECT_ATTACH_TYPE ), eType );
    }
    
    public static EFFECT_ATTACH_TYPE TypeToEnum( string sType )
    {
        // Matching uses Contains, so order settles overlaps: a string holding both "ONCE_POSITION"
        // and "ATTACH" maps to ONCE_POSITION.
        if ( sType.Contains( "ONCE_POSITION" ) ) { return EFFECT_ATTACH_TYPE.ONCE_POSITION; }
        if ( sType.Contains( "ATTACH" ) ) { return EFFECT_ATTACH_TYPE.ATTACH; }
        if ( sType.Contains( "UPDATE" ) ) { return EFFECT_ATTACH_TYPE.UPDATE; }

        if ( Debug.isDebugBuild )
        {
            Debug.LogError( "failed EffectAttachType string to EFFECT_ATTACH_TYPE. used: " + sType );
        }

        return EFFECT_ATTACH_TYPE.ONCE_POSITION;
    }
}
