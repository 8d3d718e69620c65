/*
 * Loads projectile settings by name from binary assets in an asset bundle and keeps each
 * successful result in a static cache, so later requests for that name skip the read. Load checks
 * the cache and calls LoadBinary on a miss. LoadBinary switches the shared load_data_type to
 * Binary, reads the version and passes the reader to Load_ReadData. Load_ReadData fills the info
 * fields in file order, adds the version-gated fields and lets SetData derive enum values from the
 * strings it read. The typed Read overloads and refJSONValue take their source from
 * load_data_type, which LoadBinary restores in a finally block.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public partial class ProjectileIntegratedDataLoader
{
    private enum LoadDataType
    {
        Binary,
        Json
    }

    /// <summary>
    /// Starts as Json; LoadBinary sets Binary only while one read runs and then restores the
    /// earlier value.
    /// </summary>
    private static LoadDataType load_data_type = LoadDataType.Json;

    /// <summary>
    /// Keyed by projectile name. Only successful loads are added, so a name that fails is read
    /// again on every request.
    /// </summary>
    private static Dictionary<string, ProjectileData> _cacheProjectileInfo = new Dictionary<string, ProjectileData>();

    public static PROJECTILE_LOAD_RESULT Load(string _projectileName, out ProjectileData _data)
    {
        // A null name makes TryGetValue throw ArgumentNullException; an empty name misses the
        // cache, and LoadBinary returns NotFoundProjectileFile for it.
        if (_cacheProjectileInfo.TryGetValue(_projectileName, out _data) == false)
        {
            // On failure, _data still comes back as this object, possibly partly filled, together
            // with the failure code.
            _data = new ProjectileData();

            PROJECTILE_LOAD_RESULT _result = LoadBinary(_projectileName, _data);
            if (_result == PROJECTILE_LOAD_RESULT.Success)
                _cacheProjectileInfo.Add(_projectileName, _data);
            else
            {
                if(Debug.isDebugBuild) Debug.LogWarning("not found projectile save data! name: " + _projectileName);
            }
            return _result;
        }

        return PROJECTILE_LOAD_RESULT.Success;
    }

    // [ Version, 1 ]
    static private void Load_ReadData(int readVer, BinaryReader binReader, JSONNode JsonNode, ProjectileData _data)
    {
        // 투사체 공통
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.HIT_EFFECT_NAME), ref _data.info.sHitEffectName);
        // The field order here must match the bytes written for the base version; each string is
        // length-prefixed and each Vector3 is three floats.
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.HIT_SOUND_NAME), ref _data.info.sHitSoundName);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.FLY_TYPE), ref _data.info.sFlyType);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.FLY_SPEED), ref _data.info.fFlySpeed);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.REMOVE_DELAY_TIME), ref _data.info.fRemoveDelayTime);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.SHOOTER_BONE_TYPE), ref _data.info.sShooterBoneType);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.SHOOTER_OFFESET_POS), ref _data.info.vShooterOffsetPos);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.VICTIM_BONE_TYPE), ref _data.info.sVictimBoneType);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.VICTIME_OFFSET_POS), ref _data.info.vVictimOffsetPos);
        Read(binReader, refJSONValue(JsonNode, JsonSyncKey.Projectile.TARGET_FORWORD), ref _data.info.isTargetForword);
        // The version blocks are cumulative, so a version 3 file reads the base fields, then the
        // version 2 and version 3 fields. SetData must come last because it converts the strings
        // just read.
        if (2 <= readVer) Read_Ver_2(binReader, JsonNode, _data);
        if (3 <= readVer) Read_Ver_3(binReader, JsonNode, _data);
        if (4 <= readVer) Read_Ver_4(binReader, JsonNode, _data);
        if (5 <= readVer) Read_Ver_5(binReader, JsonNode, _data);
        SetData(_data);
    }
    // [ Version, 2 ]
    static private void Read_Ver_2(BinaryReader binReader, JSONNode item, ProjectileData _data)
    {
        // Each Read_Ver_N reads only what version N appended. Adding a version needs a new method
        // and a new gate after the last one in Load_ReadData.
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.SOUND_SYNC_BUNDLE_TYPE), ref _data.info.sSoundSyncBundleType);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.EFFECT_OFFESET_POS), ref _data.info.vEffectOffsetPos);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.EFFECT_OFFESET_ROT), ref _data.info.vEffectOffsetRot);
    }
    // [ Version, 3 ]
    static private void Read_Ver_3(BinaryReader binReader, JSONNode item, ProjectileData _data)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.COPY_COUNT), ref _data.info.copy_count);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.COPY_TIME_RANGE), ref _data.info.copy_time_range);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.COPY_PLACE_RANGE), ref _data.info.copy_place_range);
    }
    // [ Version, 4 ]
    static private void Read_Ver_4(BinaryReader binReader, JSONNode item, ProjectileData _data)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.HIT_EFFECT_NAME_SECOUND), ref _data.info.sHitEffectName_second);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.EFFECT_OFFSET_POS_SECOND), ref _data.info.vEffectOffsetPos_second);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.EFFECT_OFFSET_ROT_SECOUND), ref _data.info.vEffectOffsetRot_second);
    }
    // [ Version, 5 ]
    static private void Read_Ver_5(BinaryReader binReader, JSONNode item, ProjectileData _data)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.HIT_EFFECT_DONT_ADJUSTMENT_POS), ref _data.info.fHitEffectDontAdjustmentPosition);
        Read(binReader, refJSONValue(item, JsonSyncKey.Projectile.HIT_EFFECT_DONT_ADJUSTMENT_POS_SECOND), ref _data.info.fHitEffectDontAdjustmentPosition_second);
    }
    static private void SetData(ProjectileData _data)
    {
        string _sAnimState = string.Empty;                  // 현재 의미 없는 값.
        // Picks the sound sync bundle type from the hit sound name, the bundle type string and an
        // empty state string, then maps it to the asset bundle type stored on _data.
        SOUND_SYNC_BUNDLE_TYPE _sound_bundle_sync = SoundSyncBundleType.TypeToEnum(_data.info.sHitSoundName, _data.info.sSoundSyncBundleType, _sAnimState);
        // The fly type and bone type strings stay in info; only their enum forms are added here.
        _data.eFlyType = ProjectileFlyType.TypeToEnum(_data.info.sFlyType);
        _data.eShooterBoneType = BoneType.TypeToEnum(_data.info.sShooterBoneType);
        _data.eVictimBoneType = BoneType.TypeToEnum(_data.info.sVictimBoneType);
        _data.eSoundAssetBundleType = SoundSyncBundleType.GetAssetBundleType(_sound_bundle_sync);
    }

    /// <summary>v-safe</summary>
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref int ReadData)
    {
        // Binary consumes the next four bytes; Json parses the node's string, and the Parse calls
        // in these overloads throw on text that does not fit the type.
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = binReader.ReadInt32(); break;
            case LoadDataType.Json: ReadData = int.Parse(jsonNode); break;
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref float ReadData)
    {
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = binReader.ReadSingle(); break;
            case LoadDataType.Json: ReadData = float.Parse(jsonNode); break;
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref bool ReadData)
    {
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = binReader.ReadBoolean(); break;
            case LoadDataType.Json: ReadData = bool.Parse(jsonNode); break;
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref string ReadData)
    {
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = SetStringNormalize(binReader.ReadString()); break;
            case LoadDataType.Json: ReadData = SetStringNormalize(jsonNode); break;
        }
    }

    // 벡터와 컬러는 Json과 Binary를 구분할 때 되돌아 가는 코드가 있어서 switch 사용하지 않음
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref Vector3 ReadData)
    {
        // Binary reads three floats; Json expects text such as (0, 1.2, 0) for StringToVector3.
        if (LoadDataType.Binary == load_data_type)
        {
            ReadData.x = binReader.ReadSingle();
            ReadData.y = binReader.ReadSingle();
            ReadData.z = binReader.ReadSingle();
        }
        else if(LoadDataType.Json == load_data_type)
        {
            ReadData = StringToVector3(jsonNode);
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref Color ReadData)
    {
        if(LoadDataType.Binary == load_data_type)
        {
            ReadData.r = binReader.ReadSingle();
            ReadData.g = binReader.ReadSingle();
            ReadData.b = binReader.ReadSingle();
            ReadData.a = binReader.ReadSingle();
        }
        else if (LoadDataType.Json == load_data_type)
        {
            // An unparseable color string leaves ReadData unchanged.
            Color _outData = Color.clear;
            if (ColorUtility.TryParseHtmlString(jsonNode, out _outData))
                ReadData = _outData;
        }
    }

    private static string SetStringNormalize(string _str)
    {
        // A null input becomes empty and all double quotes are stripped, so string fields never
        // come back null.
        if (_str != null)
        {
            string _outStr = _str;
            if (_outStr.Contains("\""))
                _outStr = _outStr.Replace("\"", string.Empty);
            return _outStr;
        }
        else return string.Empty;
    }
    private static Vector3 StringToVector3(string _strVector3)
    {
        // (0, 1.2, 0) loses its parentheses, splits into three parts and yields x 0, y 1.2, z 0;
        // fewer than three parts throws.
        _strVector3 = _strVector3.Replace("(", string.Empty);
        _strVector3 = _strVector3.Replace(")", string.Empty);
        string[] _cvtData = _strVector3.Split(new char[] { ',' });
        return new Vector3(float.Parse(_cvtData[0]), float.Parse(_cvtData[1]), float.Parse(_cvtData[2]));
    }

    private static JSONNode refJSONValue(JSONNode rootNode, string nodeKey)
    {
        // Outside Json mode, or with no root node, this returns null; the Binary branches of the
        // Read overloads ignore the node.
        if (load_data_type == LoadDataType.Json && null != rootNode)
        {
            return rootNode[nodeKey];
        }
        else return null;
    }

    /// <summary>
    /// Set to the projectile name while LoadBinary runs, and reset to null when it finishes.
    /// </summary>
    private static string load_projectile_name;

    /// <summary>
    /// ProjectileInfoData 번들의 &lt;name&gt; 바이너리를 읽는다: 버전(int) 뒤에 투사체 정보.
    /// </summary>
    static private PROJECTILE_LOAD_RESULT LoadBinary(string _projectileName, ProjectileData _data)
    {
        // Null or empty names stop here without touching the asset bundle.
        if (string.IsNullOrEmpty(_projectileName))
            return PROJECTILE_LOAD_RESULT.NotFoundProjectileFile;

        TextAsset asset = AssetBundleManager.Load(AssetBundlePath.PROJECTILE_INFO + "/" + _projectileName, typeof(TextAsset)).asset as TextAsset;
        if (null == asset || null == asset.bytes)
            return PROJECTILE_LOAD_RESULT.NotFoundProjectileFile;
        // Four bytes hold only the Int32 version. A four-byte file with an accepted version passes
        // this check, but the first ReadString in Load_ReadData hits the end of the stream, so the
        // result is Failed_CrashBinary.
        if (asset.bytes.Length < 4)
            return PROJECTILE_LOAD_RESULT.Failed_Small_FileSize;

        // Saving and restoring the mode keeps this read from changing what later Read calls see.
        // The finally runs on every return and on any exception.
        LoadDataType before = load_data_type;
        load_data_type = LoadDataType.Binary;
        load_projectile_name = _projectileName;
        try
        {
            using (BinaryReader binReader = new BinaryReader(new MemoryStream(asset.bytes)))
            {
                int readVer = binReader.ReadInt32();
                // Files newer than PROJECTILE_DATA_VERSION.ver are refused; older files supply the
                // readVer that gates their fields.
                if (readVer > PROJECTILE_DATA_VERSION.ver)
                    return PROJECTILE_LOAD_RESULT.Failed_OverVersion;

                Load_ReadData(readVer, binReader, null, _data);
            }
        }
        catch (System.Exception)
        {
            // Any exception while reading, a short file included, becomes Failed_CrashBinary, and
            // Load then leaves the name out of the cache.
            return PROJECTILE_LOAD_RESULT.Failed_CrashBinary;
        }
        finally
        {
            load_data_type = before;
            load_projectile_name = null;
        }
        return PROJECTILE_LOAD_RESULT.Success;
    }
}
