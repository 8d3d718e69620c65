/*
 * Drives the on-screen aiming of a special skill. BeginSpecialSkill records the caster, creates
 * hidden circle effects, starts the highlight helper, subscribes to the caster's death,
 * target-change and battlefield-clear events, and aims once at the drag position. UpdateDrag then
 * turns each drag point into a ground position, which SetTargetPos passes to the caster's
 * FindSpecialFirstTarget. While aiming, Update keeps the caster circle and range strip under the
 * caster and runs a coroutine that refreshes the highlighted actors every half second of unscaled
 * time. EndSpecialSkill undoes all of this, and both calls are gated by isBegined, so each
 * subscription is added and removed once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class SpecialSkillUIController : MonoBehaviour
{
    static SpecialSkillUIController _instance = null;
    /// <summary>
    /// Created on first access as a new GameObject carrying this component; later accesses return
    /// that same instance.
    /// </summary>
    static public SpecialSkillUIController Instance
    {
        get
        {
            if( null == _instance )
            {
                _instance = new GameObject(){ name = "SpecialSkillUIController" }.AddComponent<SpecialSkillUIController>();
            }

            return _instance;
        }
    }

    public bool IsActivated { get { return isBegined; } }
    
    /// <summary>
    /// Holds the highlighted-actor set; its Init and Release are paired with BeginSpecialSkill and
    /// EndSpecialSkill.
    /// </summary>
    SpecialSkillUIController_Highlight _targetController = new SpecialSkillUIController_Highlight();

    
    public List<Actor> highlightActorList {  get { return _targetController.highlightActorList; } }

    

    Actor _owner = null;
    /// <summary>
    /// The actor currently outlined as the chosen target; cleared by ReleaseSelectedTarget.
    /// </summary>
    Actor _curSelectedActor = null;
    bool isBegined = false;

    FXEffect _ownerCircleEffect = null;
    FXEffect _targetCircleEffect = null;
    FXEffect _attack_range_ground_effect = null; //공격 가능한 테라인 테두리.

    /// <summary>
    /// Unscaled seconds counted by UpdateHighlightList; reset at the start of each refresh cycle.
    /// </summary>
    float _elapseUpdataWaitTime = 0.0f;
    /// <summary>
    /// Handle of the running refresh coroutine. Null means none is running, and Update will start
    /// one on its next frame while aiming.
    /// </summary>
    IEnumerator _updateHighlightList = null;

    /// <summary>
    /// Ground collider for drag raycasts; when it is null, UpdateDrag falls back to an analytic
    /// ground intersection.
    /// </summary>
    BoxCollider _terrainCollider = null;


    /// <summary>
    /// Each Create call builds an effect only when its field is null, so calling Init twice does
    /// not duplicate effects.
    /// </summary>
    public void Init()
    {
        CreateOwnerCircleEffect();
        CreateTargetCircleEffect();
    }

    public void Release()
    {
        RemoveOwnerCircleEffect();
        RemoveTargetCircleEffect();
    }

    void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// Subscribed only on the caster, so it is the caster's death that ends aiming.
    /// </summary>
    void OnDieActor( Actor deadActor )
    {
        EndSpecialSkill();
    }

    void OnCurBattleFieldClear( int curBattleFieldIndex )
    {
        EndSpecialSkill();
    }

    //모히카 주인이 변경되면 호출해야할 함수
    public void ChangeSpecialSkillTarget( Actor target )
    {
        // The new selection is read from _owner.specialSkillTarget; the argument is only checked
        // for null. Nothing changes unless aiming is active and that target differs from the
        // outlined one.
        if( null == target )
        {
            return;
        }

        if( null == _owner )
        {
            return;
        }

        if( null == _owner.specialSkillTarget )
        {
            return;
        }

        //모히카콘 된 상태인지 확인.
        if( isBegined )
        {
            //타게팅 대상이 변경 됐는가.
            if( _curSelectedActor != _owner.specialSkillTarget )
            {
                //이전 타겟 하이도 해제
                ReleaseSelectedTarget();

                _curSelectedActor = _owner.specialSkillTarget;

                if( null != _curSelectedActor )
                {
                    // The outline marks the chosen target. GetHighlightTargets applies Light only
                    // to actors with no highlight, so it does not overwrite this outline.
                    _curSelectedActor.actorModel.modelController.SetModelHighlight( ModelHighlightType.Outline );
                }

                // Stops every coroutine on this component, including the pending highlight
                // refresh. That refresh's handle is cleared, so Update restarts it.
                StopAllCoroutines();
                _updateHighlightList = null;
                StartCoroutine( SetTargetSelectEffect() );
            }
        }
    }

    //Actor owner를 따라다녀여
    void Update()
    {
        if( isBegined )
        {
            if( null != _owner )
            {
                if( null == _updateHighlightList )
                {
                    _updateHighlightList = UpdateHighlightList();

                    StartCoroutine( _updateHighlightList );
                }

                UpdateOwnerPosition();
            }
        }
    }

    void UpdateOwnerPosition()
    {
        if( isBegined )
        {
            if( null != _owner )
            {
                if( null != _ownerCircleEffect )
                {
                    _ownerCircleEffect.transform.position = _owner.actorTransform.position;
                }

                if( null != _attack_range_ground_effect )
                {
                    // The range strip follows only the caster's x; y stays 0 and z stays 5,
                    // matching SetAttackRangeGroundEffect.
                    _attack_range_ground_effect.transform.position = new Vector3( _owner.actorTransform.transform.position.x, 0.0f, 5.0f );
                }
            }
        }
    }

    /// <summary>
    /// Waits 0.5 seconds of unscaled time, so the refresh keeps running when Time.timeScale is 0,
    /// then asks the helper to rebuild its list. Clearing the handle at the end lets Update start
    /// the next cycle, giving about one refresh per half second.
    /// </summary>
    IEnumerator UpdateHighlightList()
    {
        _elapseUpdataWaitTime = 0.0f;

        while( _elapseUpdataWaitTime < 0.5f )
        {
            _elapseUpdataWaitTime += Time.unscaledDeltaTime;
            yield return null;
        }

        if( _targetController.UpdateHighlightActor() )
        { 
            UpdateHighlightTargetList();
        }

        _updateHighlightList = null;
    }


    //드레그 하는 동안
    public void UpdateDrag( Vector2 position )
    {
        if( isBegined )
        {
            // The outer check needs the camera's up axis to point above the horizon (a positive
            // dot with world up); otherwise the drag is ignored.
            Transform cameraTransform = Camera.main.transform;

            //타게팅 각도에서 너무 위로 올라가면 타게팅을 할 수 없도록.
            if( Vector3.Dot( Vector3.up, cameraTransform.up ) > 0.0f )
            {
                Vector3 fxPosition = Camera.main.ScreenToWorldPoint( position );

                if( null != _terrainCollider )
                {
                    //drag position과 카메라 방향으로 ray casting을 해서 그곳에 collider(보이지 않는 transform)를 배치한다.
                    Ray ray = new Ray( fxPosition, cameraTransform.forward );
                    RaycastHit hit;

                    // Rays longer than 500 units count as misses and fall through to the branch
                    // that keeps the last position.
                    if( _terrainCollider.Raycast( ray, out hit, 500.0f ) )
                    {
                        //indicator의 position을 캐스팅된 collider의 position으로 잡아준다.
                        SetTargetPos( hit.point );
                    }
                    else if ( null != _targetCircleEffect )
                    {
                        //내 위치랑 좌표계가 벗어난 곳을 벗어나 타겟팅이 날라가지 않도록 처리한다.
                        Vector3 tempPos = _targetCircleEffect.transform.position;
                        // Only x follows the finger; y and z stay where the target circle already
                        // was.
                        tempPos.x = fxPosition.x;

                        SetTargetPos( tempPos );
                    }
                }
                else
                {
                    //터치한 x좌표를 + 카메라 y좌표는 아랫 방향에 존재하므로 카메라와 마주보는 ground collider를 만들지 않는이상 이렇게 처리함.
                    Vector3 fxDir = cameraTransform.forward;

                    //카메라 위치 + 방향이 있을경우 ground collider와 마주치는 곳
                    float dot = Vector3.Dot( -Vector3.up, fxDir );
                    // The angle is derived linearly from the dot: value = 90 * dot degrees.
                    // Looking straight down gives dot 1, value 90 and sin 1, so the point moves y
                    // units along forward and lands at y 0. A dot of 0.5 gives value 45 and sin
                    // about 0.707, so the point moves about 1.414 * y along forward.
                    float value = 90.0f - ( 1.0f - dot ) * 90.0f;

                    value *= Mathf.Deg2Rad;

                    float sinValue = Mathf.Sin( value );

                    // A sin of 0, from a camera looking level, would divide by zero, so no
                    // position is set.
                    if( 0.0f != sinValue )
                    {
                        float csc = fxPosition.y / sinValue;
                        Vector3 IntersectPos = fxPosition + ( fxDir * csc );
                        SetTargetPos( IntersectPos );
                    }
                }
            }
        }
    }

    public void ReleaseSelectedTarget()
    {
        if( null != _curSelectedActor )
        {
            _curSelectedActor.actorModel.modelController.SetModelHighlight( ModelHighlightType.None );

            _curSelectedActor = null;
        }
    }

    /// <summary>
    /// The caster's FindSpecialFirstTarget runs first so the circle can be placed on its result.
    /// With an actor selected, the circle snaps to _owner.specialSkillTarget's position rather than
    /// to the drag point.
    /// </summary>
    void SetTargetPos( Vector3 _pos )
    {
        if( isBegined )
        {
            if( null != _owner )
            {
                _owner.actorSkill.FindSpecialFirstTarget( _pos );
            }

            bool bSelectActor = ( null != _curSelectedActor );

            if( null != _targetCircleEffect )
            {
                if( bSelectActor )
                {
                    _targetCircleEffect.transform.position = _owner.specialSkillTarget.actorTransform.position;
                }
                else
                {
                    _targetCircleEffect.transform.position = _pos;
                }
            }
        }
    }


    void UpdateHighlightTargetList()
    {
    }

    //모든 타겟의 액티브 스킬 머테리얼을 해제한다.
    void AllStopMaterial_ActiveSkill()
    {
        // Resets the active-skill material on every active actor of both sides, not only on
        // highlighted ones, so none keeps it after aiming ends.
        if( null != _owner )
        {
            if( null != _owner.battleStage )
            {
                List<Actor> actorList = _owner.battleStage.GetActorList( ActorType.Player );
                int actorCount = actorList.Count;

                for( int i = 0; i < actorCount; ++i )
                {
                    if( null == actorList[i] )
                    {
                        continue;
                    }

                    if( false == actorList[i].gameObject.activeInHierarchy )
                    {
                      continue;
                    }

                    actorList[i].actorModel.StopMaterial_ActiveSkill();
                }

                actorList = _owner.battleStage.GetActorList( ActorType.Enemy );
                actorCount = actorList.Count;

                for( int i = 0; i < actorCount; ++i )
                {
                    if( null == actorList[i] )
                    {
                        continue;
                    }

                    if( false == actorList[i].gameObject.activeInHierarchy )
                    {
                        continue;
                    }

                    actorList[i].actorModel.StopMaterial_ActiveSkill();
                }
            }
        }
    }

    void RemoveOwnerCircleEffect()
    {
        if( null != _ownerCircleEffect )
        {
            _ownerCircleEffect.Release();
            _ownerCircleEffect = null;
        }
    }

    void RemoveTargetCircleEffect()
    {
        if( null != _targetCircleEffect )
        {
            _targetCircleEffect.Release();
            _targetCircleEffect = null;
        }
    }

    public void SetHideEffect( bool _hide )
    {
        if ( null != _ownerCircleEffect )
        {
            _ownerCircleEffect.SetHide( _hide );
        }

        if( null != _attack_range_ground_effect )
        {
            // Grey tint at alpha 128 normally and 30 when hidden, so the range strip fades instead
            // of vanishing. Reading material gives this renderer its own material instance.
            Color32 colorOffset = new Color32(128, 128, 128, 128);

            if( _hide )
            {
                colorOffset.a = 30;
            }

            MeshRenderer targetRenderer = _attack_range_ground_effect.gameObject.GetComponentInChildren< MeshRenderer >();

            if( null != targetRenderer )
            {
                targetRenderer.material.SetColor( "_TintColor", colorOffset );
            }
        }

        // Hiding also hides the target circle, stops coroutines and clears the outline.
        if( _hide )
        {
            HideTargetSelectEffect();

            ReleaseSelectedTarget();
        }
    }

    /// <summary>
    /// Reads the skill from the first special skill when a special action list exists, and
    /// otherwise from the active skill. With neither, it returns after showing the strip without
    /// resizing it.
    /// </summary>
    void SetAttackRangeGroundEffect()
    {
        //range는 활성화된것만 사용하는 도중이고 group에게 보여주지 않는  현상을 방지하기 위함
        if( null != _attack_range_ground_effect )
        {
            _attack_range_ground_effect.gameObject.SetActive( true );
            _attack_range_ground_effect.SetHide( false );

            GDE_TargetType targetType;
            GDE_SkillFireType skillFireType;

            if( null == _owner.actorSkill.special_action_list )
            {
                if( null == _owner.actorSkill.ActiveSkill )
                {
                    return;
                }

                targetType = _owner.actorSkill.ActiveSkill.Script.TargetType;
                skillFireType = _owner.actorSkill.ActiveSkill.Script.SkillFireType;
            }
            else
            {
                targetType = _owner.actorSkill.firstSpecialSkill.TargetType;
                skillFireType = _owner.actorSkill.firstSpecialSkill.SkillFireType;
            }

            float scale = 0;

            // For example, attack range 3 and DumpDistance 1 give (3 + 1) * 2 + 4 = 12 units wide.
            if( GDE_SkillFireType.InstantRange == skillFireType && GDE_TargetType.Enemy == targetType )
            {
                //no condition
                //full front
                scale = ( _owner.actorStatus.GetAttackRange() + _owner.actorStatus.DumpDistance ) * 2 + 4;
            }
            else
            {
                List<Actor> _enemy_hero_list = _owner.battleStage.GetActorList( ActorType.Enemy );

                float _min_distance = 0.0f;
                Actor _first_target = null;

                // _min_distance starts at 0 and keeps the larger value, so this actually picks the
                // farthest enemy. An empty list leaves _first_target null, and x 0.
                foreach( Actor _target in _enemy_hero_list )
                {
                    float _distance = Vector3.SqrMagnitude( _owner.actorTransform.position - _target.actorTransform.position );
                    if( _min_distance < _distance )
                    {
                        _min_distance = _distance;
                        _first_target = _target;
                    }
                }

                float x = ( null != _first_target ) ? Mathf.Abs( _owner.actorTransform.position.x - _first_target.actorTransform.position.x ) : 0.0f;
                // For example, a farthest enemy 5 units away on x with DumpDistance 1 gives (5 +
                // 1) * 2 + 4 = 16. With no enemies x is 0, giving DumpDistance * 2 + 4.
                scale = ( x + _owner.actorStatus.DumpDistance ) * 2 + 4.0f;
            }

            // The width is truncated to a whole number, so 12.7 becomes 12; y and z scale stay 1.
            _attack_range_ground_effect.transform.localScale = new Vector3( (int)scale, 1, 1 );
            _attack_range_ground_effect.transform.position = new Vector3( _owner.actorTransform.transform.position.x, 0.0f, 5.0f );
        }
    }

    /// <summary>
    /// Shows the target circle and shrinks it from 2.5 to 1 as factor rises by 2 per unscaled
    /// second, which takes about half a second.
    /// </summary>
    IEnumerator SetTargetSelectEffect()
    {
        if( null != _targetCircleEffect )
        {
            _targetCircleEffect.SetHide( false );
            _targetCircleEffect.SetScale( 2.5f );
            float factor = 0.0f;

            while( factor <= 1.0f )
            {
                factor += Time.unscaledDeltaTime * 2.0f;
                factor = ExtendMath.Clamp01( factor );

                _targetCircleEffect.SetScale( ExtendMath.Lerp( 2.5f, 1.0f, factor ) );
                yield return null;
            }
        }

        yield return null;
    }

    void HideTargetSelectEffect()
    {
        // The shrink animation ends together with the refresh coroutine; dropping the handle lets
        // Update begin a fresh refresh.
        StopAllCoroutines();
        _updateHighlightList = null;
        _targetCircleEffect.SetHide( true );
    }

    /// <summary>
    /// 특수 스킬 조준 시작: 시전자 발밑 원, 조준 원, 공격 범위를 보이고 끌기 위치로 조준한다.
    /// </summary>
    public void BeginSpecialSkill( Actor owner, Vector2 position )
    {
        // A second Begin while aiming is already active is ignored, as is a null or invalid
        // caster.
        if( isBegined || null == owner || false == owner.IsValidActor() )
        {
            return;
        }

        _owner = owner;
        isBegined = true;
        _curSelectedActor = null;

        // The effects must exist before SetAttackRangeGroundEffect, UpdateOwnerPosition and
        // UpdateDrag below, which only show or move effects that are not null.
        Init();
        _targetController.Init( _owner );

        _owner.eventHandle.eventDie += OnDieActor;
        _owner.eventHandle.eventChangedSpecialSkillTarget += ChangeSpecialSkillTarget;
        if( null != _owner.battleStage )
        {
            _owner.battleStage.eventBattleFieldClear += OnCurBattleFieldClear;
        }

        if( null != _ownerCircleEffect )
        {
            _ownerCircleEffect.SetHide( false );
        }
        SetAttackRangeGroundEffect();
        UpdateOwnerPosition();
        // Aims once at the starting position, so a target is chosen before the first drag event.
        UpdateDrag( position );
    }

    /// <summary>
    /// 특수 스킬 조준 끝: 효과를 거두고 강조를 푼다. 조준 중이었으면 true.
    /// </summary>
    public bool EndSpecialSkill()
    {
        if( false == isBegined )
        {
            return false;
        }

        isBegined = false;
        // Stops the refresh and shrink coroutines first, so neither resumes after aiming ends.
        StopAllCoroutines();
        _updateHighlightList = null;

        if( null != _owner )
        {
            _owner.eventHandle.eventDie -= OnDieActor;
            _owner.eventHandle.eventChangedSpecialSkillTarget -= ChangeSpecialSkillTarget;
            if( null != _owner.battleStage )
            {
                _owner.battleStage.eventBattleFieldClear -= OnCurBattleFieldClear;
            }
        }

        ReleaseSelectedTarget();
        // Runs while _owner is still set, since it reads the caster's battle stage.
        AllStopMaterial_ActiveSkill();
        _targetController.Release();
        // Release destroys both circle effects and nulls them, so the next BeginSpecialSkill
        // recreates them; the range strip is only deactivated.
        Release();

        if( null != _attack_range_ground_effect )
        {
            _attack_range_ground_effect.gameObject.SetActive( false );
        }

        // Cleared last, because the teardown calls above still read _owner.
        _owner = null;
        return true;
    }

    void CreateOwnerCircleEffect()
    {
        if( null == _ownerCircleEffect )
        {
            _ownerCircleEffect = CreateCircleEffect( "SpecialSkill_OwnerCircle" );
        }
    }

    void CreateTargetCircleEffect()
    {
        if( null == _targetCircleEffect )
        {
            _targetCircleEffect = CreateCircleEffect( "SpecialSkill_TargetCircle" );
        }
    }

    /// <summary>
    /// Effects 번들의 원 이펙트를 숨긴 채 만든다. 번들에 없으면 null.
    /// </summary>
    FXEffect CreateCircleEffect( string _effect_name )
    {
        // The effect is loaded from the EFFECT bundle path joined with the name. A missing object
        // and an object without an FXEffect component both give null.
        GameObject go = AssetBundleManager.LoadAsGameObject( AssetBundlePath.EFFECT + "/" + _effect_name );
        FXEffect effect = ( null != go ) ? go.GetComponent<FXEffect>() : null;
        if( null != effect )
        {
            // Parented under this controller with its local values kept, so it is destroyed along
            // with the controller's GameObject.
            effect.transform.SetParent( transform, false );
            effect.SetHide( true );
        }
        return effect;
    }
}
