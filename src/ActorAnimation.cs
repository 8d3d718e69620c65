/*
 * Connects an actor to its model's animation controller, passing on playback, speed and pause
 * requests and collecting the animation events the controller raises. Each event that arrives in
 * OnAnimSyncEvent goes into a queue for its type and is also handed to the actor's event handle.
 * Gameplay code then pulls attack events with PopEvent, which counts pops per type to mark the
 * first hit of a clip. PlayAnimation and RefreshModelController empty the queues and counters, so
 * queued events and first-hit tracking restart with each clip. Pause comes from two sources, the
 * actor's pause event and the stone flag, and either one keeps the animation stopped.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GDS_ClientDefine;
using Dic_string_GDS_Skill = System.Collections.Generic.Dictionary<string, GDS_ClientDefine.GDS_Skill>;

public class ActorAnimation : ActorHandle {
    /// <summary>
    /// Holds the last value received from the actor's pause event. IsPause combines it with
    /// _pause_for_stone.
    /// </summary>
    protected      bool                   _pause;
    protected      UnityEngine.Animation  _anim;
    public         bool                   _pause_for_stone = false;
    
    private        ActorModelController   _modelController  = null;
    private        float                  _fLastAnimationSpeed = 1.0f;
    /// <summary>
    /// Records that a DontMoveOnlyAttack teleport hit was already reported as the first hit.
    /// PlayAnimation resets it, and so does popping any other kind of teleport hit.
    /// </summary>
    private        bool                   isFirstHit_for_TeleportHitType = false;
    
    
    // EventAnimation: 'Pop' index
    private int[] _EventPopIndex = new int[13];
    // EventAnimation: 'Event' stack
    private List<AnimEvent>[] _eventStackArray = new List<AnimEvent>[13];
    

    
    public ActorAnimation(Actor owner) : base(owner, ActorHandleType.Animation) {
    }
    
    // -------------------------------------------------------
    // Getter & Setter
    
    public bool pause_for_stone {
        get {
            return _pause_for_stone;
        }
        set {
            // Only a real change calls ChangedAnimationPause, so assigning the same value again
            // sends no extra pause or resume to the controller.
            if (_pause_for_stone != value) {
                _pause_for_stone = value;
                ChangedAnimationPause();
            }
        }
    }
    
    public float AnimationSpeed {
        get {
            return _fLastAnimationSpeed;
        }
    }
    
    // -------------------------------------------------------
    
    public override void Awake() {
        // Every slot gets its own list here. OnAnimSyncEvent and PopEvent index the array by event
        // type without a null check, so Awake must run before any event arrives.
        for (int i = 0, max = _eventStackArray.Length; i < max; ++i) {
            _eventStackArray[i] = new List<AnimEvent>();
        }
    }

    public override void Destory() {
        // Unlike Release, this nulls the lists, so the queues cannot be used again until Awake
        // recreates them.
        for (int i = 0, max = _eventStackArray.Length; i < max; ++i) {
            if (null != _eventStackArray[i]) {
                _eventStackArray[i].Clear();
                _eventStackArray[i] = null;
            }
        }
    }
    
    public void RefreshModelController(ANIM_STATE newAnimState) {
        
        if ((null != _modelController)) {
            // The handler is detached from the old controller before the new one is read, so it
            // does not stay attached to a replaced model.
            _modelController.eventAnimSync -= this.OnAnimSyncEvent;
            _modelController = null;
        }
        
        _modelController = owner.actorModel.modelController;
        
        if ((null != _modelController)) {
            _modelController.eventAnimSync += this.OnAnimSyncEvent;
        }

        // Events queued from the old model's clip are dropped, and the pop counters are reset with
        // them.
        ClearEventStack();
        
        // ANIM_STATE.END means the clip is not replayed. Any other state is restarted on the new
        // controller, which is how ActorModel keeps the current clip after a polymorph swap.
        if (ANIM_STATE.END != newAnimState) {
            PlayAnimation(newAnimState);
        }
    }
    
    public override bool Init() {
        _modelController = owner.actorModel.modelController;
        if ((null != _modelController)) {
            _modelController.eventAnimSync += this.OnAnimSyncEvent;
        }
        
        // The pause and skill-affect subscriptions are skipped when the owner has no event handle.
        if (owner.eventHandle != null) {
            owner.eventHandle.eventChangedPause       += OnChangedPause;
            owner.eventHandle.eventChangedSkillAffect += OnChangedAffect;
        }
        
        return true;
    }

    public override void Release() {
        if ((null != _modelController)) {
            _modelController.eventAnimSync -= this.OnAnimSyncEvent;
            _modelController = null;
        }
        if (owner.eventHandle != null) {
            owner.eventHandle.eventChangedPause       -= OnChangedPause;
            owner.eventHandle.eventChangedSkillAffect -= OnChangedAffect;
        }
        
        // Release empties the queues but keeps the lists, so the handle can be initialized again
        // without running Awake.
        for (int i = 0, max = _eventStackArray.Length; i < max; ++i) {
            if (null != _eventStackArray[i]) {
                _eventStackArray[i].Clear();
            }
        }
        
        _pause = false;
        _pause_for_stone = false;
    }
    
    public override void Update(float _delta_time) {
        if ((null != _modelController)) {
            // Along with the frame time, the controller is told whether the owner is currently in
            // the PauseStruck state.
            bool isPauseStruck = (ActorStateType.PauseStruck == owner.curState) ? true : false;
            _modelController.UpdateAnimtion(_delta_time, isPauseStruck);
        }
    }

    public void OnChangedPause(bool pause) {
        _pause = pause;
        
        ChangedAnimationPause();
    }
    
    public void OnChangedAffect(GDS_SkillAffect _affect_script, uint _victim_serial, bool _is_added) {
        if (_affect_script == null ) {
            return;
        }
        
        // Only Slow affects trigger a speed refresh, both when they are added and when they are
        // removed. The new speed is read from the actor's affect handle, not from this affect
        // script.
        if (GDE_ConditionType.Slow != _affect_script.AffectConditionType) {
            return;
        }
        
        UpdateAnimSpeed();
    }
    
    public void UpdateAnimSpeed() {
        if ((null != _modelController)) {
            _modelController.OnChangedAnimSpeed(owner.actorAffect.ratioMultiplyAniSpeed);
        }
    }
    
    public float CurrentAniSpeed() {
        if ((null != _modelController)) {
            return _modelController.CurrentAniSpeed();
        }
        
        // Without a controller the normal speed of 1.0 is reported.
        return 1.0f;
    }
    
    private bool IsPause() {
        // Either source alone keeps the animation paused. For example, with pause true and stone
        // true, clearing pause still leaves the animation stopped.
        return (_pause || _pause_for_stone);
    }

    private void ChangedAnimationPause() {
        if ((null != _modelController)) {
            if (IsPause()) {
                _modelController.PauseAnimation();
            }
            else {
                _modelController.ResumeAnimation();
            }
        }
    }

    private void OnAnimSyncEvent(AnimEvent _anim_event) {
        // The event is queued under its own type for later PopEvent calls and also dispatched at
        // once to the event handle. The event handle ignores attack-sync kinds, so attack-sync
        // events reach gameplay only through PopEvent.
        _eventStackArray[(int)_anim_event.eEventType].Add(_anim_event);
        
        owner.eventHandle.OnAnimEvent(_anim_event, owner.actorScript.Bundle);
    }
    
    public int GetTotalEventCount(ANIMEVENT_TYPE eType) {
        if ((null != _modelController)) {
            // Counts the events of this type in whichever clip the controller is playing now.
            return _modelController.GetTotalAnimEventCount(_modelController.GetCurAniID(), eType);
        }
        
        return 0;
    }
    
    public int GetTotalEventCount(ANIM_STATE eAnimState, ANIMEVENT_TYPE eType) {
        if ((null != _modelController)) {
            return _modelController.GetTotalAnimEventCount(eAnimState, eType);
        }
        
        return 0;
    }

    /// <summary>
    /// Removes and returns the oldest queued event of eType, at index 0, so the queue is first in,
    /// first out. When nothing is queued it returns null and isFirstHit stays false.
    /// </summary>
    public AnimEvent PopEvent(ANIMEVENT_TYPE eType, out bool isFirstHit) {
        isFirstHit = false;
        
        if (0 < _eventStackArray[(int)eType].Count) {
            AnimEvent animEvent = _eventStackArray[(int)eType][0];
            _eventStackArray[(int)eType].RemoveAt(0);
            
            // sync attack var check : first hit
            int popIndex = ++_EventPopIndex[(int)eType];
            
            // First hit is decided only for attack-sync kinds. For HIT and PROJECTILE it is true
            // only on the first pop since the last clear. Popping three HIT events after
            // PlayAnimation gives popIndex 1, 2, 3 and isFirstHit true, false, false.
            if (AnimEventType.IsAttackSync(animEvent.eEventType)) {
                if (ANIMEVENT_TYPE.HIT == eType || ANIMEVENT_TYPE.PROJECTILE == eType) {
                    isFirstHit = (1 == popIndex);
                }
                else if (ANIMEVENT_TYPE.TELEPORT_HIT == eType) {
                    // For teleport hits, only the first DontMoveOnlyAttack event in a run reports
                    // a first hit, and the pop counter plays no part. Any other kind of teleport
                    // hit clears the latch, so the next DontMoveOnlyAttack counts as first again.
                    if (TELEPORT_HIT_TYPE.DontMoveOnlyAttack == animEvent.eTeleportHitType) {
                        if ( false == isFirstHit_for_TeleportHitType ) {
                            isFirstHit = isFirstHit_for_TeleportHitType = true;
                        }
                    }
                    else {
                        isFirstHit_for_TeleportHitType = false;
                    }
                }
            }
            
            return animEvent;
        }
        
        return null;
    }

    // if there is any immune sync
    public bool HasImmuneSync() {
        // (1) if there is any 'teleport-hit' action
        int teleportSyncMaxCount = GetTotalEventCount(ANIMEVENT_TYPE.TELEPORT_HIT);
        // This is true only when the current clip contains teleport-hit events and at least one of
        // them has been popped since the last clear.
        if (0 < teleportSyncMaxCount && 0 < _EventPopIndex[(int)ANIMEVENT_TYPE.TELEPORT_HIT])
        {
            return true;
        }

        // (2) if there is any any 'Alpha' action
        int alphaSyncCount = GetTotalEventCount(ANIMEVENT_TYPE.ALPHA);
        // ALPHA events are counted as popped only when PopEvent is called for ALPHA. Dispatching
        // them to the event handle does not increase the counter.
        if (0 < alphaSyncCount && 0 < _EventPopIndex[(int)ANIMEVENT_TYPE.ALPHA]) {
            return true;
        }

        return false;
    }
    
    public bool IsAleadyPop_AttackSync() {
        // Checks each of the 13 event types and reports whether any attack-sync kind has been
        // popped since the last clear.
        for (int i = 0; i < 13; ++i) {
            if (AnimEventType.IsAttackSync((ANIMEVENT_TYPE)i)) {
                if (0 < _EventPopIndex[i]) {
                    return true;
                }
            }
        }
        return false;
    }
    
    public AnimEvent PopEvent_BySkillFireType(GDE_SkillFireType eSkillFireType, out bool isFirstHit, out ANIMEVENT_TYPE eAnimEventType) {
        isFirstHit = false;
        // Any fire type other than Projectile or TeleportHit falls back to HIT. The chosen type is
        // returned to the caller through eAnimEventType.
        eAnimEventType = ANIMEVENT_TYPE.HIT;

        if (GDE_SkillFireType.Projectile == eSkillFireType) {
            eAnimEventType = ANIMEVENT_TYPE.PROJECTILE;
        }
        else if (GDE_SkillFireType.TeleportHit == eSkillFireType) {
            eAnimEventType = ANIMEVENT_TYPE.TELEPORT_HIT;
        }

        return PopEvent(eAnimEventType, out isFirstHit);
    }
    
    private void ClearEventStack() {
        for (int i = 0, max = _eventStackArray.Length; i < max; ++i) {
            if (null != _eventStackArray[i]) {
                _eventStackArray[i].Clear();
            }
            // The pop counter is reset even when the list is null after Destory.
            _EventPopIndex[i] = 0;
        }
    }
    
    public void PlayAnimation(ANIM_STATE eState, float fSpeed = 1.0f, float start_normal_time = 0.0f) {
        
        // Clears everything tied to the previous clip before starting the new one. This covers the
        // teleport first-hit latch, any alpha change left by an ALPHA event, and the event queues
        // with their pop counters. Setting alpha to 1.0 unhides the model through
        // ActorModel.OnChangeAlpha.
        isFirstHit_for_TeleportHitType = false;
        
        if ( owner.IsPropertyFlag(ActorPropertyFlag.UsingAlphaSync) ) {
            owner.RemovePropertyFlag(ActorPropertyFlag.UsingAlphaSync);
            owner.actorModel.OnChangeAlpha(1.0f);
        }
        
        ClearEventStack();

        if ((null != _modelController)) {
            _modelController.PlayAnimation(eState, fSpeed, start_normal_time, 1.0f);
        }
    }
    
    public bool IsExistAnimation(ANIM_STATE _eState) {
        if ((null != _modelController)) {
            return _modelController.IsExistAnimation(_eState);
        }
        return false;
    }
    
    /// <summary>
    /// 현재 재생 중인 애니메이션을 리턴합니다.
    /// </summary>
    public ANIM_STATE GetCurAnimState()
    {
        if ((null != _modelController))
        {
            return _modelController.GetCurAniID();
        }

        // Without a controller this reports IDLE.
        return ANIM_STATE.IDLE;
    }
    
    /// <summary>
    /// Determines whether this animation is almost end.
    /// </summary>
    /// <returns>
    /// If almost end: return true
    /// elif on playing: return false
    /// </returns>
    public bool IsAlmostEnd() {
        if ((null != _modelController)) {
            return _modelController.IsAnimationEnd();
        }
        // Without a controller this reports true, so a caller waiting for the end of the clip goes
        // ahead.
        return true;
    }

    public bool IsAlmostEnd(float ratio) {
        if ((null != _modelController)) {
            // The ratio is passed to the controller, which decides the threshold. Without a
            // controller this also reports true.
            return _modelController.IsAnimationEnd(ratio);
        }
        return true;
    }
};
