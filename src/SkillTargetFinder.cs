/*
 * Selects which actors a skill hits. FindTargetGroup gathers the valid actors on the side that a
 * skill's TargetType points at, and swaps sides while the owner is charmed. FindTargetList filters
 * that group by targetability, and for Front skills also by range and a forward half-space. It
 * then ranks the group through AlignPriorityTargetList, puts the owner's special-skill target
 * first when that applies, and caps the result at MaxMultiTarget. FindFirstTarget uses the same
 * filter and ranking and returns the top entry. Two scratch lists are kept as fields and
 * overwritten by each call, so anything read from them is valid only until the next call.
 */
using UnityEngine;
using System.Collections.Generic;


public class SkillTargetFinder
{
    /// <summary>
    /// Scratch output of the targetability filter; cleared and refilled by each
    /// MakeAttackerbleActorList or MakeAttackerbleActorList_Front call.
    /// </summary>
    private List< Actor > _Filltered_Attackerble_ActorList = new List<Actor>();
    /// <summary>
    /// Scratch output of the priority ranking, refilled by AlignPriorityActorList; FindFirstTarget
    /// and FindTargetList both read from it after ranking.
    /// </summary>
    private List< Actor > _Aligned_Priority_ActorList = new List<Actor>();

    public SkillTargetFinder()
	{
	}
    ~SkillTargetFinder()
    {
        _Filltered_Attackerble_ActorList = null;
        _Aligned_Priority_ActorList = null;
    }

    /// <summary>
    /// Fills _rActorGroup, which is cleared first, so a null owner yields an empty group.
    /// TargetType values other than Self, Friend and Enemy also leave it empty.
    /// </summary>
    public void FindTargetGroup( Actor owner, GDS_ClientDefine.GDS_Skill skill_script, List<Actor> _rActorGroup )
    {
        _rActorGroup.Clear();

        if( null == owner )
        {
            return;
        }

        switch( skill_script.TargetType )
        {
        case GDE_TargetType.Self:
            if( owner.IsValidActor() )
            {
                _rActorGroup.Add( owner );
            }
            break;

        case GDE_TargetType.Friend:
            {
                // Charm inverts sides: a charmed owner's friends are drawn from the list for
                // GetActorTargetType(), the side its enemy skills normally hit.
                List< Actor > ActorList = owner.battleStage.GetActorList( owner.actorType );
                if ( owner.actorAffect.HasConditionByConditionType( GDE_ConditionType.CC_Charm ) )
                {
                    ActorList = owner.battleStage.GetActorList( owner.GetActorTargetType() );
                }

                for ( int i = 0, cnt = ActorList.Count; cnt > i ; ++i )
                {
                    if( ActorList[i].IsValidActor() )
                    {
                        _rActorGroup.Add( ActorList[i] );
                    }
                }
            }
            break;

        case GDE_TargetType.Enemy:
            {
                // The mirror of the Friend case: a charmed owner's enemy skills hit its own side.
                List< Actor > ActorList = owner.battleStage.GetActorList( owner.GetActorTargetType() );
                if ( owner.actorAffect.HasConditionByConditionType( GDE_ConditionType.CC_Charm ) )
                {
                    ActorList = owner.battleStage.GetActorList( owner.actorType );
                }

                for ( int i = 0, cnt = ActorList.Count; cnt > i ; ++i )
                {
                    if( ActorList[i].IsValidActor() )
                    {
                        _rActorGroup.Add( ActorList[i] );
                    }
                }
            }
            break;
        }
    }

    /// <summary>
    /// Returns the highest-ranked targetable actor from _targetGroup, or null when none passes.
    /// Both scratch lists are left holding this call's filter and ranking.
    /// </summary>
    public Actor FindFirstTarget( 
            Actor owner,
            GDS_ClientDefine.GDS_Skill skill_script,
            List<Actor> _targetGroup
            )
    {
        Actor ret = null;

        MakeAttackerbleActorList( owner, skill_script, _targetGroup, _Filltered_Attackerble_ActorList );
            
        AlignPriorityTargetList.Instance.AlignPriorityActorList( 
                owner,
                skill_script,
                _Filltered_Attackerble_ActorList,
                _Aligned_Priority_ActorList
                );

        if( 0 < _Aligned_Priority_ActorList.Count )
        {
            ret = _Aligned_Priority_ActorList[0];
        }

        return ret;
    }
        
    //! Description
    /*!
        max multi target이 적용되어 있는 타겟 리스트를 찾아낸다.
    */
    public void FindTargetList( 
            Actor owner,
            GDS_ClientDefine.GDS_Skill skill_script,
            List<Actor> _targetGroup,
            List<Actor> _resultTargetList
            )
    {
        if( null == _resultTargetList )
        {
            return;
        }

        _resultTargetList.Clear();

        if( null == owner || null == skill_script || null == _targetGroup )
        {
            return;
        }

        if( 0 >= _targetGroup.Count )
        {
            //스킬 타겟의 대상이 없다.
            return;
        }
            

        // A MaxMultiTarget below 1 would always produce an empty list, so the call stops here and
        // logs only in debug builds.
        if( 1 > skill_script.MaxMultiTarget )
        {
            if( Debug.isDebugBuild )
            {
                Debug.LogError( "invalid max multi target! used max multi target: " + skill_script.MaxMultiTarget );
            }

            return;
        }
            
        //Area Effect Type - front
        if( GDE_AreaEffectType.Front == skill_script.AreaEffectType )
        {
            // For Front skills the first target sets the facing used to cut the group;
            // FindFirstTarget also refills both scratch lists. When it returns null the Front
            // filter is skipped, and the filtered list keeps what FindFirstTarget built.
            Actor firstTarget = FindFirstTarget( owner, skill_script, _targetGroup );

            if( null != firstTarget )
            {

                MakeAttackerbleActorList_Front( owner, skill_script, _targetGroup, _Filltered_Attackerble_ActorList, firstTarget );
            }
        }
        //Area Effect Type - circle, none
        else
        {
            MakeAttackerbleActorList( owner, skill_script, _targetGroup, _Filltered_Attackerble_ActorList );
        }

        AlignPriorityTargetList.Instance.AlignPriorityActorList( 
                owner,
                skill_script,
                _Filltered_Attackerble_ActorList,
                _Aligned_Priority_ActorList
                );

        _resultTargetList.Clear();

        // Runs before the loop so the owner's special-skill target takes the first slot and counts
        // toward MaxMultiTarget. For example, MaxMultiTarget 3 with a special target gives that
        // target plus the two best-ranked others.
        AddSpecialSkillTarget( owner, skill_script, _Aligned_Priority_ActorList, _resultTargetList );

        //우선순위에 따라 _resultTargetList에 타겟을 추가한다. ( MaxMultiTarget을 넘길 수 없다. )
        for( int i = 0, cnt = _Aligned_Priority_ActorList.Count; cnt > i ; ++i )
        {
            // The cap is checked before each add, so a special target added above reduces the room
            // left.
            if( _resultTargetList.Count >= skill_script.MaxMultiTarget )
            {
                break;
            }
                
            _resultTargetList.Add( _Aligned_Priority_ActorList[i] );
        }

    }

    private void MakeAttackerbleActorList(
            Actor owner,
            GDS_ClientDefine.GDS_Skill skill_script, 
            List<Actor>srcList, 
            List<Actor> resultList
            )
    {
        resultList.Clear();

        if( null != srcList )
        {
            for( int i = 0, cnt = srcList.Count; cnt > i ; ++i )
            {
                if( IsAttackerbleSkillTarget( srcList[i], skill_script ) )
                {
                    resultList.Add( srcList[i] );
                }
            }
        }
    }

    /// <summary>
    /// Keeps targetable actors that are within AreaEffectRange of the owner and not behind the
    /// facing toward firstTarget. firstTarget only sets that facing; it is kept or dropped by the
    /// same tests as every other actor.
    /// </summary>
    private void MakeAttackerbleActorList_Front(
            Actor owner,
            GDS_ClientDefine.GDS_Skill skill_script, 
            List<Actor>srcList, 
            List<Actor> resultList,
            Actor firstTarget
            )
    {
        resultList.Clear();

        if( null != firstTarget )
        {
            //타겟 팀 정면 벡터
            Vector3 teamFront = owner.GetTeamFowardToActor( firstTarget );

            for( int i = 0, cnt = srcList.Count; cnt > i ; ++i )
            {
                if( false == IsAttackerbleSkillTarget( srcList[i], skill_script ) )
                {
                    continue;
                }

                //시전자 - 타겟 최대 거리보다 먼 타겟은 포함시키지 않는다.
                if( owner.GetDistance( srcList[i] ) > skill_script.AreaEffectRange )
                {
                    continue;
                }

                //정면 타겟
                Vector3 dirFrontTarget = ( srcList[i].actorTransform.position - owner.actorTransform.position ).normalized;

                float dotPower = Vector3.Dot( teamFront, dirFrontTarget );

                // A dot of 0 or more means the target lies within 90 degrees of teamFront, exact
                // sides included. With teamFront (1,0,0), direction (0.6,0,0.8) gives 0.6 and is
                // kept, while (-0.6,0,0.8) gives -0.6 and is skipped. Only the sign matters, so
                // teamFront need not be normalized.
                if( 0 > dotPower )
                {
                    //정면 방향이 아닌, 후면방향 타겟이다. effect front니까 타겟에 추가하지 않는다.
                    continue;
                }

                resultList.Add( srcList[i] );
            }
        }

    }

    /// <summary>
    /// Every target type must pass four checks: non-null, valid, not reviving and not
    /// event-processing. The don't-attack condition and immune sync exclude enemies only, so
    /// friendly skills still reach actors in those states.
    /// </summary>
    private bool IsAttackerbleSkillTarget( Actor victim, GDS_ClientDefine.GDS_Skill fire_skill_script )
    {
        //check is valid
        if( null == victim )
        {
            return false;
        }

        if( false == victim.IsValidActor() )
        {
            return false;
        }

        //부활 상태인가?
        if( ActorStateType.Revive == victim.curState )
        {
            return false;
        }
            
        //이벤트 처리중인가.
        if( victim.IsEventProcessing() )
        {
            return false;
        }

        if( GDE_TargetType.Enemy == fire_skill_script.TargetType )
        {
            //타겟이 들로네 혹은 타게팅 대상에서 제외하는 상태인가
            if( victim.actorAffect.HasDontAttackMeCondition() )
            {
                return false;
            }

            //타겟이 피격할 수 없는 상태인가.
            if ( victim.actorAnimation.HasImmuneSync() )
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// Applies only while the owner is in the SpecialSkill state and the skill shares the target
    /// type of its first special skill. The special target is removed from the ranked list so the
    /// loop in FindTargetList cannot add it twice. It is added to the result even if it was never
    /// in that list.
    /// </summary>
    private void AddSpecialSkillTarget( 
            Actor owner,
            GDS_ClientDefine.GDS_Skill skill_script,
            List<Actor> _aliendSourceList,
            List<Actor> _resultTargetList
            )
    {
        if( ActorStateType.SpecialSkill == owner.curState )
        {
            if( Helper_Skill.IsSameTargetTypeOfFirstSpecialSkill( owner, skill_script ) )
            {
                if( _aliendSourceList.Contains( owner.specialSkillTarget ) )
                {
                    _aliendSourceList.Remove( owner.specialSkillTarget );
                }

                //얘는 주는 스크립트의 target type이 동일한 경우 GetTargetGroup에 뜬 대상 리스트에 없을 수 있다.
                _resultTargetList.Add( owner.specialSkillTarget );
            }
        }
    }
}
