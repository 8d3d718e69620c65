/*
 * Runs a rush skill, called with the owner each tick. A ready HIT animation event is stored on the
 * owner's skill. The owner is then launched forward by a field-clamped distance, and the opposing
 * actors that will not be knocked back are registered. A HIT event that is not ready fires as a
 * plain attack instead. While the stored event remains, Process_Rush pulls each target in front of
 * the owner to the edge of attack range and hits it once. The rush stops when a registered blocker
 * is within range. Registration must happen before the move, because the blocker search only looks
 * up registered actors. All range tests use the x axis only.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GDS_ClientDefine;
using ProtoDefine;

public partial class Helper_FSMSkill_Rush
{
    public Helper_FSMSkill_Rush()
    {
    }

    /// <summary>
    /// 돌진 스킬 : Hit 이벤트 - 공격 대상을 향해 돌진 이동 설정
    /// </summary>
    public static void Execute_RushSkill(
        Actor owner,
        SkillInfo usingSkill,
        bool isFromSpecialSkill,
        float specialSkillPower,
        float _delta_time
        )
    {
        /// 일반 공격 처리
        bool isReady = false;
        // PopEvent hands back the next HIT event, or null when there is none. Its isReady output
        // picks between starting the rush and a plain attack. With no event, only the rush step
        // below can run.
        AnimEvent evnt = owner.actorAnimation.PopEvent(ANIMEVENT_TYPE.HIT, out isReady);
        if (evnt != null)
        {
            // The total HIT event count of the animation goes to FireSkill, so the plain attack
            // can spread over all hits.
            int hitCount = owner.actorAnimation.GetTotalEventCount(ANIMEVENT_TYPE.HIT);
            if (isReady)
            {
                /// 일반 공격 처리 명령을 저장해 둔다
                owner.actorSkill.Rush_anim_event = evnt;

                /// 돌진 이동 설정
                Vector3 forwardDir = GetRushForward(owner);
                // SkillParam1 is the sheet rush distance, before GetRushDistance adds 0.1 and
                // clamps it to the field.
                float distDist = GetRushDistance(owner, forwardDir, usingSkill.Script.SkillParam1);
                // The impact move carries the owner along forwardDir for distDist.
                owner.actorMove.SetMove_Impact(forwardDir, distDist, 0f, 0.5f);

                /// 전조현상으로 타겟을 잡아놓는다..
                Process_RushBlockTargets(owner);
            }
            else
            {
                /// 일반 공격 처리
                List<Actor> playerInfoList = owner.actorSkill.FindTargetList(usingSkill.Script);
                // Non-ready hits are resolved against whatever FindTargetList returns for the
                // skill, with no rush movement.
                AttackProcessor.FireSkill(
                    owner, playerInfoList, usingSkill.Script,
                    hitCount, isReady, isFromSpecialSkill, specialSkillPower, evnt);
            }
        }

        /// 돌진 이동 : 가서 때리는 돌진은 응답해서 처리해야 한다
        if (IsAble_RushProcess(owner) == true)
        {
            // This runs on every call while Rush_anim_event is set, so targets reached later in
            // the move are still caught. Rush_target_list keeps any of them from being hit twice.
            Process_Rush(owner, usingSkill.Script, isFromSpecialSkill, specialSkillPower);

            /// 이동 무력화된 대상을 바로 공격 가능한 범위내에 있고, 항상 공격 가능하지 않은 상황이면 공격 생략 시킨다
            Vector3 rush_forward = GetRushForward(owner);
            float distMoveImmuneTarget = 0f;
            // Only whether a registered blocker is in range matters here; the distance output is
            // not read.
            if (null != Find_MoveImmuneTarget_In_AttackRange(owner, rush_forward, ref distMoveImmuneTarget))
            {
                /// 돌진을 멈춘다
                owner.actorMove.StopMoveEffect();
                // Clearing Rush_anim_event afterwards makes IsAble_RushProcess false, so the rush
                // step does not run again for this event.
                owner.actorMove.Stop();

                /// 처리 못한 공격은 처리하지 않도록 설정한다
                owner.actorSkill.Rush_anim_event = null;
            }
        }
    }

    #region Execute_RushSkill
    private static Vector3 GetRushForward(Actor owner)
    {
        // The result keeps absoluteForwardDir but flips it when forwardDir points the other way.
        // For example, forwardDir (-1,0,0) with absolute (1,0,0) gives dot -1 and result (-1,0,0).
        float dot = Vector3.Dot(owner.forwardDir, owner.absoluteForwardDir);
        Vector3 forward = (dot < 0f ? (-owner.absoluteForwardDir) : owner.absoluteForwardDir);
        return forward;
    }

    private static float GetRushDistance(Actor owner, Vector3 rush_forward, float default_distance)
    {
        float dist = default_distance;
        // The 0.1 padding goes on top of the sheet distance before the boundary check.
        dist += 0.1f;

        /// 전장 밖으로 영역이 빠지 않도록 한다
        Vector3 boundary = owner.actorTransform.position + rush_forward * (dist + owner.actorStatus.GetAttackRange());
        float minBoundaryX = owner.battleStage.curBattleField.minCoord.x;
        float maxBoundaryX = owner.battleStage.curBattleField.maxCoord.x;
        if (boundary.x > maxBoundaryX)
        {
            dist = maxBoundaryX - owner.actorStatus.GetAttackRange() - owner.actorTransform.position.x;
        }
        else if (boundary.x < minBoundaryX)
        {
            // This is the min-side counterpart. For example, position x 5, min 0 and range 2 give
            // 5 - (0 + 2) = 3.
            dist = owner.actorTransform.position.x - (minBoundaryX + owner.actorStatus.GetAttackRange());
        }

        return dist;
    }

    /// <summary>
    /// A rush is in progress exactly while Rush_anim_event holds the stored HIT event.
    /// Execute_RushSkill sets it and clears it.
    /// </summary>
    private static bool IsAble_RushProcess(Actor owner)
    {
        /// 대기중인>> 공격 예약처리 건이 존재하는 경우에만 가능합니다
        if (owner.actorSkill.Rush_anim_event != null)
            return true;

        return false;
    }

    /// <summary>
    /// Registers, on the owner's skill, each valid opposing actor this skill will not move. That
    /// covers actors immune to forced moves, actors resisting the skill's bad condition or CC, and
    /// actors firing a StruckMovementBlock passive. The else-if chain registers an actor at most
    /// once here and stops at the first true check. So the passive is only fired when the earlier
    /// checks all fail.
    /// </summary>
    private static void Process_RushBlockTargets(Actor owner)
    {
        if (null == owner)    return;
        // The resist checks read the current skill's script, so nothing is registered without a
        // current skill.
        if (owner.actorSkill.CurUsingSkill == null) return;

        // GetActorTargetType selects which side's actor list is scanned.
        List<Actor> targetList = owner.battleStage.GetActorList(owner.GetActorTargetType());
        if (targetList == null)
            return;
        int count = targetList.Count;
        if (count <= 0)
            return;

        for (int i = 0; i < count; i++)
        {
            Actor otherPlayer = targetList[i];
            if (null == otherPlayer)    continue;
            if (otherPlayer.IsValidActor() == false)    continue;

            if (Helper_Actor.HasImmuneForceMove(otherPlayer.actorScript) == true)
            {
                owner.actorSkill.AddRushKnockBackBlockTarget(otherPlayer);
            }
            else if (otherPlayer.actorAffect.IsResistBadCondition(owner.actorSkill.CurUsingSkill.Script))
            {
                owner.actorSkill.AddRushKnockBackBlockTarget(otherPlayer);
            }
            else if (otherPlayer.actorAffect.IsResistCC(owner.actorSkill.CurUsingSkill.Script))
            {
                owner.actorSkill.AddRushKnockBackBlockTarget(otherPlayer);
            }
            else if (otherPlayer.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock))
            {
                owner.actorSkill.AddRushKnockBackBlockTarget(otherPlayer);
            }
        }
    }

    #region ExecuteRushSkillStruckAction
    private static void Process_Rush(Actor owner, GDS_Skill skill_script, bool _isFromSpecialSkill, float _specialSkillPower)
    {
        Vector3 rush_forward = GetRushForward(owner);

        /// 이동 무력화된 대상을 바로 공격 가능한 범위내에 있을 경우 더 가까운 대상만 처리 시켜야 한다
        float distMoveImmuneTarget = 0f;
        // The nearest registered blocker in range sets a distance cap. Targets farther than it are
        // skipped, so nobody is dragged past the blocker.
        Actor moveImmuneTarget = Find_MoveImmuneTarget_In_AttackRange(owner, rush_forward, ref distMoveImmuneTarget);

        int hitCount = owner.actorAnimation.GetTotalEventCount(ANIMEVENT_TYPE.HIT);
        bool is_single_target_attack = Helper_Skill.IsSingleTargetDamage(skill_script, hitCount);

        List<Actor> targetList = owner.battleStage.GetActorList(owner.GetActorTargetType());
        int count = targetList.Count;
        Actor other = null;
        for (int i = 0; i < count; i++)
        {
            other = targetList[i];
            if (other.IsValidActor() == false)  continue;

            /// 대상이 히트 가능한 돌진 범위 내에 있는지 확인
            if (Exist_RushTarget_In_AttackRange(owner, other, rush_forward) == false) continue;

            if (null != moveImmuneTarget)
            {
                float dist = Mathf.Abs(owner.actorTransform.position.x - other.actorTransform.position.x);
                // Equal distance passes, so the blocker itself is still processed.
                if (distMoveImmuneTarget < dist)    continue;
            }

            /// 이동 면역 타입 상관 없이 필드 나가는 것은 방지 처리
            if (Helper_Actor.HasImmuneForceMove(other.actorScript) == true)
            {
                // A force-move-immune target stays in place and only shows the ImmuneForceMove
                // indicator.
                other.actorStatus.PrintInfluence(HitType.ImmuneForceMove);
            }
            else
            {
                Vector3 dest = other.actorTransform.position;
                // Only x changes: the target goes to the owner's x plus attack range along the
                // rush. For example, owner x 3, forward x 1 and range 1.5 give 4.5.
                // ClampPositionInField then pulls the target back onto the field if needed.
                dest.x = owner.actorTransform.position.x + rush_forward.x * owner.actorStatus.GetAttackRange();
                other.actorTransform.position = dest;

                other.actorMove.ClampPositionInField();
            }

            /// Hit Action이 처리된 경우에 대해서는 일반 공격 타격 프로세스를 실행할 필요 없음
            if (owner.actorSkill.Rush_target_list.Contains(other) == false)
            {
                // Rush_target_list holds the actors already hit in this rush. This check makes
                // each one take the hit once, across repeated calls.
                owner.actorSkill.Rush_target_list.Add(other);

                /// 한명을 겨냥한 공격 처리
                List<Actor> targetList2 = owner.actorSkill.TargetList;
                // The owner's shared TargetList is reused as a one-element list, so its previous
                // contents are lost.
                targetList2.Clear();
                targetList2.Add(other);
                AttackProcessor.FireSkill(
                    owner, targetList2, skill_script,
                    /// 한번만 공격하도록 단일 공격 실행을 위해 멀티 히트 수를 2로 정해준다
                    2, true, _isFromSpecialSkill, _specialSkillPower, owner.actorSkill.Rush_anim_event
                    );
            }
        }
    }

    /// <summary>
    /// Finds the nearest in-range target that blocks knockback by testing immunity, resist and the
    /// StruckMovementBlock passive directly. It also writes each in-range target's
    /// Resist_RushKnockBack. It returns the x distance of the chosen target through the ref, or 0
    /// if there is none.
    /// </summary>
    private static Actor Find_MoveImmuneTarget_In_AttackRange_Old(Actor owner, Vector3 rush_forward, ref float distMoveImmuneTarget)
    {
        Actor resultActor = null;
        distMoveImmuneTarget = 0f;

        List<Actor> targetList = owner.battleStage.GetActorList(owner.GetActorTargetType());
        int count = targetList.Count;
        bool is_resist_cc_or_bad_condition = false;
        for (int i = 0; i < count; i++)
        {
            Actor to = targetList[i];

            /// 대상이 히트 가능한 돌진 범위 내에 있는지 확인
            if (Exist_RushTarget_In_AttackRange(owner, to, rush_forward) == false) continue;

            if (owner.actorSkill.CurUsingSkill != null)
            {
                if (!is_resist_cc_or_bad_condition)
                {
                    is_resist_cc_or_bad_condition = to.actorAffect.IsResistBadCondition(owner.actorSkill.CurUsingSkill.Script);
                }
                if (!is_resist_cc_or_bad_condition)
                {
                    is_resist_cc_or_bad_condition = to.actorAffect.IsResistCC(owner.actorSkill.CurUsingSkill.Script);
                }

                to.actorAffect.Resist_RushKnockBack = is_resist_cc_or_bad_condition;
            }

            if (Helper_Actor.HasImmuneForceMove(to.actorScript) == true ||
                to.actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StruckMovementBlock) == true ||
                is_resist_cc_or_bad_condition == true)
            {
                float dist = Mathf.Abs(owner.actorTransform.position.x - to.actorTransform.position.x);
                if (null == resultActor)
                {
                    distMoveImmuneTarget = dist;
                    resultActor = to;
                }
                else if (distMoveImmuneTarget > dist)
                {
                    distMoveImmuneTarget = dist;
                    resultActor = to;
                }
            }
        }

        return resultActor;
    }

    /// <summary>
    /// Returns the nearest in-range actor that Process_RushBlockTargets registered, and its x
    /// distance through the ref; 0 when none is found. Only a strictly smaller distance replaces
    /// the current pick, so a tie keeps the earlier list entry.
    /// </summary>
    private static Actor Find_MoveImmuneTarget_In_AttackRange(Actor owner, Vector3 rush_forward, ref float distMoveImmuneTarget)
    {
        Actor resultActor = null;
        distMoveImmuneTarget = 0f;

        List<Actor> targetList = owner.battleStage.GetActorList(owner.GetActorTargetType());
        int count = targetList.Count;
        for (int i = 0; i < count; i++)
        {
            Actor to = targetList[i];
            if (null == to) continue;

            /// 대상이 히트 가능한 돌진 범위 내에 있는지 확인
            if (Exist_RushTarget_In_AttackRange(owner, to, rush_forward) == false) continue;

            if (owner.actorSkill.ExistBlockRushKnockBack(to) == false) continue;

            float dist = Mathf.Abs(owner.actorTransform.position.x - to.actorTransform.position.x);
            if (null == resultActor)
            {
                distMoveImmuneTarget = dist;
                resultActor = to;
            }
            else if (distMoveImmuneTarget > dist)
            {
                distMoveImmuneTarget = dist;
                resultActor = to;
            }
        }

        return resultActor;
    }

    #endregion
    #endregion

    /// <summary>
    /// 돌진 방향 앞쪽으로 공격 사거리 안에 있는 대상인가(x 축 기준).
    /// </summary>
    private static bool Exist_RushTarget_In_AttackRange(Actor owner, Actor target, Vector3 rush_forward)
    {
        if (null == owner || null == target)
            return false;

        // Projecting the x gap onto the rush direction makes targets behind the owner negative.
        // Example: owner x 2, target x 3.5 and forward x -1 give -1.5, which is out of range.
        float ahead = (target.actorTransform.position.x - owner.actorTransform.position.x) * rush_forward.x;
        // Both ends are inclusive, so a target at the owner's x or exactly at attack range counts.
        return 0f <= ahead && ahead <= owner.actorStatus.GetAttackRange();
    }
}
