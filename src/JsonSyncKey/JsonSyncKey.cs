/*
 * Holds the JSON key names that the loaders pass to refJSONValue: Anim for animation sync events
 * and Projectile for projectile data. Each key string equals the name of the field it fills, so
 * changing a value stops existing JSON from matching that field.
 */
namespace JsonSyncKey
{
    /// <summary>
    /// Keys are grouped by the version whose reader uses them. ANIM_STATE through ACTOR_ALPHA are
    /// base fields, the TELEPORT_HIT keys belong to version 2 and SOUND_SYNC_BUNDLE_TYPE to version
    /// 3. The SCFX block up to SCFX_BG_EFFECT_OFFSET_POS is version 4, the two position keys are
    /// version 5 and SCFX_MOVE_TO_TARGET is version 6.
    /// </summary>
    public class Anim
    {
        /// <summary>
        /// VERSION and TOTAL_EVENT_COUNT carry the same strings in both Anim and Projectile.
        /// </summary>
        public const string VERSION = "Version";
        public const string TOTAL_EVENT_COUNT = "TotalEventCount";
        public const string ANIM_STATE = "sAnimState";
        public const string TIME_TOTAL = "timeTotal";
        public const string TIME_HIT = "timeHit";
        public const string NORMAL_HIT_RATIO = "normalHitRatio";
        public const string EVENT_TYPE = "sEventType";
        public const string EFFECT_NAME = "sEffectName";
        public const string EFFECT_OFFSET_POS = "vEffectOffsetPos";
        public const string EFFECT_OFFEST_ROT = "vEffectOffsetRot";
        public const string SOUND_NAME = "sSoundName";
        public const string BONE_TYPE = "sBoneType";
        public const string INHERIT_OWENR_SCALE = "isInheritOwnerScale";
        public const string EFFECT_ATTACH_TYPE = "sEffectAttachType";
        public const string EFFECT_FORWARD_TYPE = "sEffectForwardType";
        public const string PROJECTTILE_NAME = "sProjectileName";
        public const string ACTOR_ALPHA = "fActorAlpha";
        public const string TELEPORT_HIT_TYPE = "sTeleportHitType";
        public const string TELEPORT_HIT_OFFSET_POS = "vTeleportHitOffsetPos";
        public const string SOUND_SYNC_BUNDLE_TYPE = "sSoundSyncBundleType";
        public const string SCFX_TIME_EXECUTE_TRANS = "_scfx_time_execute_trans";
        public const string SCFX_TIME_UNDO_TRANS = "_scfx_time_undo_trans";
        public const string SCFX_TIME_KEEP = "_scfx_time_keep";
        public const string SCFX_MOVE_TARGET_BONE_NAME = "_scfx_move_target_bone_name";
        public const string SCFX_MOVE_TARGET_BONE_OFFSET_POS = "_scfx_move_target_bone_offsetPos";
        public const string SCFX_ZOOM_SIZE = "_scfx_zoom_size";
        public const string SCFX_SHAKE_POWER = "_scfx_shake_power";
        public const string SCFX_DARK_INTENSITY = "_scfx_dark_intensity";
        public const string SCFX_COLOR = "_scfx_color";
        public const string SCFX_SPEED = "_scfx_speed";
        public const string SCFX_BG_EFFECT_NAME = "_scfx_bg_effect_name";
        public const string SCFX_BG_EFFECT_OFFSET_POS = "_scfx_bg_effect_offsetPos";
        public const string ADJUSTMENT_POS = "fAdjustmentPosition";
        public const string DONT_MOVE_TO_ORIGINAL_POS = "bDontMoveToOriginalPosition";
        public const string SCFX_MOVE_TO_TARGET = "_scfx_move_to_target";
    }
    /// <summary>
    /// HIT_EFFECT_NAME through TARGET_FORWORD are base fields. SOUND_SYNC_BUNDLE_TYPE and the two
    /// EFFECT_OFFESET keys belong to version 2, the COPY keys to version 3, the second-effect keys
    /// to version 4 and the two DONT_ADJUSTMENT keys to version 5.
    /// </summary>
    public class Projectile
    {
        public const string VERSION = "Version";
        public const string TOTAL_EVENT_COUNT = "TotalEventCount";
        public const string HIT_EFFECT_NAME = "sHitEffectName";
        public const string HIT_SOUND_NAME = "sHitSoundName";
        public const string FLY_TYPE = "sFlyType";
        public const string FLY_SPEED = "fFlySpeed";
        public const string REMOVE_DELAY_TIME = "fRemoveDelayTime";
        public const string SHOOTER_BONE_TYPE = "sShooterBoneType";
        public const string SHOOTER_OFFESET_POS = "vShooterOffsetPos";
        public const string VICTIM_BONE_TYPE = "sVictimBoneType";
        public const string VICTIME_OFFSET_POS = "vVictimOffsetPos";
        public const string TARGET_FORWORD = "isTargetForword";
        public const string SOUND_SYNC_BUNDLE_TYPE = "sSoundSyncBundleType";
        /// <summary>
        /// These strings, like SOUND_SYNC_BUNDLE_TYPE, match constants in Anim but are declared
        /// separately, so editing one class leaves the other unchanged.
        /// </summary>
        public const string EFFECT_OFFESET_POS = "vEffectOffsetPos";
        public const string EFFECT_OFFESET_ROT = "vEffectOffsetRot";
        public const string COPY_COUNT = "copy_count";
        public const string COPY_TIME_RANGE = "copy_time_range";
        public const string COPY_PLACE_RANGE = "copy_place_range";
        public const string HIT_EFFECT_NAME_SECOUND = "sHitEffectName_second";
        public const string EFFECT_OFFSET_POS_SECOND = "vEffectOffsetPos_second";
        public const string EFFECT_OFFSET_ROT_SECOUND = "vEffectOffsetRot_second";
        public const string HIT_EFFECT_DONT_ADJUSTMENT_POS = "fHitEffectDontAdjustmentPosition";
        public const string HIT_EFFECT_DONT_ADJUSTMENT_POS_SECOND = "fHitEffectDontAdjustmentPosition_second";
    }
}
