/*
 * Value-type bundle describing one effect spawn: effect name, bone, attach and forward modes,
 * offsets, scale inheritance, position adjustment and the owning model's radius and scale. The
 * AnimEvent overload takes the effect fields from the event and its saved info and forwards them,
 * with the model size, to the full overload. The full overload copies each argument into a fresh
 * struct.
 */
using UnityEngine;


public struct FireEffectInfo
{
    public string sEffectName;
    public BONE_TYPE eBoneType;
    public EFFECT_ATTACH_TYPE eEffectAttachType;
    public EFFECT_FORWARD_TYPE eEffectForwardType;
    public Vector3 vEffectOffsetPos;
    public Vector3 vEffectOffsetRot;
    public bool isInheritOwnerScale;
    public float fAdjustmentPosition;

    /// <summary>
    /// Radius and scale come from the caller, not the anim event, so one event yields different
    /// infos for differently sized models.
    /// </summary>
    public float fModelRadius;
    public float fModelScale;


    public static FireEffectInfo GetInfo( AnimEvent animEvent, float modelRadius, float modelScale )
    {
        return GetInfo(
            animEvent.info.sEffectName,
            animEvent.eBoneType,
            animEvent.info.isInheritOwnerScale,
            animEvent.eEffectAttachType,
            animEvent.eEffectForwardType,
            animEvent.info.vEffectOffsetPos,
            animEvent.info.vEffectOffsetRot,
            animEvent.info.fAdjustmentPosition,
            modelRadius,
            modelScale );
    }

    /// <summary>
    /// isInheritParentScale is stored in isInheritOwnerScale, and it comes third here though it is
    /// declared later among the fields, so positional callers must follow this signature.
    /// </summary>
    public static FireEffectInfo GetInfo( string sEffectName, 
                                          BONE_TYPE eBone, 
                                          bool isInheritParentScale,
                                          EFFECT_ATTACH_TYPE eEffectAttachType, 
                                          EFFECT_FORWARD_TYPE eEffectForwardType,
                                          Vector3 vOffsetPos, 
                                          Vector3 vOffsetRot, 
                                          float fAdjustPosition, 
                                          float fModelRadius, 
                                          float fModelScale )
    {
        FireEffectInfo info = new FireEffectInfo();
        
        info.sEffectName = sEffectName;
        info.eBoneType = eBone;
        info.isInheritOwnerScale = isInheritParentScale;
        info.eEffectAttachType = eEffectAttachType;
        info.eEffectForwardType = eEffectForwardType;
        info.vEffectOffsetPos = vOffsetPos;
        info.vEffectOffsetRot = vOffsetRot;

        
        info.fAdjustmentPosition = fAdjustPosition;

        info.fModelRadius = fModelRadius;
        info.fModelScale = fModelScale;

        return info;
    }
}
