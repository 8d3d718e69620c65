/*
 * Attaches one effect object to an owner's bone and keeps it following that bone. Awake caches the
 * effect transform and wakes the FXElement. Init records owner, bone and fire info, has
 * FXEffectMgr set the starting placement, and sets up the FXElement. Each Update_Impl advances the
 * FXElement, then has FXEffectMgr reposition the effect. Init must run after Awake, because it
 * hands effectTR to FXEffectMgr. The fireInfo field is passed by ref to both FXEffectMgr calls, so
 * anything they write into it carries over from frame to frame.
 */
using UnityEngine;

public class AffectBone : MonoBehaviour
{
    private FXElement fxElement = new FXElement();
    private Transform effectTR;
    private Transform ownerTR;
    private Transform boneTR;
    
    public Affect_Bone		AttachTo;			// Affect.cs 에서 본 그룹을 부여해주는 타입니다.
    public BONE_TYPE		eBoneType;
    public EFFECT_ATTACH_TYPE eEffectAttachType;
    public EFFECT_FORWARD_TYPE eEffectForeardType;


    public bool IsInheritParentScale = true;
    public float fAdjustmentPosition = Helper_AnimEvent.ClampAdjustmentPosition(1.0f);

    private FireEffectInfo fireInfo;

    /// <summary>
    /// Maps the AttachTo group to a bone. The FootStep group, and any group without a case, gives
    /// Bip001_Footsteps. Only AttachTo is read here, never the eBoneType field.
    /// </summary>
    public BONE_TYPE    GetBoneType()
    {
        switch (this.AttachTo)
        {
            case Affect_Bone.FootStep:
                return BONE_TYPE.Bip001_Footsteps;
            case Affect_Bone.HeadTop:
                return BONE_TYPE.Bip001_HeadTop;
            case Affect_Bone.Spine:
                return BONE_TYPE.Bip001_Spine;
            case Affect_Bone.Head:
                return BONE_TYPE.Bip001_Head;
            case Affect_Bone.L_Hand:
                return BONE_TYPE.Bip001_L_Hand;
            case Affect_Bone.R_Hand:
                return BONE_TYPE.Bip001_R_Hand;
            case Affect_Bone.L_Weapon_Tail:
                return BONE_TYPE.L_Weapon_Tail;
            case Affect_Bone.R_Weapon_Tail:
                return BONE_TYPE.R_Weapon_Tail;
        }

        return BONE_TYPE.Bip001_Footsteps;
    }

    #region public

    void Awake()
    {
        effectTR = transform;
        this.fxElement.Awake(gameObject);
    }

    public void Init( Transform _ownerTR, Transform _boneTR, float model_scale, bool isActorPause, ref FireEffectInfo _fireInfo )
    {
        this.ownerTR = _ownerTR;
        this.boneTR = _boneTR;
        this.fireInfo = _fireInfo;

        FXEffectMgr.InitializeEffect( this.ownerTR, this.boneTR, this.effectTR, ref this.fireInfo );

        // The attach mode is read from the argument, not from the fireInfo field that
        // InitializeEffect has just received by ref.
        bool isAttach = ( _fireInfo.eEffectAttachType == EFFECT_ATTACH_TYPE.ATTACH ) ? true : false;
        bool isMirrored = Helper_Effect.IsMirroredActorTR(this.ownerTR);      

        this.fxElement.Init( model_scale, isAttach, isMirrored, isActorPause );
    }

    public void Update_Impl( float fDeltaTime )
    {
        this.fxElement.Update(fDeltaTime);

        FXEffectMgr.UpdatePosition( this.ownerTR, this.boneTR, this.effectTR, ref this.fireInfo );
    }

    public void SetPause( bool pause )
    {
        this.fxElement.SetPause( pause );
    }

    #endregion
}
