/*
 * Converts EFFECT_FORWARD_TYPE values to enum names and back, returning ACTOR, with a debug-build
 * error log, when no key matches.
 */
using UnityEngine;


public struct EffectForwardType
{
    public static string TypeToString( EFFECT_FORWARD_TYPE eType )
    {
        return System.Enum.GetName( typeof( EFFECT_FORWARD_TYPE ), eType );
    }
    
    public static EFFECT_FORWARD_TYPE TypeToEnum( string sType )
    {
        // Substring matching in this order means a string containing "ACTOR" wins even if it also
        // holds "PARENT" or "TEAM".
        if ( sType.Contains( "ACTOR" ) ) { return EFFECT_FORWARD_TYPE.ACTOR; }
        if ( sType.Contains( "PARENT" ) ) { return EFFECT_FORWARD_TYPE.PARENT; }
        if ( sType.Contains( "TEAM" ) ) { return EFFECT_FORWARD_TYPE.TEAM; }

        if ( Debug.isDebugBuild )
        {
            Debug.LogError( "failed EffectForwardType string to EFFECT_FORWARD_TYPE. used: " + sType );
        }

        return EFFECT_FORWARD_TYPE.ACTOR;
    }
}
