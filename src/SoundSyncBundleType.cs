/*
 * Maps sound sync bundle names to SOUND_SYNC_BUNDLE_TYPE, and those values to asset bundle types,
 * with Common and SoundCommon as the fallbacks.
 */
using UnityEngine;


public struct SoundSyncBundleType
{
    public static string TypeToString( SOUND_SYNC_BUNDLE_TYPE eType )
    {
        return System.Enum.GetName( typeof( SOUND_SYNC_BUNDLE_TYPE ), eType );
    }

    /// <summary>
    /// The type is parsed only when a sound name is present; with no sound name the result is
    /// Common and nothing is logged. With a sound name but an empty or unmatched type, debug builds
    /// log the type and debugDesc, then Common is returned.
    /// </summary>
    public static SOUND_SYNC_BUNDLE_TYPE TypeToEnum( string soundName, string sType, string debugDesc )
    {
        if ( !string.IsNullOrEmpty( soundName ) )
        {
            if ( !string.IsNullOrEmpty( sType ) )
            {
                if ( sType.Contains( "Common" ) ) { return SOUND_SYNC_BUNDLE_TYPE.Common; }
                if ( sType.Contains( "Actor" ) ) { return SOUND_SYNC_BUNDLE_TYPE.Actor; }
                if ( sType.Contains( "Voice" ) ) { return SOUND_SYNC_BUNDLE_TYPE.Voice; }
            }

            if ( Debug.isDebugBuild )
            {
                Debug.LogError( "failed SoundSyncBundleType string to SOUND_SYNC_BUNDLE_TYPE. used: " + sType + "(" + debugDesc + ")" );
            }
        }

        return SOUND_SYNC_BUNDLE_TYPE.Common;
    }

    /// <summary>
    /// Each of the three sync types maps to its own sound bundle; any other value falls out of the
    /// switch to SoundCommon.
    /// </summary>
    public static AssetBundleType GetAssetBundleType( SOUND_SYNC_BUNDLE_TYPE eType )
    {
        switch ( eType )
        {
            case SOUND_SYNC_BUNDLE_TYPE.Common:             return AssetBundleType.SoundCommon;
            case SOUND_SYNC_BUNDLE_TYPE.Actor:              return AssetBundleType.SoundActor;
            case SOUND_SYNC_BUNDLE_TYPE.Voice:              return AssetBundleType.SoundVoice;
        }

        return AssetBundleType.SoundCommon;
    }
}
