/*
 * Projectile definition data: an info record plus enum fields for fly type, shooter and victim
 * bones and the sound bundle. Clamp helpers cover the tunable values, and there is a reset to
 * defaults and a field-by-field copy. ProjectileFlyType maps fly-type names to enum values by
 * exact match. PROJECTILE_DATA_VERSION holds the version number as a static field that can be
 * changed at run time.
 */
using System;
using UnityEngine;


public struct PROJECTILE_DATA_VERSION
{
    public static int ver = 5;    // when version up add to PolProtocolModel.LBS.xml
}


public struct ProjectileFlyType
{
    public static string TypeToString(PROJECTILE_FLY_TYPE eType)
    {
        return System.Enum.GetName(typeof(PROJECTILE_FLY_TYPE), eType);
    }

    /// <summary>
    /// Uses exact Equals rather than Contains, so "DIRECT" and "DIRECT_PENETRATION" cannot be
    /// confused. Any other string, including a change in case, logs in debug builds and falls back
    /// to DIRECT.
    /// </summary>
    public static PROJECTILE_FLY_TYPE TypeToEnum(string sType)
    {
        if (sType.Equals("DIRECT")) { return PROJECTILE_FLY_TYPE.DIRECT; }
        if (sType.Equals("DIRECT_PENETRATION")) { return PROJECTILE_FLY_TYPE.DIRECT_PENETRATION; }
        if (sType.Equals("BEZIER")) { return PROJECTILE_FLY_TYPE.BEZIER; }
        if (sType.Equals("TOP_DOWN")) { return PROJECTILE_FLY_TYPE.TOP_DOWN; }
        if (sType.Equals("STEPPING_TARGET")) { return PROJECTILE_FLY_TYPE.STEPPING_TARGET; }

        if (Debug.isDebugBuild)
        {
            Debug.LogError("failed ProjectileFlyType string to PROJECTILE_FLY_TYPE. used: " + sType);
        }

        return PROJECTILE_FLY_TYPE.DIRECT;
    }
}

/// <summary>
/// LookAt 실패를 방지하고, EffectInfo와 같은 Struct 형으로 만들기 위해 struct 에서 Class로 변경
/// 기존 스크립트 세이브 데이터가 문제되지 않도록 PROJECTILE_DATA_VERSION를 통하여 버전 관리
/// </summary>
public class ProjectileData
{
    public ProjectileSaveInfo   info;
    
    public PROJECTILE_FLY_TYPE  eFlyType;
    public BONE_TYPE            eShooterBoneType;
    public BONE_TYPE            eVictimBoneType;
    public AssetBundleType      eSoundAssetBundleType;



    /// <summary>
    /// Each clamp helper passes its value to ExtendMath.Clamp with fixed bounds, here 1 and 40 for
    /// fly speed.
    /// </summary>
    public static float ClampFlySpeed(float fSpeed)
    {
        return ExtendMath.Clamp(fSpeed, 1f, 40f);
    }

    public static float ClampRemoveDelay(float _delay)
    {
        return ExtendMath.Clamp(_delay, 0f, 0.5f);
    }

    public static int ClampCopyCount(int _count)
    {
        return ExtendMath.Clamp(_count, 0, 5);
    }

    public static float ClampCopyTimeRange(float _range)
    {
        return ExtendMath.Clamp(_range, 0.1f, 1f);
    }

    /// <summary>
    /// Only x and z are bounded, x between 0 and 5 and z between 0 and 10; y is always 0 in the
    /// result, whatever the input.
    /// </summary>
    public static Vector3 ClampCopyPlaceRange(Vector3 _src)
    {
        Vector3 v = Vector3.one;
        v.x = ExtendMath.Clamp(_src.x, 0f, 5f);
        v.z = ExtendMath.Clamp(_src.z, 0f, 10f);
        v.y = 0f;
        return v;
    }

    /// <summary>
    /// Resets a data object to defaults and ignores a null argument. The fly-type and bone strings
    /// are written from the enum fields set just above, so the string and enum forms agree after
    /// the reset.
    /// </summary>
    public static void ClearProjectileData(ProjectileData data)
    {
        if (null != data)
        {
            data.eFlyType = PROJECTILE_FLY_TYPE.DIRECT;
            data.eShooterBoneType = BONE_TYPE.Bip001_Footsteps;
            data.eVictimBoneType = BONE_TYPE.Bip001_Spine;
            data.eSoundAssetBundleType = AssetBundleType.SoundCommon;

            data.info.sHitEffectName = string.Empty;
            data.info.vEffectOffsetPos = Vector3.zero;
            data.info.vEffectOffsetRot = Vector3.zero;
            data.info.fHitEffectDontAdjustmentPosition = Helper_AnimEvent.ClampAdjustmentPosition(1f);

            data.info.sHitEffectName_second = string.Empty;
            data.info.vEffectOffsetPos_second = Vector3.zero;
            data.info.vEffectOffsetRot_second = Vector3.zero;
            data.info.fHitEffectDontAdjustmentPosition_second = Helper_AnimEvent.ClampAdjustmentPosition(1f);

            data.info.sHitSoundName = string.Empty;
            data.info.sFlyType = ProjectileFlyType.TypeToString(data.eFlyType);
            data.info.fFlySpeed = 5;
            data.info.fRemoveDelayTime = 0.1f;

            data.info.sShooterBoneType = BoneType.TypeToString(data.eShooterBoneType);
            data.info.vShooterOffsetPos = Vector3.zero;

            data.info.sVictimBoneType = BoneType.TypeToString(data.eVictimBoneType);
            data.info.vVictimOffsetPos = Vector3.zero;

            data.info.isTargetForword = false;

            data.info.sSoundSyncBundleType = SoundSyncBundleType.TypeToString(SOUND_SYNC_BUNDLE_TYPE.Common);

            // The copy defaults go through the same clamp helpers, so they stay inside the ranges
            // those helpers enforce.
            data.info.copy_count = ClampCopyCount(0);
            data.info.copy_time_range = ClampCopyTimeRange(0.5f);
            data.info.copy_place_range = ClampCopyPlaceRange(Vector3.one);
        }
    }

    /// <summary>
    /// Copies every field that ClearProjectileData resets, enums and info alike; neither argument
    /// is checked, so both must be non-null.
    /// </summary>
    public static void CopyTo(ProjectileData src, ProjectileData dst)
    {
        // Values are copied as they are, without the clamp helpers, so an out-of-range source
        // stays out of range in the copy.
        dst.eFlyType = src.eFlyType;
        dst.eShooterBoneType = src.eShooterBoneType;
        dst.eVictimBoneType = src.eVictimBoneType;
        dst.eSoundAssetBundleType = src.eSoundAssetBundleType;

        dst.info.sHitEffectName = src.info.sHitEffectName;
        dst.info.sHitEffectName_second = src.info.sHitEffectName_second;
        dst.info.fHitEffectDontAdjustmentPosition = src.info.fHitEffectDontAdjustmentPosition;
        dst.info.sHitSoundName = src.info.sHitSoundName;
        dst.info.vEffectOffsetPos = src.info.vEffectOffsetPos;
        dst.info.vEffectOffsetRot = src.info.vEffectOffsetRot;

        dst.info.vEffectOffsetPos_second = src.info.vEffectOffsetPos_second;
        dst.info.vEffectOffsetRot_second = src.info.vEffectOffsetRot_second;
        dst.info.fHitEffectDontAdjustmentPosition_second = src.info.fHitEffectDontAdjustmentPosition_second;

        dst.info.sFlyType = src.info.sFlyType;
        dst.info.fFlySpeed = src.info.fFlySpeed;
        dst.info.fRemoveDelayTime = src.info.fRemoveDelayTime;


        dst.info.sShooterBoneType = src.info.sShooterBoneType;
        dst.info.vShooterOffsetPos = src.info.vShooterOffsetPos;

        dst.info.sVictimBoneType = src.info.sVictimBoneType;
        dst.info.vVictimOffsetPos = src.info.vVictimOffsetPos;

        dst.info.isTargetForword = src.info.isTargetForword;

        dst.info.sSoundSyncBundleType = src.info.sSoundSyncBundleType;

        dst.info.copy_count = src.info.copy_count;
        dst.info.copy_time_range = src.info.copy_time_range;
        dst.info.copy_place_range = src.info.copy_place_range;

    }

}
