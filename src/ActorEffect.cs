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
    
    /// <summary>
    /// This subscribes on owner.eventHandle without a null check, so the event handle must exist
    /// before Init.
    /// </summary>
    public override bool Init() {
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
    
    
    
}
