/*
 * Builds per-animation-state event lists and a [state, event type] count table, either from a
 * versioned binary stream or as default events from an actor's sheet data. Load_Binary reads a
 * fixed record layout per event, then optional tail blocks in ascending version order, and hands
 * each record to SetEventInfo. ForceMakeSyncData clears the data, adds one HIT for ATTACK and adds
 * a default event set for each skill slot through ForceMakeSyncEvent. Every created event goes
 * through a Helper_AnimEvent call that receives the static load_character_name.
 */
using System.Collections.Generic;
using System.IO;


public partial class AnimSyncDataLoader
{
	/// <summary>
	/// Static, so it is shared by every call in this class; it is handed to Helper_AnimEvent each
	/// time an event is cleared or filled.
	/// </summary>
	static string load_character_name;

    #region

	private static void SetEventInfo(ref AnimEventSaveInfo _src_data, ref Dictionary<ANIM_STATE, List<AnimEvent>> _event_info_dic, ref int[,] _event_count)
	{
        // The state string from the record becomes the enum that keys the dictionary and selects
        // the row of the count table.
        ANIM_STATE eAnimState = AnimState.StateToEnum(_src_data.sAnimState);

        // Records whose state maps to a null list are dropped without being counted; the indexer
        // also requires the key to already exist in the dictionary.
        if ( null != _event_info_dic[ eAnimState ] )
        {
			AnimEvent animEvent = new AnimEvent();
            Helper_AnimEvent.SetSaveInfo(load_character_name, animEvent, eAnimState, ref _src_data);

            _event_info_dic[ eAnimState ].Add( animEvent );

            // The column is the event type that SetSaveInfo parsed into the event, so list
            // contents and counts stay in step.
            _event_count[ (int)eAnimState, (int)animEvent.eEventType ] += 1;
        }
		
	}

    #endregion

    public static void ForceMakeSyncData(GDS_ClientDefine.GDS_Actor actor_script, ref ActorAnimSyncData _result)
	{
        Helper_AnimEvent.ClearEventCount(ref _result.totalEventCount);
        // The counts are reset before the lists, and lists are cleared for the first 12 state
        // values, so both describe only the rebuilt events afterwards.
        for (ANIM_STATE i = 0; (int)i < 12; ++i)
            _result.eventInfoDic[i].Clear();



        // ATTACK always gets exactly one HIT at the spine bone, so totalEventCount[ATTACK, HIT]
        // goes from 0 to 1 after the reset.
        ForceMakeSyncData_Impl(ref _result, ANIM_STATE.ATTACK);
        ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_1, actor_script.Skill1);
		ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_2, actor_script.Skill2);
		ForceMakeSyncData_Skill(ref _result, ANIM_STATE.SKILL_3, actor_script.Skill3);
	}

	private static void ForceMakeSyncData_Impl(ref ActorAnimSyncData _result, ANIM_STATE eAnimState)
	{
		AnimEvent newEventInfo = new AnimEvent();
		Helper_AnimEvent.ClearAnimEvent(load_character_name, newEventInfo);

		newEventInfo.eAnimState = eAnimState;
		newEventInfo.eEventType = ANIMEVENT_TYPE.HIT;
		newEventInfo.eBoneType = BONE_TYPE.Bip001_Spine;
		_result.eventInfoDic[eAnimState].Add(newEventInfo);

		_result.totalEventCount[ (int)eAnimState, (int)newEventInfo.eEventType ] += 1;
	}

	private static void Load_Binary(int readVer, BinaryReader binReader, ref Dictionary<ANIM_STATE, List<AnimEvent>> dicEventInfo, ref int[,] _EventCount, int iTotalEventCount)
	{
		// The stream must hold exactly iTotalEventCount records in this layout, because
		// BinaryReader reads fields back to back with no framing.
		for (int j = 0; j < iTotalEventCount; j++)
		{
            AnimEventSaveInfo script;
            script = new AnimEventSaveInfo();
            Helper_AnimEvent.ClearAnimEventSaveInfo(ref script);

            // The read order is the stored order: state, total and hit times, hit ratio, event
            // type, effect name and offset vectors, sound, bone, scale flag, attach and forward
            // types, projectile, alpha.
            script.sAnimState = binReader.ReadString();
			script.timeTotal = binReader.ReadSingle();
			script.timeHit = binReader.ReadSingle();
			script.normalHitRatio = binReader.ReadSingle();
			script.sEventType = binReader.ReadString();

			script.sEffectName = binReader.ReadString();
			script.vEffectOffsetPos.x = binReader.ReadSingle();
			script.vEffectOffsetPos.y = binReader.ReadSingle();
			script.vEffectOffsetPos.z = binReader.ReadSingle();
			script.vEffectOffsetRot.x = binReader.ReadSingle();
			script.vEffectOffsetRot.y = binReader.ReadSingle();
			script.vEffectOffsetRot.z = binReader.ReadSingle();

			script.sSoundName = binReader.ReadString();
			script.sBoneType = binReader.ReadString();
			script.isInheritOwnerScale = binReader.ReadBoolean();
			script.sEffectAttachType = binReader.ReadString();
			script.sEffectForwardType = binReader.ReadString();

			script.sProjectileName = binReader.ReadString();
			script.fActorAlpha = binReader.ReadSingle();

            // Version 1 adds no fields; each later block is read only when the file version is at
            // least its number, so a version 4 file reads blocks 2, 3 and 4 in that order.
            if (readVer >= 1)
				Read_Nothing();

            if (readVer >= 2)
                Read_Ver_2(binReader, ref script);

            if(readVer >= 3)
                Read_Ver_3(binReader, ref script);

            if (readVer >= 4)
                Read_Ver_4(binReader, ref script);

            // Read_Ver_6 follows Read_Ver_5, so a version 6 file's extra boolean is read after
            // the version 5 block.
            if (readVer >= 5)
                Read_Ver_5(binReader, ref script);

            if (readVer >= 6)
                Read_Ver_6(binReader, ref script);

            SetEventInfo(ref script, ref dicEventInfo, ref _EventCount);
		}
	}

	private static void Read_Nothing()
	{
	}

	private static void Read_Ver_2(BinaryReader binReader, ref AnimEventSaveInfo info )
	{
        // A teleport hit type string followed by an offset vector stored as three floats x, y, z.
        info.sTeleportHitType = binReader.ReadString();
        info.vTeleportHitOffsetPos.x = binReader.ReadSingle();
        info.vTeleportHitOffsetPos.y = binReader.ReadSingle();
        info.vTeleportHitOffsetPos.z = binReader.ReadSingle();
	}

    private static void Read_Ver_3(BinaryReader binReader, ref AnimEventSaveInfo info)
    {
        info.sSoundSyncBundleType = binReader.ReadString();
    }

    private static void Read_Ver_4(BinaryReader binReader, ref AnimEventSaveInfo info)
    {
        // Block 4 reads the _scfx_ settings in this fixed order: three timings, bone name, bone
        // offset, zoom, shake, dark intensity, RGBA colour, speed, background effect name and its
        // offset.
        info._scfx_time_execute_trans = binReader.ReadSingle();
        info._scfx_time_undo_trans = binReader.ReadSingle();
        info._scfx_time_keep = binReader.ReadSingle();
        info._scfx_move_target_bone_name = binReader.ReadString();
        info._scfx_move_target_bone_offsetPos.x = binReader.ReadSingle();
        info._scfx_move_target_bone_offsetPos.y = binReader.ReadSingle();
        info._scfx_move_target_bone_offsetPos.z = binReader.ReadSingle();
        info._scfx_zoom_size = binReader.ReadSingle();
        info._scfx_shake_power = binReader.ReadSingle();
        info._scfx_dark_intensity = binReader.ReadSingle();
        info._scfx_color.r = binReader.ReadSingle();
        info._scfx_color.g = binReader.ReadSingle();
        info._scfx_color.b = binReader.ReadSingle();
        info._scfx_color.a = binReader.ReadSingle();
        info._scfx_speed = binReader.ReadSingle();
        info._scfx_bg_effect_name = binReader.ReadString();
        info._scfx_bg_effect_offsetPos.x = binReader.ReadSingle();
        info._scfx_bg_effect_offsetPos.y = binReader.ReadSingle();
        info._scfx_bg_effect_offsetPos.z = binReader.ReadSingle();
    }

    private static void Read_Ver_5(BinaryReader binReader, ref AnimEventSaveInfo info)
    {
        // A float followed by a boolean; swapping these reads would misalign every later field.
        info.fAdjustmentPosition = binReader.ReadSingle();
        info.bDontMoveToOriginalPosition = binReader.ReadBoolean();
    }

    private static void Read_Ver_6(BinaryReader binReader, ref AnimEventSaveInfo info)
    {
        info._scfx_move_to_target = binReader.ReadBoolean();
    }

    /// <summary>
    /// 스킬 애니메이션의 기본 싱크: 사용 방식에 맞는 타격 이벤트 하나(순간이동 타격은 시작-이동-타격-복귀).
    /// </summary>
    static private void ForceMakeSyncData_Skill(ref ActorAnimSyncData _result, ANIM_STATE eAnimState, int _skill_id)
    {
        // A non-positive id marks an empty slot and is not looked up; that and a missing sheet row
        // both return with no events added for this state.
        GDS_ClientDefine.GDS_Skill skill_script = (0 < _skill_id) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id) : null;
        if (null == skill_script)
            return;

        // A TeleportHit skill gets four TELEPORT_HIT events in the fixed begin, forward, attack,
        // return order, so totalEventCount[state, TELEPORT_HIT] rises by 4.
        if (GDE_SkillFireType.TeleportHit == skill_script.SkillFireType)
        {
            TELEPORT_HIT_TYPE[] steps = { TELEPORT_HIT_TYPE.BeginTeleportHit, TELEPORT_HIT_TYPE.ToForwardOfTarget, TELEPORT_HIT_TYPE.DontMoveOnlyAttack, TELEPORT_HIT_TYPE.ToOriginalPosition };
            for (int i = 0; i < steps.Length; ++i)
            {
                AnimEvent teleportEvent = ForceMakeSyncEvent(ref _result, eAnimState, ANIMEVENT_TYPE.TELEPORT_HIT);
                teleportEvent.eTeleportHitType = steps[i];
                // Both the enum and its string form are set, so the event carries the same
                // teleport data a loaded record would.
                teleportEvent.info.sTeleportHitType = TeleportHitType.TypeToString(steps[i]);
            }
            return;
        }

        // A Projectile skill gets one PROJECTILE event; any other fire type gets one HIT.
        ANIMEVENT_TYPE eventType = (GDE_SkillFireType.Projectile == skill_script.SkillFireType) ? ANIMEVENT_TYPE.PROJECTILE : ANIMEVENT_TYPE.HIT;
        ForceMakeSyncEvent(ref _result, eAnimState, eventType);
    }

    static private AnimEvent ForceMakeSyncEvent(ref ActorAnimSyncData _result, ANIM_STATE eAnimState, ANIMEVENT_TYPE eEventType)
    {
        // The event is already added and counted when it is returned, so callers only set extra
        // fields on it.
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
