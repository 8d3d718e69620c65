/*
 * Loads projectile definitions from binary TextAssets in the projectile info asset bundle and
 * caches each successful result by name. Load checks the cache first. On a miss,
 * LoadProjectileData reads a leading int32 version, and Load_Binary reads the base fields and then
 * every versioned block up to that version. SetData then turns the string fields into enum values.
 * Failed loads are not cached, so a later call with the same name tries the bundle again. A cached
 * name always returns the same ProjectileData object, so changes made by one caller are seen by
 * all.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class ProjectileDataLoader
{
    /// <summary>
    /// Set only while the binary is being parsed. The finally in LoadProjectileData resets it to
    /// null on success, failure and early return alike.
    /// </summary>
    static string load_projectile_name = null;

    /// <summary>
    /// Holds only data that passed the version check and a full parse without exceptions.
    /// </summary>
    private static Dictionary<string, ProjectileData> _cacheProjectileInfo = new Dictionary<string, ProjectileData>();
    
    public static PROJECTILE_LOAD_RESULT Load(string _projectileName, out ProjectileData _data)
    {
        // On a failed load the out value is still the newly created, possibly partly filled
        // object, not null, so callers must check the returned result.
        if (!_cacheProjectileInfo.TryGetValue(_projectileName, out _data))
        {
            _data = new ProjectileData();
            PROJECTILE_LOAD_RESULT result = LoadProjectileData(_projectileName, _data);
            if (result == PROJECTILE_LOAD_RESULT.Success)
            {
                // Add cannot collide with an existing key, because TryGetValue has just missed
                // this name.
                _cacheProjectileInfo.Add(_projectileName, _data);
            }
            else
            {
                // The warning is logged only in development builds; release builds fail silently.
                if (Debug.isDebugBuild == true)
                {
                    Debug.LogWarning("not found projectile save data! name: " + _projectileName);
                }
            }

            return result;
        }

        return PROJECTILE_LOAD_RESULT.Success;
    }

    private static void SetData(ProjectileData _data)
    {
        string sound_data = string.Empty;

        // The sound type is used only to derive the bundle type below. sSoundSyncBundleType comes
        // from the version 2 block, so older files pass its default value.
        SOUND_SYNC_BUNDLE_TYPE sound_type = SoundSyncBundleType.TypeToEnum(_data.info.sHitSoundName, _data.info.sSoundSyncBundleType, sound_data);

        _data.eFlyType = ProjectileFlyType.TypeToEnum(_data.info.sFlyType);
        _data.eShooterBoneType = BoneType.TypeToEnum(_data.info.sShooterBoneType);
        _data.eVictimBoneType = BoneType.TypeToEnum(_data.info.sVictimBoneType);
        _data.eSoundAssetBundleType = SoundSyncBundleType.GetAssetBundleType(sound_type);
    }

    /// <summary>
    /// Fields must be read in exactly the order they were written, because BinaryReader has no
    /// field markers. Strings are length-prefixed, and any misalignment shifts every later value.
    /// </summary>
    private static void Load_Binary(int readVer, BinaryReader binReader, ProjectileData _data)
    {
        _data.info.sHitEffectName = binReader.ReadString();
        _data.info.sHitSoundName = binReader.ReadString();
        _data.info.sFlyType = binReader.ReadString();
        _data.info.fFlySpeed = binReader.ReadSingle();
        _data.info.fRemoveDelayTime = binReader.ReadSingle();
        _data.info.sShooterBoneType = binReader.ReadString();
        _data.info.vShooterOffsetPos.x = binReader.ReadSingle();
        _data.info.vShooterOffsetPos.y = binReader.ReadSingle();
        _data.info.vShooterOffsetPos.z = binReader.ReadSingle();
        _data.info.sVictimBoneType = binReader.ReadString();
        _data.info.vVictimOffsetPos.x = binReader.ReadSingle();
        _data.info.vVictimOffsetPos.y = binReader.ReadSingle();
        _data.info.vVictimOffsetPos.z = binReader.ReadSingle();
        _data.info.isTargetForword = binReader.ReadBoolean();
        
        // The blocks are cumulative and ordered: a version 4 file carries the blocks for versions
        // 2, 3 and 4 in turn. Fields in blocks above readVer keep the values of the fresh
        // ProjectileData.
        if (readVer >= 2)
        {
            Read_Ver_2(binReader, _data);
        }

        if (readVer >= 3)
        {
            Read_Ver_3(binReader, _data);
        }

        if (readVer >= 4)
        {
            Read_Ver_4(binReader, _data);
        }

        if (readVer >= 5)
        {
            Read_Ver_5(binReader, _data);
        }

        // Runs last because it reads the string fields filled by both the base section and the
        // version 2 block.
        SetData(_data);
    }

    private static void Read_Ver_2(BinaryReader binReader, ProjectileData _data)
    {
        _data.info.sSoundSyncBundleType = binReader.ReadString();
        _data.info.vEffectOffsetPos.x = binReader.ReadSingle();
        _data.info.vEffectOffsetPos.y = binReader.ReadSingle();
        _data.info.vEffectOffsetPos.z = binReader.ReadSingle();
        _data.info.vEffectOffsetRot.x = binReader.ReadSingle();
        _data.info.vEffectOffsetRot.y = binReader.ReadSingle();
        _data.info.vEffectOffsetRot.z = binReader.ReadSingle();
    }

    private static void Read_Ver_3(BinaryReader binReader, ProjectileData _data)
    {
        // ProjectileDuplicator uses copy_count as the number of extra shots and copy_time_range as
        // the total span they are spread over.
        _data.info.copy_count = binReader.ReadInt32();
        _data.info.copy_time_range = binReader.ReadSingle();
        _data.info.copy_place_range.x = binReader.ReadSingle();
        _data.info.copy_place_range.y = binReader.ReadSingle();
        _data.info.copy_place_range.z = binReader.ReadSingle();
    }

    private static void Read_Ver_4(BinaryReader binReader, ProjectileData _data)
    {
        _data.info.sHitEffectName_second = binReader.ReadString();
        _data.info.vEffectOffsetPos_second.x = binReader.ReadSingle();
        _data.info.vEffectOffsetPos_second.y = binReader.ReadSingle();
        _data.info.vEffectOffsetPos_second.z = binReader.ReadSingle();
        _data.info.vEffectOffsetRot_second.x = binReader.ReadSingle();
        _data.info.vEffectOffsetRot_second.y = binReader.ReadSingle();
        _data.info.vEffectOffsetRot_second.z = binReader.ReadSingle();
    }

    private static void Read_Ver_5(BinaryReader binReader, ProjectileData _data)
    {
        _data.info.fHitEffectDontAdjustmentPosition = binReader.ReadSingle();
        _data.info.fHitEffectDontAdjustmentPosition_second = binReader.ReadSingle();
    }

    /// <summary>
    /// ProjectileInfoData 번들의 &lt;name&gt; 바이너리를 읽는다: 버전(int) 뒤에 투사체 정보.
    /// </summary>
    private static PROJECTILE_LOAD_RESULT LoadProjectileData(string _projectileName, ProjectileData _data)
    {
        // A null or empty name is reported as a missing file, without touching the bundle.
        if (string.IsNullOrEmpty(_projectileName))
            return PROJECTILE_LOAD_RESULT.NotFoundProjectileFile;

        TextAsset asset = AssetBundleManager.Load(AssetBundlePath.PROJECTILE_INFO + "/" + _projectileName, typeof(TextAsset)).asset as TextAsset;
        if (null == asset || null == asset.bytes)
            return PROJECTILE_LOAD_RESULT.NotFoundProjectileFile;
        // Fewer than 4 bytes cannot hold the int32 version header.
        if (asset.bytes.Length < 4)
            return PROJECTILE_LOAD_RESULT.Failed_Small_FileSize;

        load_projectile_name = _projectileName;
        try
        {
            using (BinaryReader binReader = new BinaryReader(new MemoryStream(asset.bytes)))
            {
                int readVer = binReader.ReadInt32();
                // Files newer than the supported version are rejected. Older ones load, and their
                // missing blocks stay at default values. Returning inside using still disposes the
                // reader and runs the finally.
                if (readVer > PROJECTILE_DATA_VERSION.ver)
                    return PROJECTILE_LOAD_RESULT.Failed_OverVersion;

                Load_Binary(readVer, binReader, _data);
            }
        }
        catch (System.Exception)
        {
            // Any exception, such as EndOfStreamException from a truncated file, becomes
            // Failed_CrashBinary. Fields read before the exception remain in _data.
            return PROJECTILE_LOAD_RESULT.Failed_CrashBinary;
        }
        finally
        {
            load_projectile_name = null;
        }
        return PROJECTILE_LOAD_RESULT.Success;
    }
}
