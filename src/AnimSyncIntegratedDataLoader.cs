/*
 * Loads per-character animation sync events from a binary asset in an asset bundle. It files them
 * into a caller-supplied dictionary of event lists keyed by animation state and counts each event
 * in a [state, event type] table. LoadBinSyncData stores the target dictionary, count table,
 * character name and data format in static fields through SetLoadInfo, then calls
 * LoadAnimationSaveInfo once per event. The typed Read overloads, refJSONValue and SetEventInfo
 * all read that shared state, and ClearLoadInfo resets it in a finally block. Each record is read
 * field by field in a fixed order, and fields added in later versions are read only when the
 * file's version number reaches them. ForceMakeSyncData instead builds default events from an
 * actor's skill setup without reading any file.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using SimpleJSON;

public partial class AnimSyncIntegratedDataLoader
{
    /// <summary>
    /// Chooses the source for every Read overload: Binary pulls the next value from the
    /// BinaryReader, while Json parses the JSONNode that refJSONValue picked.
    /// </summary>
    enum LoadDataType
    {
        Binary,
        Json
    }

    /// <summary>
    /// LoadBinSyncData returns Success, NotFoundSyncFile, Failed_Small_FileSize,
    /// Failed_OverVersion, Failed_Read_Total_Event_Count or Failed_Read_CrashFile from this set.
    /// </summary>
    public enum LoadResult
    {
        Success,
        NotFoundSyncFile,
        NotFoundJsonFile,
        End_Steady,                     // 갱신할게 없는경우.(성공처리)
        Failed_Small_FileSize,
        Failed_Invalid_Character_Name,
        Failed_FileOpen,
        Failed_OverVersion,
        Failed_Nothing_OldVersion_Load_Function,
        Failed_Read_Total_Event_Count,
        Failed_Read_Version,
        Failed_Read_CrashFile,
        Failed_Read_Binreader_Allocate
    }

    /// <summary>
    /// State of the load in progress, which the static helpers read instead of taking parameters.
    /// SetLoadInfo must fill it before any Read or SetEventInfo call, and ClearLoadInfo puts it
    /// back to Binary, empty and null.
    /// </summary>
    private static LoadDataType load_data_type = LoadDataType.Binary;
    private static string load_character_name = string.Empty;
    private static Dictionary<ANIM_STATE, List<AnimEvent>> load_event_dic = null;
    /// <summary>
    /// Indexed as [(int)ANIM_STATE, (int)ANIMEVENT_TYPE]; SetEventInfo adds one for each event it
    /// stores.
    /// </summary>
    private static int[,] load_event_count = null;

    /// <summary>
    /// Reads one event record and hands it to SetEventInfo. In Binary mode each Read consumes the
    /// stream, so the call order must match the file layout exactly; moving or inserting a line
    /// shifts every following field. The version blocks are cumulative: for readVer 4 the blocks
    /// for 2, 3 and 4 run in that order, while a version 1 file stops after fActorAlpha.
    /// </summary>
    private static void LoadAnimationSaveInfo(int readVer, BinaryReader binReader, JSONNode jsonNode)
    {
        // 1. 애니메이션 싱크 정보 읽기
        AnimEventSaveInfo readInfo = new AnimEventSaveInfo();
        // Fields that a lower-version file does not contain keep the values this clear step set.
        Helper_AnimEvent.ClearAnimEventSaveInfo(ref readInfo);                              // v-safe
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.ANIM_STATE),        ref readInfo.sAnimState);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.TIME_TOTAL),        ref readInfo.timeTotal);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.TIME_HIT),          ref readInfo.timeHit);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.NORMAL_HIT_RATIO),  ref readInfo.normalHitRatio);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EVENT_TYPE),        ref readInfo.sEventType);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EFFECT_NAME),       ref readInfo.sEffectName);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EFFECT_OFFSET_POS), ref readInfo.vEffectOffsetPos);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EFFECT_OFFEST_ROT), ref readInfo.vEffectOffsetRot);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.SOUND_NAME),        ref readInfo.sSoundName);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.BONE_TYPE),         ref readInfo.sBoneType);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.INHERIT_OWENR_SCALE), ref readInfo.isInheritOwnerScale);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EFFECT_ATTACH_TYPE), ref readInfo.sEffectAttachType);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.EFFECT_FORWARD_TYPE), ref readInfo.sEffectForwardType);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.PROJECTTILE_NAME),  ref readInfo.sProjectileName);
        Read(binReader, refJSONValue(jsonNode, JsonSyncKey.Anim.ACTOR_ALPHA),       ref readInfo.fActorAlpha);
        // Version 1 adds nothing beyond the base fields above.
        if (1 <= readVer) Read_Nothing();
        if (2 <= readVer) Read_Ver_2(binReader, jsonNode, ref readInfo);            // v-safe
        if (3 <= readVer) Read_Ver_3(binReader, jsonNode, ref readInfo);            // v-safe
        if (4 <= readVer) Read_Ver_4(binReader, jsonNode, ref readInfo);            // v-safe
        if (5 <= readVer) Read_Ver_5(binReader, jsonNode, ref readInfo);            // v-safe
        if (6 <= readVer) Read_Ver_6(binReader, jsonNode, ref readInfo);            // v-safe
        SetEventInfo(ref readInfo);
    }
    private static void Read_Nothing() { }
    /// <summary>
    /// Each Read_Ver_N reads only the fields that version N appended, in file order. A new version
    /// needs a new method and a matching gate in LoadAnimationSaveInfo, placed after the last one.
    /// </summary>
    private static void Read_Ver_2(BinaryReader binReader, JSONNode item, ref AnimEventSaveInfo info)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.TELEPORT_HIT_TYPE), ref info.sTeleportHitType);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.TELEPORT_HIT_OFFSET_POS), ref info.vTeleportHitOffsetPos);
    }
    private static void Read_Ver_3(BinaryReader binReader, JSONNode item, ref AnimEventSaveInfo info)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SOUND_SYNC_BUNDLE_TYPE), ref info.sSoundSyncBundleType);
    }
    private static void Read_Ver_4(BinaryReader binReader, JSONNode item, ref AnimEventSaveInfo info)
    {
        // Version 4 appends twelve _scfx_ fields in this order; in Binary mode the color takes
        // four floats and each vector takes three.
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_TIME_EXECUTE_TRANS), ref info._scfx_time_execute_trans);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_TIME_UNDO_TRANS), ref info._scfx_time_undo_trans);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_TIME_KEEP), ref info._scfx_time_keep);

        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_MOVE_TARGET_BONE_NAME), ref info._scfx_move_target_bone_name);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_MOVE_TARGET_BONE_OFFSET_POS), ref info._scfx_move_target_bone_offsetPos);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_ZOOM_SIZE), ref info._scfx_zoom_size);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_SHAKE_POWER), ref info._scfx_shake_power);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_DARK_INTENSITY), ref info._scfx_dark_intensity);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_COLOR), ref info._scfx_color);

        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_SPEED), ref info._scfx_speed);

        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_BG_EFFECT_NAME), ref info._scfx_bg_effect_name);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_BG_EFFECT_OFFSET_POS), ref info._scfx_bg_effect_offsetPos);
    }
    private static void Read_Ver_5(BinaryReader binReader, JSONNode item, ref AnimEventSaveInfo info)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.ADJUSTMENT_POS), ref info.fAdjustmentPosition);
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.DONT_MOVE_TO_ORIGINAL_POS), ref info.bDontMoveToOriginalPosition);
    }
    private static void Read_Ver_6(BinaryReader binReader, JSONNode item, ref AnimEventSaveInfo info)
    {
        Read(binReader, refJSONValue(item, JsonSyncKey.Anim.SCFX_MOVE_TO_TARGET), ref info._scfx_move_to_target);
    }
    /// <summary>
    /// Turns the record's state string into an ANIM_STATE and stores a built AnimEvent under it. If
    /// the list for that state is null, the event is dropped, but its bytes were already consumed,
    /// so the stream stays aligned for the next record. The Dictionary indexer throws
    /// KeyNotFoundException when the state is not a key, and LoadBinSyncData reports that as
    /// Failed_Read_CrashFile.
    /// </summary>
    private static void SetEventInfo(ref AnimEventSaveInfo _src_data)
    {
        // 값 검증
        ANIM_STATE eAnimState = AnimState.StateToEnum(_src_data.sAnimState);
        if (load_event_dic[eAnimState] == null)
        {
            return;
        }

        AnimEvent _eventInfo = new AnimEvent();
        Helper_AnimEvent.SetSaveInfo(load_character_name, _eventInfo, eAnimState, ref _src_data);
        load_event_dic[eAnimState].Add(_eventInfo);
        // Indexed by the type carried by the built event, so a HIT event stored under ATTACK
        // increments [ATTACK, HIT].
        load_event_count[(int)eAnimState, (int)_eventInfo.eEventType]++;
    }

    /// <summary>Set가 꼭 필요함, Binary 로딩전 사전작업 필요.</summary>
    private static void SetLoadInfo(LoadDataType dataType, string bundleName, 
        Dictionary<ANIM_STATE, List<AnimEvent>> dicEventInfo, int[,] _EventCount)
    {
        load_data_type = dataType;
        load_character_name = Helper_AnimEvent.IgnoreCloneString(bundleName);
        // The dictionary and array references are stored, not copied, so loaded events land
        // directly in the caller's lists and count table.
        load_event_dic = dicEventInfo;
        load_event_count = _EventCount;
    }
    /// <summary>Clear꼭이 필요함, Binary 로딩전 사전작업 필요.</summary>
    private static void ClearLoadInfo()
    {
        load_data_type = LoadDataType.Binary;
        load_character_name = string.Empty;
        // With load_event_dic null, SetEventInfo would throw if it were called outside a load.
        load_event_dic = null;
        load_event_count = null;
    }

    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref int ReadData)
    {
        // Binary consumes four bytes; Json parses the node's string form, and int.Parse throws
        // FormatException on text that is not an integer.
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
        // Binary reads one byte, where any nonzero value is true; Json's bool.Parse accepts only
        // True or False, ignoring case and surrounding whitespace.
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = binReader.ReadBoolean(); break;
            case LoadDataType.Json: ReadData = bool.Parse(jsonNode); break;
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref string ReadData)
    {
        // BinaryReader.ReadString reads a length-prefixed string. Both paths pass the text through
        // SetStringNormalize, so a null becomes empty and any double quotes are removed.
        switch (load_data_type)
        {
            case LoadDataType.Binary: ReadData = SetStringNormalize(binReader.ReadString()); break;
            case LoadDataType.Json: ReadData = SetStringNormalize(jsonNode); break;
        }
    }
    // 벡터와 컬러는 Json과 Binary를 구분할 때 되돌아 가는 코드가 있어서 switch 사용하지 않음
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref Vector3 ReadData)
    {
        // Binary reads 12 bytes as x, y, z; Json expects text such as (1.5, 0, -2) for
        // StringToVector3.
        if (LoadDataType.Binary == load_data_type)
        {
            ReadData.x = binReader.ReadSingle();
            ReadData.y = binReader.ReadSingle();
            ReadData.z = binReader.ReadSingle();
        }

        if(LoadDataType.Json == load_data_type)
        {
            ReadData = StringToVector3(jsonNode);
        }
    }
    private static void Read(BinaryReader binReader, JSONNode jsonNode, ref Color ReadData)
    {
        // Binary reads r, g, b, a as four floats. Json accepts what
        // ColorUtility.TryParseHtmlString accepts, such as #FF000080; on text it cannot parse,
        // ReadData keeps its previous value instead of throwing.
        if(LoadDataType.Binary == load_data_type)
        {
            ReadData.r = binReader.ReadSingle();
            ReadData.g = binReader.ReadSingle();
            ReadData.b = binReader.ReadSingle();
            ReadData.a = binReader.ReadSingle();
        }

        if (LoadDataType.Json == load_data_type)
        {
            Color _outData = Color.clear;
            if (ColorUtility.TryParseHtmlString(jsonNode, out _outData))
                ReadData = _outData;
        }
    }

    private static string SetStringNormalize(string _str)
    {
        // A null input returns string.Empty, and every double quote is removed: the text "Fx_Hit",
        // including its quote marks, becomes Fx_Hit.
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
        // Strips the parentheses, splits on commas and parses the first three parts. (1.5, 0, -2)
        // gives 1.5, 0 and -2, because float.Parse skips the leading spaces. Fewer than three
        // parts throws IndexOutOfRangeException, and any extra parts are ignored.
        _strVector3 = _strVector3.Replace("(", string.Empty);
        _strVector3 = _strVector3.Replace(")", string.Empty);
        string[] _cvtData = _strVector3.Split(new char[] { ',' });
        return new Vector3(float.Parse(_cvtData[0]), float.Parse(_cvtData[1]), float.Parse(_cvtData[2]));
    }

    private static JSONNode refJSONValue(JSONNode rootNode, string nodeKey)
    {
        // Returns the named child only in Json mode with a root node; in Binary mode it yields
        // null, which the Binary branches of the Read overloads never touch.
        if (load_data_type == LoadDataType.Json && null != rootNode)
        {
            return rootNode[nodeKey];
        }
        else return null;
    }

    /// <summary>강제 sync var 정보 만들기.</summary>
    public static void ForceMakeSyncData(GDS_ClientDefine.GDS_Actor actor_script, ref ActorAnimSyncData _result)
    {
        // Replaces whatever _result already holds. The counts are cleared and every list from IDLE
        // up to, but not including, END is emptied, so each of those states must already map to a
        // non-null list. After that, ATTACK always gets one default HIT event, and each skill slot
        // gets the defaults for its fire type.
        Helper_AnimEvent.ClearEventCount(ref _result.totalEventCount);
        for(ANIM_STATE eCheck = ANIM_STATE.IDLE; eCheck < ANIM_STATE.END; eCheck++)
        {
            _result.eventInfoDic[eCheck].Clear();
        }

        ForceMakeSyncData_Impl(ref _result,                 ANIM_STATE.ATTACK);
        ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_1, actor_script.Skill1);
        ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_2, actor_script.Skill2);
        ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_3, actor_script.Skill3);
    }

    static private void ForceMakeSyncData_Impl(ref ActorAnimSyncData _result, ANIM_STATE eAnimState)
    {
        AnimEvent _eventInfo = new AnimEvent();
        // Uses the shared load_character_name, which ClearLoadInfo leaves empty outside a load.
        Helper_AnimEvent.ClearAnimEvent(load_character_name, _eventInfo);
        {
            _eventInfo.eAnimState = eAnimState;
            _eventInfo.eEventType = ANIMEVENT_TYPE.HIT;
            _eventInfo.eBoneType = BONE_TYPE.Bip001_Spine;
        }
        _result.eventInfoDic[eAnimState].Add(_eventInfo);
        _result.totalEventCount[(int)eAnimState, (int)_eventInfo.eEventType]++;
    }

    /// <summary>
    /// AnimSyncData 번들의 &lt;bundleName&gt; 바이너리를 읽는다: 버전(int), 이벤트 수(int), 이벤트들.
    /// </summary>
    public static LoadResult LoadBinSyncData(string bundleName, ref Dictionary<ANIM_STATE, List<AnimEvent>> dicEventInfo, ref int[,] _EventCount)
    {
        // A missing asset or byte array returns NotFoundSyncFile before any shared state is set.
        TextAsset asset = AssetBundleManager.Load(AssetBundlePath.ANI_SYNC + "/" + bundleName, typeof(TextAsset)).asset as TextAsset;
        if (null == asset || null == asset.bytes)
            return LoadResult.NotFoundSyncFile;
        // Eight bytes hold the version and the event count as two Int32 values. A file of exactly
        // eight bytes with an accepted version and a count of 0 succeeds with no events.
        if (asset.bytes.Length < 8)
            return LoadResult.Failed_Small_FileSize;

        LoadResult result = LoadResult.Success;
        SetLoadInfo(LoadDataType.Binary, bundleName, dicEventInfo, _EventCount);
        // Every return inside the try, and any exception, still passes through the finally, so the
        // shared state is cleared whenever SetLoadInfo ran.
        try
        {
            using (BinaryReader binReader = new BinaryReader(new MemoryStream(asset.bytes)))
            {
                int readVer = binReader.ReadInt32();
                // Files newer than this build's version are refused; older ones are read with
                // their own readVer, which gates their fields in LoadAnimationSaveInfo.
                if (readVer > SYNC_DATA_VERSION.ver)
                    return result = LoadResult.Failed_OverVersion;

                int totalEventCount = binReader.ReadInt32();
                if (totalEventCount < 0)
                    return result = LoadResult.Failed_Read_Total_Event_Count;

                // Records have no delimiter, so each one must consume exactly its own bytes. If
                // the count says 2 but the file ends after the header, the first ReadString throws
                // EndOfStreamException and the result is Failed_Read_CrashFile; any events already
                // added stay in the caller's lists and counts.
                for (int i = 0; i < totalEventCount; ++i)
                {
                    LoadAnimationSaveInfo(readVer, binReader, null);
                }
            }
        }
        catch (Exception)
        {
            result = LoadResult.Failed_Read_CrashFile;
        }
        finally
        {
            ClearLoadInfo();
        }
        return result;
    }

    /// <summary>
    /// 스킬 애니메이션의 기본 싱크: 사용 방식에 맞는 타격 이벤트 하나(순간이동 타격은 시작-이동-타격-복귀).
    /// </summary>
    static private void ForceMakeSyncData_Skill(ref ActorAnimSyncData _result, ANIM_STATE eAnimState, int _skill_id)
    {
        // A non-positive id skips the lookup, so the slot adds nothing; an id with no skill data
        // also adds nothing.
        GDS_ClientDefine.GDS_Skill skill_script = (0 < _skill_id) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id) : null;
        if (null == skill_script)
            return;

        // A TeleportHit skill gets four TELEPORT_HIT events, one per step in array order, so its
        // [state, TELEPORT_HIT] count rises by 4. Both the enum and its string form are set on
        // each event so that the event and its info agree.
        if (GDE_SkillFireType.TeleportHit == skill_script.SkillFireType)
        {
            TELEPORT_HIT_TYPE[] steps = { TELEPORT_HIT_TYPE.BeginTeleportHit, TELEPORT_HIT_TYPE.ToForwardOfTarget, TELEPORT_HIT_TYPE.DontMoveOnlyAttack, TELEPORT_HIT_TYPE.ToOriginalPosition };
            for (int i = 0; i < steps.Length; ++i)
            {
                AnimEvent teleportEvent = ForceMakeSyncEvent(ref _result, eAnimState, ANIMEVENT_TYPE.TELEPORT_HIT);
                teleportEvent.eTeleportHitType = steps[i];
                teleportEvent.info.sTeleportHitType = TeleportHitType.TypeToString(steps[i]);
            }
            return;
        }

        // Projectile skills get one PROJECTILE event, and every other fire type gets one HIT
        // event.
        ANIMEVENT_TYPE eventType = (GDE_SkillFireType.Projectile == skill_script.SkillFireType) ? ANIMEVENT_TYPE.PROJECTILE : ANIMEVENT_TYPE.HIT;
        ForceMakeSyncEvent(ref _result, eAnimState, eventType);
    }

    static private AnimEvent ForceMakeSyncEvent(ref ActorAnimSyncData _result, ANIM_STATE eAnimState, ANIMEVENT_TYPE eEventType)
    {
        // Builds a cleared event on the Bip001_Spine bone, adds it to the list, increments its
        // count and then returns it, so the caller can set type-specific fields.
        AnimEvent _eventInfo = new AnimEvent();
        Helper_AnimEvent.ClearAnimEvent(load_character_name, _eventInfo);
        _eventInfo.eAnimState = eAnimState;
        _eventInfo.eEventType = eEventType;
        _eventInfo.eBoneType = BONE_TYPE.Bip001_Spine;
        _result.eventInfoDic[eAnimState].Add(_eventInfo);
        _result.totalEventCount[(int)eAnimState, (int)eEventType]++;
        return _eventInfo;
    }
}
