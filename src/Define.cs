/*
 * Converts between animation-state, bone, animation-event and teleport-hit enums and their string
 * names, and holds the data of one animation event. String-to-enum lookups that match by substring
 * test the more specific names first. Unmatched strings log an error in debug builds and fall back
 * to a fixed default. AnimEventType also groups the event types that sync attacks or screen
 * effects.
 */
using UnityEngine;

public struct AnimState
{
    public static string StateToString(ANIM_STATE eState)
    {
        return System.Enum.GetName(typeof(ANIM_STATE), eState);
    }

    public static ANIM_STATE StateToEnum(string sState)
    {
        // This is a substring match in order, so NORMAL_IDLE must come before IDLE, which it
        // contains; a name such as "SKILL_10" would also match SKILL_1.
        if (sState.Contains("NORMAL_IDLE"))
            return ANIM_STATE.NORMAL_IDLE;
        else if (sState.Contains("IDLE"))
            return ANIM_STATE.IDLE;
        else if (sState.Contains("RUN"))
            return ANIM_STATE.RUN;
        else if (sState.Contains("ATTACK"))
            return ANIM_STATE.ATTACK;
        else if (sState.Contains("STRUCK"))
            return ANIM_STATE.STRUCK;
        else if (sState.Contains("STUN"))
            return ANIM_STATE.STUN;
        else if (sState.Contains("VICTORY"))
            return ANIM_STATE.VICTORY;
        else if (sState.Contains("DEATH"))
            return ANIM_STATE.DEATH;
        else if (sState.Contains("SKILL_1"))
            return ANIM_STATE.SKILL_1;
        else if (sState.Contains("SKILL_2"))
            return ANIM_STATE.SKILL_2;
        else if (sState.Contains("SKILL_3"))
            return ANIM_STATE.SKILL_3;
        else if (sState.Contains("SPAWN"))
            return ANIM_STATE.SPAWN;

        if (Debug.isDebugBuild)
            Debug.LogError("failed AnimState string to ANIM_STATE. used: " + sState);

        // Unmatched names become IDLE.
        return ANIM_STATE.IDLE;
    }
}
public struct BoneType
{
    /// <summary>
    /// Every underscore is replaced, so L_Weapon_Tail becomes "L Weapon Tail".
    /// </summary>
    public static string TypeToString_ForFindBone(BONE_TYPE eType)
    {
        //Bone Find시 스페이스 사용을 원함 (Bip001 Spine)
        return System.Enum.GetName(typeof(BONE_TYPE), eType).Replace('_', ' ');
    }

    public static string TypeToString(BONE_TYPE eType)
    {
        return System.Enum.GetName(typeof(BONE_TYPE), eType);
    }

    /// <summary>
    /// Reverses TypeToString_ForFindBone by turning spaces back into underscores before the lookup.
    /// </summary>
    public static BONE_TYPE TypeToEnum_ForFindBone(string sType)
    {
        //Bone Find시 스페이스 사용을 원함 (Bip001 Spine)
        return TypeToEnum(sType.Replace(' ', '_'));
    }

    /// <summary>
    /// This is a substring match in order: Bip001_HeadTop is tested before Bip001_Head, which it
    /// contains. Unmatched names log an error in debug builds and become Bip001_Footsteps.
    /// </summary>
    public static BONE_TYPE TypeToEnum(string sType)
    {
        //foot steps
        if (sType.Contains("Bip001_Footsteps"))
            return BONE_TYPE.Bip001_Footsteps;
        else if (sType.Contains("Bip001_HeadTop"))
            return BONE_TYPE.Bip001_HeadTop;
        else if (sType.Contains("Bip001_Spine"))
            return BONE_TYPE.Bip001_Spine;
        else if (sType.Contains("Bip001_Head"))
            return BONE_TYPE.Bip001_Head;
        else if (sType.Contains("Bip001_L_Hand"))
            return BONE_TYPE.Bip001_L_Hand;
        else if (sType.Contains("Bip001_R_Hand"))
            return BONE_TYPE.Bip001_R_Hand;
        else if (sType.Contains("L_Weapon_Tail"))
            return BONE_TYPE.L_Weapon_Tail;
        else if (sType.Contains("R_Weapon_Tail"))
            return BONE_TYPE.R_Weapon_Tail;
        else if (sType.Contains("Locomotion"))
            return BONE_TYPE.Locomotion;
        else if (sType.Contains("Weapon_Enchant"))
            return BONE_TYPE.Weapon_Enchant;

        if (Debug.isDebugBuild)
            Debug.LogError("failed BoneType string to BONE_TYPE. used: " + sType);

        return BONE_TYPE.Bip001_Footsteps;
    }
}

//AnimEventInfo
public class AnimEvent
{
    public ANIM_STATE eAnimState;
    public AnimEventSaveInfo info;

    public ANIMEVENT_TYPE eEventType;
    public BONE_TYPE eBoneType;
    public EFFECT_ATTACH_TYPE eEffectAttachType;
    public EFFECT_FORWARD_TYPE eEffectForwardType;
	public TELEPORT_HIT_TYPE eTeleportHitType;
	public AssetBundleType eSoundAssetBundleType;
	public BONE_TYPE eCameraMoveBone;

    public AnimEvent()
    {
        // Every field is reset through Helper_AnimEvent.ClearAnimEvent, with an empty name.
        Helper_AnimEvent.ClearAnimEvent(string.Empty, this);
    }

    public static string EventTypeToString(AnimEvent sourceEvent)
    {
        return System.Enum.GetName(typeof(ANIMEVENT_TYPE), sourceEvent.eEventType);
    }
}
public struct AnimEventType
{
    public static string TypeToString(ANIMEVENT_TYPE eType)
    {
        return System.Enum.GetName(typeof(ANIMEVENT_TYPE), eType);
    }

    public static ANIMEVENT_TYPE TypeToEnum(string sType)
    {
        // Only exact defined names are parsed. Anything else logs an error in debug builds and
        // becomes EFFECT.
        if( ExtendUtility.IsDefinedEnum<ANIMEVENT_TYPE>(sType) ) {
            return ExtendUtility.ParseEnum<ANIMEVENT_TYPE>(sType, ANIMEVENT_TYPE.EFFECT);
        }

        if (Debug.isDebugBuild)
            Debug.LogError("failed AnimEventType string to ANIMEVENT_TYPE. used: " + sType);

        return ANIMEVENT_TYPE.EFFECT;
    }

    /// <summary>
    /// True for the event types that deliver a hit: HIT, TELEPORT_HIT and PROJECTILE.
    /// </summary>
    public static bool IsAttackSync(ANIMEVENT_TYPE eType)
    {
        switch (eType)
        {
            case ANIMEVENT_TYPE.HIT:
            case ANIMEVENT_TYPE.TELEPORT_HIT:
            case ANIMEVENT_TYPE.PROJECTILE:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True for the camera, game-speed and background-effect events.
    /// </summary>
    public static bool IsScreenEffectSync(ANIMEVENT_TYPE eType)
    {
        switch (eType)
        {
            case ANIMEVENT_TYPE.CAMERA_MOVE:
            case ANIMEVENT_TYPE.CAMERA_ZOOM:
            case ANIMEVENT_TYPE.CAMERA_SHAKE:
            case ANIMEVENT_TYPE.CAMERA_DARKCHANGE:
            case ANIMEVENT_TYPE.CAMERA_COLORCHANGE:
            case ANIMEVENT_TYPE.GAME_SPEED:
            case ANIMEVENT_TYPE.BG_EFFECT:
                return true;

            default:
                return false;
        }
    }
}

public struct TeleportHitType
{
	public static string TypeToString(TELEPORT_HIT_TYPE eType)
	{
		return System.Enum.GetName(typeof(TELEPORT_HIT_TYPE), eType);
	}
	public static TELEPORT_HIT_TYPE TypeToEnum(string sType)
	{
		// This is an exact, case-sensitive match, unlike the substring lookups above. Unknown
		// names fall back to ToOriginalPosition.
		if(sType.Equals("BeginTeleportHit"))
			return TELEPORT_HIT_TYPE.BeginTeleportHit;
		else if(sType.Equals("ToOriginalPosition"))
			return TELEPORT_HIT_TYPE.ToOriginalPosition;
		else if(sType.Equals("ToForwardOfTarget"))
			return TELEPORT_HIT_TYPE.ToForwardOfTarget;
		else if(sType.Equals("ToBackwardOfTarget"))
			return TELEPORT_HIT_TYPE.ToBackwardOfTarget;
		else if(sType.Equals("DontMoveOnlyAttack"))
			return TELEPORT_HIT_TYPE.DontMoveOnlyAttack;

		if (Debug.isDebugBuild)
			Debug.LogError("failed TeleportHitType string to TELEPORT_HIT_TYPE. used: " + sType);

		return TELEPORT_HIT_TYPE.ToOriginalPosition;
	}
}
