using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Collects the victim plus same-side actors around it for Circle skills. The returned list is
/// reused and cleared on every call.
/// </summary>
public class SplashTargetFinder
{
    public List<Actor> SplashTargets;

    public SplashTargetFinder()
	{
		SplashTargets = new List<Actor>();
	}
	~SplashTargetFinder()
	{
		SplashTargets = null;
	}

    public List<Actor> FindSplashTargets_WithVictim( 
            Actor victim, 
            GDS_ClientDefine.GDS_Skill skill_script )
    {
        SplashTargets.Clear();

        //주인공 본인은 기본으로 포함 시킨다.
        if( ActorStateType.Revive != victim.curState ) //부활 대기 상태인가.
        {
            SplashTargets.Add( victim );
        }

        // 범위 효과가 Circle이 아닌 경우에는 서브 타겟을 잡지 않는다.
        if( GDE_AreaEffectType.Circle != skill_script.AreaEffectType )
        {
            return SplashTargets;
        }

        List< Actor > ActorList = victim.battleStage.GetActorList( victim.actorType );

        //타겟과 같은 편을 범위 검색한다.
        for( int i = 0, cnt = ActorList.Count; cnt > i ; ++i )
        {
            // The cap includes the victim. For example, AreaEffectMaxTarget 3 allows the victim
            // plus 2 neighbours.
            if( SplashTargets.Count >= skill_script.AreaEffectMaxTarget )
            {
                break;
            }

            //본인을 체크하면 안된다.
            if( victim == ActorList[i] )
            {
                continue;
            }

            if( false == ActorList[i].IsValidActor() )
            {
                continue;
            }

            //부활 상태인가?
            if( ActorStateType.Revive == ActorList[i].curState )
            {
                continue;
            }

            //타겟이 들로네 혹은 타게팅 대상에서 제외하는 상태인가
            if( ActorList[i].actorAffect.HasDontAttackMeCondition() )
            {
                continue;
            }

            //타겟이 피격할 수 없는 상태인가.
            if ( ActorList[i].actorAnimation.HasImmuneSync() )
            {
                continue;
            }

            float dist = victim.GetDistance( ActorList[i] );

            // Distance is measured from the victim, not from the caster.
            if( dist > skill_script.AreaEffectRange )
            {
                continue;
            }

            if( false == SplashTargets.Contains( ActorList[i] ) )
            {
                SplashTargets.Add( ActorList[i] );
            }
        }

        return SplashTargets;
    }
}
