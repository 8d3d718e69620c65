/*
 * Moves an actor next to its hit target during a skill and puts it back afterwards. Begin saves
 * the owner's position and facing once, and MoveToTarget may then move the owner any number of
 * times. End restores the saved pose if a move happened and keeping the new position was not
 * requested. It then resets the state so Begin can run again.
 */
using UnityEngine;

public class TeleportHitTarget
{
    public TeleportHitTarget(Actor owner) {
        _owner  = owner;
        _target = null;
        isBegined = false;
        isMoved = false;
    }
	public Actor _owner;

    Actor   _target;

    Vector3 _OriginalPosition;

    Vector3 _OriginalFoward;
    public Actor Target {
        get { return  _target; }
    }

    bool    isBegined;
    bool    isMoved;
    bool isDontMoved; // 죽어라 패다가 객체가 움직이면...-ㅅ-

    /// <summary>
    /// Calls made while already begun are ignored, so the first saved position is kept.
    /// </summary>
    public void Begin(bool bDontMoved) {
        if (isBegined)
            return;
        isDontMoved = bDontMoved;
        isBegined = true;
        isMoved = false; // 최초 begin때는 false.
        
        _OriginalPosition = _owner.actorTransform.position;
        _OriginalFoward   = _owner.forwardDir;
    }

    public void End() {
        if (!isBegined)
            return;
		if( true == isMoved && false == isDontMoved )
		{
	        _owner.actorTransform.position = _OriginalPosition;
	        _owner.forwardDir = _OriginalFoward;		
		}


        _target = null;
        isBegined = false;
        isMoved = false;
    }

    public void MoveToTarget(Actor victim, TELEPORT_HIT_TYPE eTeleportHitType, Vector3 vOffset ) {
        if (!isBegined) {
            if( Debug.isDebugBuild )
                Debug.LogError("TeleportHitTarget::MoveToTarget() no called Begin()" );
            return;
        }

        if (null == victim) {
            if( Debug.isDebugBuild )
                Debug.LogError("TeleportHitTarget::MoveToTarget() target is null");
            return;
        }

        // Only the forward and backward teleport types move the owner; other types return without
        // changing anything.
        if (!IsMoveSync(eTeleportHitType))
            return;
        _target = victim;
        // 텔레포트 할 때 상대방 쿨타임 모션 같은거 벗어나도록 한다.
        Helper_FSMSkill_Effect.Reserve_Material_Stop_ForStruck_of_SpecialSkill(_target);


        Vector3     vGoalPos = victim.actorTransform.position;
        // 서버쪽에서 맞추었던 방식과 동일하게 처리해줍니다.
        bool        bForwardPlus = eTeleportHitType == TELEPORT_HIT_TYPE.ToForwardOfTarget ? true : false;
        // Example with the victim at x 10 and offset 2: facing right, forward gives 12 and
        // backward 8; facing left, forward gives 8 and backward 12. An offset of zero or less
        // keeps the victim's x, and y and z always come from the victim.
        float       fHorizon_Offset = vOffset.x;

        // 뒤로 방향

        if( fHorizon_Offset > 0.0f )
        {
            float   fDotResult = Vector3.Dot(Vector3.right, victim.forwardDir);
            // side view상에서 이기 때문에 forward는 좌, 우 -1. 1 이런 방식으로 나온다.
            // forward X 벡터가 + 로 방향이 나오면 same 이고 - 가 나오면 반대로 진행한다
            if( 0.0f > fDotResult)
            {
                vGoalPos.x = bForwardPlus ? vGoalPos.x - fHorizon_Offset : vGoalPos.x + fHorizon_Offset;
            }
            // 같은 방향
            else
            {
                vGoalPos.x = bForwardPlus ? vGoalPos.x + fHorizon_Offset : vGoalPos.x - fHorizon_Offset;
            }            
        }

        // The goal x is clamped to the current battlefield, so 12 becomes 10 when the field ends
        // at 10.
        float fMinX = _owner.battleStage.curBattleField.minCoord.x;
        float fMaxX = _owner.battleStage.curBattleField.maxCoord.x;

        if( vGoalPos.x >= fMaxX )
        {
            vGoalPos.x = fMaxX;
        }
        else if( vGoalPos.x <= fMinX )
        {
            vGoalPos.x = fMinX;
        }

        _owner.actorTransform.position = vGoalPos;

        _owner.RotationToActor(victim);
        isMoved = true;
    }

	//=========================================================
    // 서버측에서 다단계 처리라서 LastApply_DamageCurAction에서만 처리해서
	// 위치 싱크만 맞추어 클라에서도 처리를 해도 문제가 없다.
	//=========================================================
    public static bool IsMoveSync(TELEPORT_HIT_TYPE eTeleportHitType) {
        if (   eTeleportHitType == TELEPORT_HIT_TYPE.ToForwardOfTarget
            || eTeleportHitType == TELEPORT_HIT_TYPE.ToBackwardOfTarget
        )
            return true;
        return false;
    }
}
