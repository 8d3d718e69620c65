/*
 * Spawns visual effects for an actor whenever its event handle raises eventFireEffect.
 * OnFireEffect loads the named prefab from the effect bundle. If the prefab carries an FXEffect,
 * it is attached to the requested bone, using the actor's scale and current pause state.
 */
using UnityEngine;

using GDS_ClientDefine;
using Dic_string_GDS_Skill	= System.Collections.Generic.Dictionary<string, GDS_ClientDefine.GDS_Skill>;

public partial class ActorEffect : ActorHandle {
    public ActorEffect(Actor owner) : base( owner, ActorHandleType.Effect) {
    }

    public override void Awake() {
    }

    public override void Destory() {
    }
    
    public override bool Init() {
        // These subscriptions are paired with the removals in Release.
        owner.eventHandle.eventFireEffect     += OnFireEffect;
        owner.eventHandle.eventChangedPause   += OnChangedPause;
        
        return true;
    }
    
    public override void Release() {
        owner.eventHandle.eventFireEffect   -= OnFireEffect;
        owner.eventHandle.eventChangedPause -= OnChangedPause;
    }

    public override void Update(float _delta_time) {
    }
    
    private void OnChangedPause(bool pause) {
    }

    /// <summary>
    /// 이펙트를 캐릭터의 본에 붙여 생성합니다. 이펙트 번들에 없는 이펙트는 생략합니다.
    /// </summary>
    public void OnFireEffect(FireEffectInfo _fire_info) {
        // Empty effect names and assets missing from the bundle are skipped without error.
        if (string.IsNullOrEmpty(_fire_info.sEffectName))
            return;

        GameObject effectObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + _fire_info.sEffectName);
        if (null == effectObject)
            return;

        FXEffect effect = effectObject.GetComponent<FXEffect>();
        // A loaded object without an FXEffect component is left as it is, without initialization.
        if (null != effect) {
            effect.Init_Normal(owner.actorTransform, owner.actorModel.GetBone(_fire_info.eBoneType), owner.actorModel.multipleScale, owner.isPause, ref _fire_info);
        }
    }
    
    
    
}
