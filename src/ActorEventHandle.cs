/*
 * Serves as the actor's event hub. Other handles subscribe to its C# events in their Init and
 * unsubscribe in Release, while game code calls its On methods to raise those events. Each raiser
 * checks for a null delegate, meaning no subscribers, before invoking. OnAnimEvent is the router
 * with real logic: it turns non-attack animation events from ActorAnimation into effect, sound,
 * alpha and screen-direction calls. Screen effects are limited to player actors and to the
 * player's skill-direction option. OnDie and OnChangedPause also notify the global effect manager
 * after their listeners run.
 */
using System;

using UnityEngine;


using GDS_ClientDefine;
using Dic_string_GDS_Skill	= System.Collections.Generic.Dictionary<string, GDS_ClientDefine.GDS_Skill>;


public partial class ActorEventHandle : ActorHandle {
    private static int myCameraSkipCount;
    private static int enemyCameraSkipCount = 0;

    public event Action<FireEffectInfo>                       eventFireEffect               = null;	// 애님 이벤트 : fire effect
    public event Action<FireSoundInfo>                        eventFireSound                = null;	// 애님 이벤트 : fire sound
    /// <summary>
    /// Raised for ALPHA animation events. ActorModel.OnChangeAlpha subscribes to it and hides the
    /// model whenever the value is below 1.0.
    /// </summary>
    public event Action<float>                                eventChangeActorAlpha         = null;	// 애님 이벤트 : change alpha
    public event Action<Actor>                                eventDie                      = null;	// 죽음 이벤트 
    /// <summary>
    /// ActorAnimation and ActorEffect subscribe to this. It is raised through OnChangedPause.
    /// </summary>
    public event Action<bool>                                 eventChangedPause             = null;	// 포우즈 상태 변경
    public event Action<ActorType>                            eventChangedActorType         = null;	// 영웅, 적 타입 변경
    public event Action<Actor>                                eventChangedTarget            = null;	// 타겟 변경
    public event Action<ActorStateType>                       eventChangedActorState        = null;	// 액터 상태 변경
    public event Action<Actor>                                eventChangedSpecialSkillTarget = null;
    public event Action<Actor>                                eventChangedTauntTarget       = null;
    public event Action<Actor>                                eventActiveSkillFire          = null;
    public event Action<Actor, int, int>                      eventChangedHP = null;
    public event Action<Actor, int, int, bool>                eventChangedShieldEnergy = null;
    public event Action<Actor, GDE_AbilityType, float, float> eventChangedAbility = null;
    public event Action<bool>                                 eventChangeCanuseActiveSkill = null;
    public event Action<bool>                                 eventChangeCanuseSpecialSkill = null;
    /// <summary>
    /// ActorAnimation subscribes to refresh speed for Slow affects. ActorModel subscribes for
    /// polymorph, stone and freeze handling.
    /// </summary>
    public event Action<GDS_SkillAffect, uint, bool>          eventChangedSkillAffect       = null;
    public event Action<GDS_Skill, int, int>                  eventChangedSkillStack        = null;
    public event Action<bool, Actor>                          eventChangeCanuseCounterSkill = null;
    public event Action<Actor, ANIM_STATE>                    eventPlayAni = null;
    
    public ActorEventHandle(Actor owner) : base(owner, ActorHandleType.Event)
    {
    }
    
    public override void Awake() {
    }

    public override void Destory() {
    }
    
    public override bool Init() {
        return true;
    }

    /// <summary>
    /// Removing a handler from an event that is already cleared does nothing in C#, so a
    /// subscriber's own Release still works after this runs.
    /// </summary>
    public override void Release() {
        eventFireEffect               = null;
        eventFireSound                = null;
        eventDie                      = null;
        eventChangedPause             = null;
        eventChangedActorType         = null;
        eventChangedTarget            = null;
        eventChangedActorState        = null;
        eventActiveSkillFire          = null;
        eventChangedHP                = null;
        eventChangedShieldEnergy      = null;
        eventChangedAbility           = null;
        eventChangeCanuseActiveSkill  = null;
        eventChangeCanuseSpecialSkill = null;
        eventChangedSkillAffect       = null;
        eventChangedSkillStack        = null;
        eventChangeCanuseCounterSkill = null;
        eventPlayAni                  = null;
    }

    public override void Update(float _delta_time) {
    }

    
    public void OnDie() {
        if (null != eventDie) {
            // Listeners run first, then FXEffectMgr.OnDieActor is called with the actor's
            // transform.
            eventDie(owner);
        }
        
        FXEffectMgr.OnDieActor(owner.actorTransform);
    }

    public void OnChangedPause(bool pause) {
        if (null != eventChangedPause) {
            eventChangedPause(pause);
        }
        
        // The global effect manager gets the actor's transform and the new pause value after the
        // listeners run.
        FXEffectMgr.OnPauseActor(owner.actorTransform, pause);
    }

    public void OnChangedActorType(ActorType actor_type) {
        if (null != eventChangedActorType) {
            eventChangedActorType(actor_type);
        }
    }

    public void OnChangedTarget(Actor _target) {
        if (null != eventChangedTarget) {
            eventChangedTarget(_target);
        }
    }

    public void OnChangedActorState(ActorStateType actor_state) {
        if (null != eventChangedActorState) {
            eventChangedActorState(actor_state);
        }
    }
    
    public void OnChangedSpecialSkillTarget(Actor _target) {
        if (null != eventChangedSpecialSkillTarget) {
            eventChangedSpecialSkillTarget(_target);
        }
    }
    
    public void OnChangedTauntTarget(Actor _target) {
        if(null != eventChangedTauntTarget) {
            eventChangedTauntTarget(_target);
        }
    }
    
    public void OnActiveSkillFire() {
        if (null != eventActiveSkillFire) {
            eventActiveSkillFire(owner);
        }
    }

    // attack-sync is not processed by this
    public void OnAnimEvent(AnimEvent animEvent, string actorBundleName)
    {
        // if animEvent is attackSync, skip the animEvent. Because AttackSync will handle this case.
        if (AnimEventType.IsAttackSync(animEvent.eEventType)) {
            return;
        }

        // if enemy and skill, skip animEvent. Because these events are useless.
        if (IsIgnoreScreenEffectSync(animEvent)) {
            return;
        }
        
        // Each case maps one event kind to its output. EFFECT builds its info from the actor's
        // radius and model scale. SOUND uses the bundle name passed in by ActorAnimation.
        switch (animEvent.eEventType) {
        case ANIMEVENT_TYPE.EFFECT:
            if (null != eventFireEffect) {
                eventFireEffect(FireEffectInfo.GetInfo(animEvent, owner.actorScript.ActorRadius, owner.actorScript.ModelScale));
            }
            break;
        case ANIMEVENT_TYPE.SOUND:
            if (null != eventFireSound) {
                eventFireSound(FireSoundInfo.GetInfo(animEvent, actorBundleName));
            }
            break;
            // ----------------------------------------------------
            // for Actor
        case ANIMEVENT_TYPE.ALPHA:
            if ( null != eventChangeActorAlpha ) {
                // The UsingAlphaSync flag is set only when a listener exists.
                // ActorAnimation.PlayAnimation clears the flag and restores alpha 1.0 when the
                // next clip starts.
                owner.AddPropertyFlag(ActorPropertyFlag.UsingAlphaSync);
                eventChangeActorAlpha(animEvent.info.fActorAlpha);
            }
            break;
            // ----------------------------------------------------
            // for Skill
        case ANIMEVENT_TYPE.CAMERA_MOVE:
            // Camera move, zoom, shake, game speed and background effects check the saved
            // skill-direction option and return early when it is off. Color change does not check
            // it.
            if( DataStorage.Option_Game.LoadSkillDirection() == false ) {
                return;
            }
            
            // Moving toward the target requires a special-skill target. Without one, the event
            // does nothing.
            if ( animEvent.info._scfx_move_to_target ) {
                if ( null != owner.specialSkillTarget )
                    Helper_ScreenEffect.Apply_MoveCamera(owner.specialSkillTarget.actorModel.modelController, animEvent);
            }
            else {
                Helper_ScreenEffect.Apply_MoveCamera(owner.actorModel.modelController, animEvent);
            }
            break;
        case ANIMEVENT_TYPE.CAMERA_ZOOM:
            if( DataStorage.Option_Game.LoadSkillDirection() == false ) {
                return;
            }
            
            Helper_ScreenEffect.Apply_ZoomCamera(animEvent);
            break;
        case ANIMEVENT_TYPE.CAMERA_SHAKE:
            if( DataStorage.Option_Game.LoadSkillDirection() == false ) {
                return;
            }
            
            Helper_ScreenEffect.Apply_ShakeCamera(animEvent);
            break;
        case ANIMEVENT_TYPE.GAME_SPEED:
            if( DataStorage.Option_Game.LoadSkillDirection() == false ) {
                return;
            }
            
            Helper_ScreenEffect.Apply_GameSpeed(animEvent);
            break;
        case ANIMEVENT_TYPE.CAMERA_COLORCHANGE:
            Helper_ScreenEffect.Apply_ColorChange(animEvent);
            break;
        case ANIMEVENT_TYPE.CAMERA_DARKCHANGE:
            // Dark change has no action here, although it still goes through the screen-effect
            // filter.
            break;
        case ANIMEVENT_TYPE.BG_EFFECT:
            if( DataStorage.Option_Game.LoadSkillDirection() == false ) {
                return;
            }
            
            // The background effect is applied only to the battle map object, as seen through the
            // current battlefield's camera.
            System.Collections.Generic.List<GameObject> objlist = new System.Collections.Generic.List<GameObject>();
            objlist.Add(owner.battleStage.mapObjectInstance);
            Camera cam = owner.battleStage.curBattleField.battleFieldView.fieldCamera;
            Helper_ScreenEffect.Apply_BGEffect(cam, animEvent, objlist);
            break;
        }
        
    }

    /// <summary>
    /// 화면 연출(카메라, 게임 속도, 배경) 이벤트는 영웅 것만 쓴다. 화면 효과를 끈 경우에도 쓰지 않는다.
    /// </summary>
    private bool IsIgnoreScreenEffectSync(AnimEvent animEvent) {
        switch (animEvent.eEventType) {
        case ANIMEVENT_TYPE.CAMERA_MOVE:
        case ANIMEVENT_TYPE.CAMERA_ZOOM:
        case ANIMEVENT_TYPE.CAMERA_SHAKE:
        case ANIMEVENT_TYPE.CAMERA_DARKCHANGE:
        case ANIMEVENT_TYPE.CAMERA_COLORCHANGE:
        case ANIMEVENT_TYPE.GAME_SPEED:
        case ANIMEVENT_TYPE.BG_EFFECT:
            // An enemy actor's CAMERA_SHAKE returns true and is ignored. A player actor's
            // CAMERA_SHAKE returns true only while ScreenEffectMgr.useScreenEffect is false.
            return false == ScreenEffectMgr.useScreenEffect || false == owner.isPlayerType;
        default:
            return false;
        }
    }

    public void OnChangedHP(int curHP, int maxHP) {
        if (null != eventChangedHP) {
            // The HP, shield and ability raisers add the owning actor to the arguments they pass,
            // so a single listener can tell actors apart.
            eventChangedHP(owner, curHP, maxHP);
        }
    }

    public void OnChangedShieldEnergy(int curShieldEnergy, int maxShieldEnergy, bool absAbsorb) {
        if (null != eventChangedShieldEnergy) {
            eventChangedShieldEnergy(owner, curShieldEnergy, maxShieldEnergy, absAbsorb);
        }
    }

    public void OnChangedAbility(GDE_AbilityType abilType, float before, float final) {
        if (null != eventChangedAbility) {
            eventChangedAbility(owner, abilType, before, final);
        }
    }
    
    public void OnChangedCanuseActiveSkill(bool bAble) {
        if (null != eventChangeCanuseActiveSkill) {
            eventChangeCanuseActiveSkill(bAble);
        }
    }
    
    public void OnChangedCanuseSpecialSkill(bool bAble) {
        if (null != eventChangeCanuseSpecialSkill) {
            eventChangeCanuseSpecialSkill(bAble);
        }
    }

    public void OnChangedSkillAffect(GDS_SkillAffect affect_script, uint affectSerialID, bool isAdd) {
        if (null != eventChangedSkillAffect) {
            eventChangedSkillAffect(affect_script, affectSerialID, isAdd);
        }
    }

    public void OnChangedSkillStack(GDS_Skill skillScript, int curr, int max) {
        if (null != eventChangedSkillStack) {
            eventChangedSkillStack(skillScript, curr, max);
        }
    }

    public void OnChangeCanuseCounterSKill(bool bAble, Actor target) {
        if (null != eventChangeCanuseCounterSkill) {
            eventChangeCanuseCounterSkill(bAble, target);
        }
    }
    
    public void OnPlayAnimation(Actor owner, ANIM_STATE state) {
        if (null != eventPlayAni) {
            // The actor argument is forwarded, not the owner field, because the parameter shadows
            // that field.
            eventPlayAni(owner, state);
        }
    }

}
