/*
 * Tracks which actors are lit up while a special skill is aimed. Init hides every hp bar, then
 * snapshots the candidate group on the skill's target side. Each UpdateHighlightActor call
 * recomputes the wanted set from that group; when it differs in content or order, stale actors are
 * removed, new ones added and the list reordered to match. A listed actor has its hp bar forced
 * visible, the active-skill material applied and a death handler attached, and DelHighlightActor
 * and Release undo exactly these. A highlighted actor's death also removes it from the candidate
 * group, so later refreshes cannot bring it back.
 */
using UnityEngine;
using System.Collections.Generic;


public class SpecialSkillUIController_Highlight
{
    /// <summary>
    /// Caster whose skill decides the target side; it is null after Release, which makes
    /// UpdateHighlightActor return false.
    /// </summary>
    Actor _owner = null;

    List<Actor> _highlightActorList = new List<Actor>();

    public List<Actor> highlightActorList { get { return _highlightActorList; } }

    /// <summary>
    /// Order matters: hp bars are hidden before the group is built so that only highlighted actors
    /// end up showing bars, and the group must exist before UpdateHighlightActor reads it.
    /// </summary>
    public void Init( Actor owner )
    {
        _owner = owner;

        HideAllActorHpbar();
        GetSkillTargetGroup();
        UpdateHighlightActor();
    }

    public void Release()
    {
        int cnt = highlightActorList.Count;
        // Walks backwards because DelHighlightActor removes the entry at each index.
        for ( int i = cnt - 1; i >= 0 ; --i )
        {
            DelHighlightActor( highlightActorList[i] );
        }
        highlightActorList.Clear();

        _owner = null;
    }

    /// <summary>
    /// Candidate snapshot taken at Init; afterwards it only shrinks, through OnDieHighlightActor.
    /// </summary>
    private List<Actor> _highlightSkillTargetGroup = new List<Actor>();
    /// <summary>
    /// Reused buffer for the wanted set, so no new list is allocated on each refresh.
    /// </summary>
    private List<Actor> _highlightActorList_temp = new List<Actor>();
    private List<Actor> _distance_sort_temp = new List<Actor>();
    /// <summary>
    /// Returns true only when the highlighted list was rebuilt, which tells the caller to refresh
    /// its own view.
    /// </summary>
    public bool UpdateHighlightActor()
    {
        if( null != _owner )
        {
            GetHighlightTargets( _highlightActorList_temp );

            // Comparison is by order, so the same actors in a different order also count as a
            // change and trigger a rebuild.
            if ( IsChangeList( highlightActorList, _highlightActorList_temp ) )
            {
                int cnt = highlightActorList.Count;
                for ( int i = cnt - 1; i >= 0 ; --i )
                {
                    if ( false == _highlightActorList_temp.Contains( highlightActorList[i] ) )
                    {
                        DelHighlightActor( highlightActorList[i] );
                    }
                }

                cnt = _highlightActorList_temp.Count;

                for ( int i = 0; i < cnt ; ++i )
                {
                    // AddHighlightActor skips actors already listed, so only new ones are
                    // subscribed and given the material.
                    AddHighlightActor( _highlightActorList_temp[i] );
                }

                // Reorders the list to match the wanted order. For example, a wanted order of [B,
                // A, C] and a list of [A, B, C] after the adds gives [B, A, C].
                highlightActorList.Sort( ( a, b ) => _highlightActorList_temp.IndexOf( a ).CompareTo( _highlightActorList_temp.IndexOf( b ) ) );

                _highlightActorList_temp.Clear();

                if( null != _owner.specialSkillTarget )
                {
                    if ( false == highlightActorList.Contains( _owner.specialSkillTarget ) )
                    {
                        // The caster's special target is dropped when it is no longer highlighted,
                        // so a stale selection does not survive the refresh.
                        _owner.specialSkillTarget = null;
                    }
                }

                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Rejects null, invalid and immune actors as well as ones already listed, which keeps each
    /// death subscription single.
    /// </summary>
    void AddHighlightActor( Actor hero )
    {
        if ( IsValidActor( hero ) )
        {
            if ( false == highlightActorList.Contains( hero ) )
            {
                SetVisibleActorHpBar( hero, true );
                highlightActorList.Add( hero );
                hero.actorModel.ApplyMaterial_ActiveSkill();

                hero.eventHandle.eventDie += OnDieHighlightActor;
            }
        }
    }

    /// <summary>
    /// Removes any model highlight, including the outline set by the controller, and the death
    /// subscription added in AddHighlightActor.
    /// </summary>
    void DelHighlightActor( Actor hero )
    {
        if( null != hero )
        {
            if ( highlightActorList.Contains( hero ) )
            {
                SetVisibleActorHpBar( hero, false );
                highlightActorList.Remove( hero );
                hero.actorModel.modelController.SetModelHighlight( ModelHighlightType.None );
                hero.actorModel.StopMaterial_ActiveSkill();

                hero.eventHandle.eventDie -= OnDieHighlightActor;
            }
        }
    }

    void HideAllActorHpbar()
    {
        if( null != _owner )
        {
            if( null != _owner.battleStage )
            {
                List<Actor> actorList = _owner.battleStage.GetActorList( ActorType.Player );
                int actorCount = actorList.Count;

                for( int i = 0; i < actorCount; ++i )
                {
                    SetVisibleActorHpBar( actorList[i], false );
                }

                actorList = _owner.battleStage.GetActorList( ActorType.Enemy );
                actorCount = actorList.Count;

                for( int i = 0; i < actorCount; ++i )
                {
                    SetVisibleActorHpBar( actorList[i], false );
                }
            }
        }
    }

    /// <summary>
    /// Null actors, inactive GameObjects and actors without an hp bar are skipped without error.
    /// </summary>
    void SetVisibleActorHpBar( Actor hero, bool bVisible )
    {
        if( null != hero )
        {
            if( hero.gameObject.activeInHierarchy )
            {
                if( null != hero.hpBarUI )
                {
                    hero.hpBarUI.SetVisibleForce( bVisible );
                }
            }
        }
    }

    /// <summary>
    /// Removing the actor from the candidate group first keeps the next refresh from adding it
    /// again.
    /// </summary>
    void OnDieHighlightActor( Actor otherActor )
    {
        if( null != otherActor )
        {
            if( _highlightSkillTargetGroup.Contains( otherActor ) )
            {
                _highlightSkillTargetGroup.Remove( otherActor );
            }

            DelHighlightActor( otherActor );
        }
    }

    void GetSkillTargetGroup()
    {
        _highlightSkillTargetGroup.Clear();

        List<Actor> ActorList = null;

        GDE_TargetType targetType;

        // With a special action list, the first special skill decides the side; otherwise the
        // active skill does. With neither, the group stays empty.
        if( null == _owner.actorSkill.special_action_list )
        {
            if( null == _owner.actorSkill.ActiveSkill )
            {
                return;
            }

            targetType = _owner.actorSkill.ActiveSkill.Script.TargetType;
        }
        else
        {
            targetType = _owner.actorSkill.firstSpecialSkill.TargetType;
        }

        switch( targetType )
        {
            case GDE_TargetType.Friend:
                ActorList = _owner.battleStage.GetActorList( _owner.actorType );
                break;

            case GDE_TargetType.Enemy:
                {
                    // Any actor type other than Player is treated as the enemy side, so its
                    // enemies are the Player list.
                    ActorType targetActorType = _owner.actorType == ActorType.Player ? ActorType.Enemy : ActorType.Player;

                    ActorList = _owner.battleStage.GetActorList( targetActorType );
                }
                break;
        }

        if( null != ActorList )
        {
            for( int i = 0, cnt = ActorList.Count; cnt > i ; ++i )
            {
                Actor _actor = ActorList[i];

                if (_actor != null)
                {
                    if ( _actor.IsValidActor() )
                    {
                        // Only valid, non-reviving actors enter the snapshot; immunity is left to
                        // IsValidActor, which is checked again at each refresh.
                        if ( ActorStateType.Revive != _actor.curState ) //부활 대기 상태인가.
                        {
                            _highlightSkillTargetGroup.Add( ActorList[i] );
                        }
                    }
                }
            }
        }
    }
    
    private void GetHighlightTargets( List<Actor> highlightList )
    {
        if( null != highlightList )
        {
            highlightList.Clear();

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

            // Self skills highlight only the caster, without the checks applied to other actors.
            if( GDE_TargetType.Self == targetType )
            {
                highlightList.Add( _owner );
                return;
            }

            int actorCount = _highlightSkillTargetGroup.Count;

            //일반 공격만 호출되는 특수스킬
            if( GDE_SkillFireType.InstantRange == skillFireType && GDE_TargetType.Enemy == targetType )
            {
                // Only enemies in a band that starts at the first target are lit, and nothing is
                // lit when that target is out of attack range.
                _distance_sort_temp.Clear();

                for( int i = 0; i < actorCount; ++i )
                {
                    if( false == IsValidActor( _highlightSkillTargetGroup[i] ) )
                    {
                        continue;
                    }

                    if ( ActorStateType.Revive == _highlightSkillTargetGroup[i].curState ) //부활 대기 상태인가.
                    {
                        continue;
                    }

                    _distance_sort_temp.Add( _highlightSkillTargetGroup[i] );
                }

                // The actor at index 0 after Helper_Skill.SortDistance is taken as the first
                // target.
                Helper_Skill.SortDistance( _owner, _distance_sort_temp );

                Actor first = null;

                if( 0 < _distance_sort_temp.Count )
                {
                    first = _distance_sort_temp[0];
                }

                //거리가 가장 가까운 타겟이 시전자의 사거리 안에 있는 경우
                if ( null != first )
                {
                    float dist = (float)_owner.GetDistance( first );
                            
                    float dumpdist = (float)_owner.actorStatus.GetAttackRange();

                    // For example, with attack range 4, a first target at distance 3 lights a
                    // band, while one at distance 5 lights nothing.
                    if ( dist <= dumpdist )
                    {
                        Vector3 posAheadMargin = new Vector3();

                        // When no margin position is found, nothing is lit.
                        bool getPosMargin = Helper_Actor.GetActorDumpListDistancePosition( _owner, first, ref posAheadMargin );

                        if ( true == getPosMargin )
                        {
                            //타게팅 된 대상 포지션 
                            float firstPos = first.actorTransform.position.x;

                            //적군 사거리 안에 존재하는 목록들.
                            float PosAheadMargin = posAheadMargin.x;

                            int distSortCnt = _distance_sort_temp.Count;

                            for( int i = 0; i < distSortCnt; ++i )
                            {
                                // Every sorted actor whose x lies between the first target's x and
                                // the margin x, as decided by ExtendMath.IsBetween, is
                                // highlighted; the rest stay unlit.
                                if ( true == ExtendMath.IsBetween( _distance_sort_temp[i].actorTransform.position.x, firstPos, PosAheadMargin ) )
                                {
                                    // Actors that already carry a highlight, such as the outlined
                                    // target, keep it; only unlit ones get Light.
                                    if ( false == _distance_sort_temp[i].actorModel.modelController.IsModelHighlight() )
                                    {
                                        _distance_sort_temp[i].actorModel.modelController.SetModelHighlight( ModelHighlightType.Light );
                                    }

                                    highlightList.Add( _distance_sort_temp[i] );
                                }
                            }
                        }
                    }
                }
            }
            else //모든 타켓이 대상이 되는 특수스킬
            {
                for( int i = 0; i < actorCount; ++i )
                {
                    if( IsValidActor( _highlightSkillTargetGroup[i] ) )
                    {
                        if ( ActorStateType.Revive != _highlightSkillTargetGroup[i].curState ) //부활 대기 상태인가.
                        {
                            // The Contains check stops an actor listed twice in the group from
                            // appearing twice.
                            if( highlightList.Contains( _highlightSkillTargetGroup[i] ) )
                            {
                                continue;
                            }

                            if ( false == _highlightSkillTargetGroup[i].actorModel.modelController.IsModelHighlight() )
                            {
                                _highlightSkillTargetGroup[i].actorModel.modelController.SetModelHighlight( ModelHighlightType.Light );
                            }

                            highlightList.Add( _highlightSkillTargetGroup[i] );
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Compares references in order. For example, [A, B] against [B, A] counts as changed, as does
    /// [A] against [A, B].
    /// </summary>
    bool IsChangeList( List<Actor> before, List<Actor> after )
    {
        if( before.Count != after.Count )
        {
            return true;
        }

        for( int i = 0, cnt = before.Count; cnt > i ; ++i )
        {
            if( before[i] != after[i] )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Stricter than Actor.IsValidActor alone, since immune-synced actors are excluded too; the
    /// revive check is left to callers.
    /// </summary>
    bool IsValidActor( Actor hero )
    {
        if( null != hero )
        {
            if( hero.IsValidActor() )
            {
               if ( false == hero.actorAnimation.HasImmuneSync() )
                {
                    return true;
                }
            }
        }

        return false;
    }
}
