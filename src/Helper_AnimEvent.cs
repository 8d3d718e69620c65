/*
 * Resets and rebuilds animation event records. A save-info block holds the editable values as
 * strings and numbers, and SetSaveInfo copies that block into an AnimEvent while parsing each
 * string into the enum fields the event keeps. Clearing writes defaults first and then runs
 * SetSaveInfo, so the parsed enums agree with the reset strings. The clamp helpers bound each
 * tunable screen-effect and offset value, and the defaults pass through them too. Two utilities
 * cut a name at its first parenthesis and zero an event counter table.
 */
using UnityEngine;

public class Helper_AnimEvent
{
    public static void ClearAnimEvent( string charName, AnimEvent animEvent )
    {
        // A null event is ignored. Otherwise the info is reset in place and re-applied with the
        // IDLE state, so the event's cached enums match the defaults.
        if (null == animEvent)
            return;

        ClearAnimEventSaveInfo( ref animEvent.info );

        SetSaveInfo(charName, animEvent, ANIM_STATE.IDLE, ref animEvent.info);

    }

    public static void ClearAnimEventSaveInfo( ref AnimEventSaveInfo info )
    {
        info.sAnimState                     = string.Empty;
        info.timeTotal                      = 0.0f;
        info.timeHit                        = 0.0f;

        // Enum defaults are stored as strings through each TypeToString helper because SetSaveInfo
        // later parses these strings back with TypeToEnum.
        info.sEventType                     = AnimEventType.TypeToString(ANIMEVENT_TYPE.EFFECT);
        info.sEffectName                    = string.Empty;
        info.vEffectOffsetPos               = Vector3.zero;
        info.vEffectOffsetRot               = Vector3.zero;
        info.sEffectAttachType              = EffectAttachType.TypeToString(EFFECT_ATTACH_TYPE.ONCE_POSITION);
        info.sEffectForwardType             = EffectForwardType.TypeToString(EFFECT_FORWARD_TYPE.ACTOR);
        // Clamping keeps the default inside -1..3, and 1.0 passes through unchanged.
        info.fAdjustmentPosition            = ClampAdjustmentPosition(1.0f);
        info.sSoundName                     = string.Empty;
        info.sBoneType                      = BoneType.TypeToString( BONE_TYPE.Bip001_Footsteps );
        info.isInheritOwnerScale            = true;
        info.sProjectileName                = string.Empty;
        info.fActorAlpha                    = 1.0f;
        info.sTeleportHitType               = TeleportHitType.TypeToString( TELEPORT_HIT_TYPE.ToOriginalPosition );
        info.vTeleportHitOffsetPos          = Vector3.zero;
        info.bDontMoveToOriginalPosition    = false;

        // SoundSyncBundle
        info.sSoundSyncBundleType           = SoundSyncBundleType.TypeToString(SOUND_SYNC_BUNDLE_TYPE.Actor);

        // 연출패키지(ScreenEffect) 연출 구간 변수
        info._scfx_time_execute_trans       = ClampScreenEffect_ExecuteTransTime( 0.2f );
        info._scfx_time_undo_trans          = ClampScreenEffect_UndoTransTime( 0.2f );
        info._scfx_time_keep                = ClampScreenEffect_KeepTime( 0.5f );
        info._scfx_move_target_bone_name    = BoneType.TypeToString( BONE_TYPE.Bip001_Spine );
        info._scfx_move_target_bone_offsetPos = Vector3.zero;
        // The camera-move bone offset defaults to one unit along x, not to zero.
        info._scfx_move_target_bone_offsetPos.x = 1.0f;
        info._scfx_move_to_target           = false;
        info._scfx_zoom_size                = ClampScreenEffect_ZoomSize( 1.5f );
        // The clamp caps shake power at 0.5, so the requested 1.0 becomes a default of 0.5.
        info._scfx_shake_power              = ClampScreenEffect_ShakePoer( 1.0f );
        info._scfx_dark_intensity           = ClampScreenEffect_DarkIntensity( 0.1f );
        info._scfx_color                    = Color.black;
        info._scfx_speed                    = ClampScreenEffect_Speed( 1.0f );
        info._scfx_bg_effect_name           = string.Empty;
        info._scfx_bg_effect_offsetPos      = Vector3.zero;
    }

    public static void SetSaveInfo( string charName, AnimEvent animEvent, ANIM_STATE eAnimState, ref AnimEventSaveInfo info )
    {
        if (null == animEvent)
            return;

        string sEffectNameSoundName = string.Empty;

        // 사운드 싱크 번들 타입.
        SOUND_SYNC_BUNDLE_TYPE eSoundSyncBundleType = SoundSyncBundleType.TypeToEnum(info.sSoundName, info.sSoundSyncBundleType, sEffectNameSoundName);

        // The info block is stored first, then each string field is parsed into its enum cache.
        // Changing a string in info without calling this again leaves those enums out of step.
        animEvent.info                      = info;
        animEvent.eAnimState                = eAnimState;
        animEvent.eEventType                = AnimEventType.TypeToEnum(info.sEventType);
        animEvent.eBoneType                 = BoneType.TypeToEnum(info.sBoneType);
        animEvent.eEffectAttachType         = EffectAttachType.TypeToEnum(info.sEffectAttachType);
        animEvent.eEffectForwardType        = EffectForwardType.TypeToEnum(info.sEffectForwardType);
        animEvent.eTeleportHitType          = TeleportHitType.TypeToEnum(info.sTeleportHitType);

        animEvent.eSoundAssetBundleType     = SoundSyncBundleType.GetAssetBundleType(eSoundSyncBundleType);

        // 연출패키지(ScreenEffect) 연출 구간 변수
        animEvent.eCameraMoveBone           = BoneType.TypeToEnum( info._scfx_move_target_bone_name );
    }

    public static string IgnoreCloneString( string _charName )
    {
        // Cuts the name at the first '(': "Archer(Clone)" gives "Archer", a name without '(' is
        // returned whole, and a name starting with '(' gives an empty string.
        int index = _charName.IndexOf( '(' );
        return ( index < 0 ) ? _charName : _charName.Substring( 0, index );
    }

    public static void ClearEventCount(ref int[,] _EventCount)
    {
        // Only a 12 by 13 block is cleared. The array must be at least that large or the loop
        // throws, and any cells beyond the block keep their values.
        int iMaxStateCount = 12;
        int iMaxEventCount = 13;

        for (int i = 0; i < iMaxStateCount; ++i)
            for (int j = 0; j < iMaxEventCount; ++j)
                _EventCount[i, j] = 0;
    }

    // 순간이동-타격-오프셋 위치
    public static float ClampTeleportHitOffset( float fSpeed ) { return ExtendMath.Clamp( fSpeed, 0.0f, 3.0f ); }

    // 화면연출-변형까지 걸리는 시간
    public static float ClampScreenEffect_ExecuteTransTime( float time ) { return ExtendMath.Clamp( time, 0.0f, 1.0f ); }

    // 화면연출-원래상태로 돌아가는 시간
    public static float ClampScreenEffect_UndoTransTime( float time ) { return ExtendMath.Clamp( time, 0.0f, 1.0f ); }

    // 화면연출-변형 상태 유지시간
    public static float ClampScreenEffect_KeepTime( float time ) { return ExtendMath.Clamp( time, 0.0f, 3.0f ); }

    // 화면연출-확대 정도
    public static float ClampScreenEffect_ZoomSize( float factor ) { return ExtendMath.Clamp( factor, -3.0f, 3.0f ); }

    // 화면연출-흔들림 강도
    public static float ClampScreenEffect_ShakePoer( float factor ) { return ExtendMath.Clamp( factor, 0.0f, 0.5f ); }

    // 화면연출-암전 강도
    public static float ClampScreenEffect_DarkIntensity( float factor ) { return ExtendMath.Clamp( factor, 0.0f, 1.0f ); }

    // 화면연출-속도 강도
    public static float ClampScreenEffect_Speed( float factor ) { return ExtendMath.Clamp( factor, 0.1f, 5.0f ); }

    //Clmap - 보정 강도
    public static float ClampAdjustmentPosition( float _offset ) { return ExtendMath.Clamp( _offset, -1.0f, 3.0f ); }
}
