/*
 * Owns an actor's visual model: loading it from the actor-model bundle, sizing and mirroring it,
 * and driving its material tints. Material effects are tracked as bit flags in _matrialState. The
 * hit tint and the status-affect tints share the controller's struck material: a timed hit tint
 * takes over, and the newest affect color returns when it ends. The class listens to the event
 * handle for alpha changes and skill affects. A polymorph affect reloads the model and has
 * ActorAnimation rebind to the new controller, while stone and freeze affects drive the
 * animation's stone pause. LoadModel unloads first, so every reload also resets material state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


using GDS_ClientDefine;

public partial class ActorModel : ActorHandle {
    
    private bool                    _mirroredModel = false;
    
    /// <summary>
    /// Holds combined bit flags, so Die, Affect, Struck and ActiveSkill can be active at the same
    /// time.
    /// </summary>
    private ActorMaterialState      _matrialState = ActorMaterialState.None;
    /// <summary>
    /// Works as a tint stack for status affects. The last entry is the one displayed, and removal
    /// drops the first matching color.
    /// </summary>
    private readonly List<Color>    _affectColorList = new List<Color>();
    /// <summary>
    /// Seconds of hit tint left. Update counts it down and ends the tint when it reaches zero.
    /// </summary>
    private float                   _struckTime = 0.0f;
    
    private GDS_Actor               current_model_script = null;
    private float                   _multipleScale = 1.0f;
    
    
    public ActorModel(Actor owner) : base(owner, ActorHandleType.Model) {
    }

    public float multipleScale {
        get {
            return _multipleScale;
        }
        set {
            // Only a real change triggers a rescale.
            if (_multipleScale != value) {
                _multipleScale = value;
                UpdateModelScale();
            }
        }
    }
    
    public bool mirroredModel 
    {
        get {
            return _mirroredModel;
        }
    }
    
    public Transform modelTransform {
        get;
        private set;
    }
    
    public ActorModelController modelController {
        get;
        private set;
    }
    
    public float actorModelRadius {
        get {
            // Without a model controller, both the radius and the height default to 1.0.
            return ( null != modelController ) ? modelController.modelRadius : 1.0f;
        }
    }
    
    public float actorHeight {
        get
        {
            return (null != modelController) ? modelController.modelHeight : 1.0f;
        }
    }
    
    public override void Awake() {
    }

    public override void Destory() {
    }
    
    public override bool Init() {
        owner.eventHandle.eventChangeActorAlpha   += OnChangeAlpha;
        owner.eventHandle.eventChangedSkillAffect += OnChangedAffectSkill;
        // Init returns LoadModel's result, which is false only when actorScript is null.
        return LoadModel(owner.actorScript);
    }
    
    public override void Release() {
        owner.eventHandle.eventChangeActorAlpha   -= OnChangeAlpha;
        owner.eventHandle.eventChangedSkillAffect -= OnChangedAffectSkill;
        
        UnloadModel();

        current_model_script = null;
        
        _multipleScale = 1.0f;
    }

    private void UpdateModelScale() {
        if (current_model_script != null) {
            // The uniform scale is the script's ModelScale times the multiplier, for example 1.2 ×
            // 1.5 = 1.8 on every axis. This overwrites any negative x set by mirroring, which is
            // why LoadModel calls UpdateModelMirroring afterwards.
            float scale = current_model_script.ModelScale * _multipleScale;
            Vector3 s = new Vector3(scale, scale, scale);
            modelTransform.localScale = s;
        }
        
        if ( null != modelController ) {
            // Model size, shadow and HP bar position are recomputed for the new scale. The shadow
            // step is skipped for NoMove actors.
            modelController.InitModelSize();
            
            if ( !owner.actorScript.NoMove )
            {
                modelController.InitActorShadow(owner.actorTransform, 0.0f);
            }
            
            if ( null != owner.hpBarUI ) {
                owner.hpBarUI.UpdatePosition();
            }
        }
    }

    public override void Update(float _delta_time) {
        // struck material
        if (0.0f < _struckTime) {
            _struckTime -= _delta_time;
            
            // When the timer runs out, StopMaterial_Struck removes the hit tint and shows any
            // remaining affect color.
            if (_struckTime <= 0.0f) {
                StopMaterial_Struck();
            }
        }
    }


    public void UpdateModelMirroring() {
        // hero : on victory skip mirroring
        if (ActorStateType.Victory == owner.curState) {
            return;
        }
        
        if (null != modelTransform) {
            Vector3 scale = modelTransform.localScale;
            
            // Facing against world right, which gives a negative dot product, needs a negative x
            // scale. The sign is flipped only when it is wrong, so calling this repeatedly leaves
            // a correct scale untouched.
            float dot = Vector3.Dot(Vector3.right, owner.forwardDir);
            if (dot < 0.0f) {
                if (0.0f < scale.x) {
                    scale.x *= -1.0f;
                    modelTransform.localScale = scale;
                }
                _mirroredModel = true;
            }
            else {
                if (scale.x < 0.0f) {
                    scale.x *= -1.0f;
                    modelTransform.localScale = scale;
                }
                _mirroredModel = false;
            }
        }
    }

    public void ApplyMaterial_Die() {
        // The guard means the ash material is switched on only once, however many times this is
        // called.
        if (false == IsMaterialState(ActorMaterialState.Die)) {
            AddMaterialState(ActorMaterialState.Die);
            
            if (null != modelController)
            {
                modelController.SetMaterial_Ash(true);
            }
        }
    }
    
    public void StopMaterial_Die() {
        if (IsMaterialState(ActorMaterialState.Die)) {
            RemoveMaterialState(ActorMaterialState.Die);
            
            if (null != modelController)
            {
                modelController.SetMaterial_Ash(false);
            }
        }
    }

    public void AddMaterialEffect_Affect(GDS_SkillAffect _script) {
        // Actors marked NoStruck get no affect tints or hit tints at all.
        if ( Helper_Actor.IsNoStruck(owner.actorScript) )
            return;

        // Only poison, bleed and stone push a color. For example, poison then bleed shows bleed,
        // and removing bleed shows poison again.
        if ( IsAffectMatrialType(_script.AffectConditionType) ) {
            Color color = GetAffectColor(_script.AffectConditionType);
            _affectColorList.Add(color);
            UpdateMaterial_Affect();
        }
    }

    public void RemoveMaterialEffect_Affect( GDS_SkillAffect _script ) {
        if ( Helper_Actor.IsNoStruck(owner.actorScript) )
            return;

        // Removal needs a non-empty list. Removing a color that was never added leaves the list
        // unchanged and reapplies the current top color.
        if ( _script != null && 0 < _affectColorList.Count && IsAffectMatrialType(_script.AffectConditionType) ) {
            Color color = GetAffectColor(_script.AffectConditionType);
            _affectColorList.Remove(color);
            UpdateMaterial_Affect();
        }
    }
    
    public void StopMaterial_Affect() {
        if (IsMaterialState(ActorMaterialState.Affect)) {
            RemoveMaterialState(ActorMaterialState.Affect);
            
            _affectColorList.Clear();
            
            if (null != modelController) {
                modelController.SetMaterial_Struck(false, default(Color));
            }
        }
    }
    
    public void ApplyMaterial_Struck(GDE_ActorElement _element_type, float _time = 0.1f) {
        if ( Helper_Actor.IsNoStruck(owner.actorScript) )
            return;

        // A new hit tint replaces the current one only if it lasts at least as long as the time
        // remaining. With 0.05 s left, a 0.1 s hit restarts the tint. With 0.3 s left, a 0.1 s hit
        // is ignored.
        if (null != modelController && _struckTime <= _time) {
            AddMaterialState(ActorMaterialState.Struck);
            
            _struckTime = _time;
            
            Color color = GetStruckColor(_element_type);
            modelController.SetMaterial_Struck(true, color);
        }
    }
    
    public void StopMaterial_Struck() {
        _struckTime = 0.0f;
        
        if (IsMaterialState(ActorMaterialState.Struck)) {
            RemoveMaterialState(ActorMaterialState.Struck);
            
            if (null != modelController) {
                // After the hit tint ends, the newest affect color comes back if any affect is
                // still listed.
                if (0 < _affectColorList.Count) {
                    UpdateMaterial_Affect();
                }
                else {
                    modelController.SetMaterial_Struck(false, default(Color));
                }
            }
        }
    }
    
    public void ApplyMaterial_ActiveSkill() {
        if (false == IsMaterialState(ActorMaterialState.ActiveSkill)) {
            AddMaterialState(ActorMaterialState.ActiveSkill);
            
            if (null != modelController) {
                // The ambient material stays off while the active skill runs, and
                // StopMaterial_ActiveSkill turns it back on.
                modelController.SetMaterial_Ambient(false);
            }
        }
    }

    public void StopMaterial_ActiveSkill() {
        if (IsMaterialState(ActorMaterialState.ActiveSkill)) {
            RemoveMaterialState(ActorMaterialState.ActiveSkill);
            
            if (null != modelController) {
                modelController.SetMaterial_Ambient(true);
            }
        }
    }
    
    public Transform GetBone(BONE_TYPE eBoneType) {
        if ((null != modelController)) {
            return modelController.GetBone(eBoneType);
        }
        
        return null;
    }
	
	public float GetHpbarHeightOffset() {
		if ((null != modelController)) {
			return modelController.hpbarHeightOffset;
		}
		
		return 0f;
	}
    
    // -------------------------------------------------------
    // private
    
    private void UpdateMaterial_Affect() {
        if (null != modelController) {
            int count = _affectColorList.Count;
            
            if (0 < count) {
                AddMaterialState(ActorMaterialState.Affect);
                // The most recently added affect color is the one displayed.
                Color color = _affectColorList[count - 1];
                modelController.SetMaterial_Struck(true, color);
            }
            else {
                // An empty list clears both the Affect flag and the tint.
                StopMaterial_Affect();
            }
        }
    }
    
    public void OnChangeAlpha(float fAlpha) {
        if ((null != modelController)) {
            // Visibility is all or nothing. Any alpha below 1.0, such as 0.5, hides the model, and
            // 1.0 shows it.
            modelController.SetModelHide((fAlpha < 1.0f));
        }
    }
    
    // -------------------------------------------------------
    // private function
    
    private Color GetStruckColor(GDE_ActorElement _element_type) {
        switch(_element_type) {
        case GDE_ActorElement.Fire:
            return GameConst.StruckColor_Fire;
        case GDE_ActorElement.Water:
            return GameConst.StruckColor_Water;
        case GDE_ActorElement.Earth:
            return GameConst.StruckColor_Earth;
        // Elements without their own color use the normal struck color.
        default:
            return GameConst.StruckColor_Normal;
        }
    }
    
    private Color GetAffectColor(GDE_ConditionType _type) {
        switch(_type) {
        case GDE_ConditionType.DoT_Poison:
            return GameConst.AffectColor_Poison;
        case GDE_ConditionType.DoT_Bleed:
            return GameConst.AffectColor_Bleed;
        case GDE_ConditionType.CC_Stone:
            return GameConst.AffectColor_Stone;
        case GDE_ConditionType.CC_Freezing:
            return GameConst.AffectColor_Freeze;
        default:
            return GameConst.StruckColor_Normal;
        }
    }
    
    /// <summary>
    /// Freezing has a color in GetAffectColor, but it is not listed here, so it never pushes a
    /// tint.
    /// </summary>
    private bool IsAffectMatrialType(GDE_ConditionType _type) {
        switch(_type) {
        case GDE_ConditionType.DoT_Poison:
        case GDE_ConditionType.DoT_Bleed:
        case GDE_ConditionType.CC_Stone:
            return true;
        default:
            return false;
        }
    }

    private void AddMaterialState(ActorMaterialState _state) {
        _matrialState |= _state;
    }
    private void RemoveMaterialState(ActorMaterialState _state) {
        // Clears only the given bits and leaves the other flags set.
        _matrialState = _matrialState & ~_state;
    }
    private bool IsMaterialState(ActorMaterialState _state) {
        return !( 0 == (_matrialState & _state) );
    }

    // -------------------------------------------------------
    // model load

    /// <summary>
    /// ActorModel 번들에서 액터 모델을 읽어 캐릭터 아래에 붙인다. 번들에 모델이 없으면 빈 모델 오브젝트를 쓴다.
    /// </summary>
    private bool LoadModel(GDS_Actor _script) {
        if (null == _script) {
            return false;
        }

        UnloadModel();

        // The model name falls back to the bundle name when Model is empty. A missing asset is
        // replaced by an empty GameObject, so the actor still gets a transform and a controller.
        string modelName = string.IsNullOrEmpty(_script.Model) ? _script.Bundle : _script.Model;
        GameObject model = AssetBundleManager.LoadAsGameObject(AssetBundlePath.ACTOR_MODEL + "/" + modelName);
        if (null == model) {
            model = new GameObject(modelName);
        }
        model.name = modelName;

        modelTransform = model.transform;
        // The model is parented under the actor with zero local position and identity local
        // rotation, so it sits exactly at the actor's origin.
        modelTransform.SetParent(owner.actorTransform, false);
        modelTransform.localPosition = Vector3.zero;
        modelTransform.localRotation = Quaternion.identity;

        ActorModelController controller = model.GetComponent<ActorModelController>();
        // If the prefab has no controller, one is added to the model.
        if (null == controller) {
            controller = model.AddComponent<ActorModelController>();
        }
        modelController = controller;
        current_model_script = _script;

        // Animation is initialized first, then scaling runs, which resets the x sign, and then
        // mirroring restores it.
        modelController.InitAnimation(_script);
        UpdateModelScale();
        UpdateModelMirroring();
        return true;
    }

    private void UnloadModel() {
        if (null != modelController) {
            modelController.Release();
            modelController = null;
        }

        if (null != modelTransform) {
            // Object.Destroy takes effect at the end of the frame. The reference is cleared
            // immediately, so a later LoadModel does not touch the old model.
            UnityEngine.Object.Destroy(modelTransform.gameObject);
            modelTransform = null;
        }

        // Tint and material bookkeeping are reset together with the model, because they belonged
        // to the old controller.
        _affectColorList.Clear();
        _matrialState = ActorMaterialState.None;
        _struckTime = 0.0f;
    }

    /// <summary>
    /// 변이(CC_Polymorph)는 AffectConditionParam 의 액터 모델로 바꾸고 풀리면 되돌린다.
    /// 석화·빙결은 애니메이션을 멈춘다.
    /// </summary>
    private void OnChangedAffectSkill(GDS_SkillAffect _affect_script, uint _serial, bool _is_added) {
        if (null == _affect_script) {
            return;
        }

        switch (_affect_script.AffectConditionType) {
            case GDE_ConditionType.CC_Polymorph: {
                // When the affect is added, the replacement actor data is looked up by the id in
                // AffectConditionParam. When it is removed, the owner's own actorScript is
                // reloaded. Nothing happens if the lookup fails or that model is already loaded.
                GDS_Actor polymorph = _is_added ? GameDataSheetManager.GetData<GDS_Actor>((int)_affect_script.AffectConditionParam) : owner.actorScript;
                if (null != polymorph && polymorph != current_model_script) {
                    // The current clip is read before LoadModel releases the old controller, so
                    // the new controller can continue the same state through
                    // RefreshModelController.
                    ANIM_STATE curAnim = (null != modelController) ? modelController.GetCurAniID() : ANIM_STATE.IDLE;
                    if (LoadModel(polymorph)) {
                        owner.actorAnimation.RefreshModelController(curAnim);
                    }
                }
                break;
            }
            case GDE_ConditionType.CC_Stone:
            case GDE_ConditionType.CC_Freezing:
                // After a stone or freeze is removed, the pause stays on if the affect handle
                // still reports either condition. It turns off only when neither remains.
                owner.actorAnimation.pause_for_stone = _is_added || owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Stone) || owner.actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Freezing);
                break;
        }
    }
}
