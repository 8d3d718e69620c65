/*
 * Runs a guild raid battle against a map's boss on the back camp field. Before starting, it checks
 * that the map places enemies there and that inventory, stamina and team size allow the battle. It
 * then copies the current battle team into its own team data and hands the start to the base
 * handler. The summon helpers move living reserves into fallen active slots of that single player
 * team.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class BattleHandle_GuildRaid : BattleHandle
{
    ulong guildActorSerialID = 0;
    ulong guildMemberSerialID = 0;
    bool Practice;
    BattleActorDataGroup myTeamData = new BattleActorDataGroup(); //자기 팀

    //event
    public static event Action<ActorType, int, BattleActorData, ActorFlag> eventSummonNextActor;

    public BattleHandle_GuildRaid() : base(GDE_MapType.GuildRaid)
    {

    }

    public override BattleTeamType battleTeamType { get { return BattleTeamType.GuildRaid; } }

    public override int GetBossActorID()
    {
        // With no mob script for the current map, 0 is returned as the boss ID.
        if (curMapMobScript != null)
        {
            return curMapMobScript.BossActor;
        }

        return 0;
    }

    public override float GetBossActorScale()
    {
        if (curMapMobScript != null)
        {
            return curMapMobScript.BossScale;
        }

        // Without a mob script the boss is drawn at scale 1.
        return 1;
    }




    public bool OnNextSummonActor(ActorType _actor_type, int _src_slot_index)
    {
        return SwapNextSummonActor(_actor_type, _src_slot_index, true);
    }

    private bool SwapNextSummonActor(ActorType _actor_type, int _src_index, bool _send_event)
    {
        // The actor type is not used here: the player group is always searched and the event
        // always reports ActorType.Player. An active slot that is not alive swaps with the first
        // living reserve.
        if (_src_index >= 0 && _src_index < (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT)//Src는 최대 teamCount(5)만큼 이다.
        {
            BattleActorDataGroup data = GetPlayerActorGroup(0);
            if (data != null)
            {
                int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
                List<BattleActorData> list = data.actorList;
                int listCount = list.Count;

                //현재 선택한 src의 캐릭터가 살아있으면 변경할수 없다.
                if (_src_index < listCount)
                {
                    if (list[_src_index].IsAliveActor())
                    {
                        if (Debug.isDebugBuild)
                            Debug.LogWarning("invalid summonActor");

                        return false;
                    }
                }

                for (int i = start; i < listCount; ++i)
                {
                    if (list[i].IsAliveActor())
                    {
                        data.Swap(_src_index, i);

                        if (_send_event && eventSummonNextActor != null)
                            eventSummonNextActor(ActorType.Player, _src_index, list[_src_index], ActorFlag.None);

                        return true;
                    }
                }
            }
        }
        return false;
    }

    public override BattleActorDataGroup GetPlayerActorGroup(int _team_index)
    {
        return myTeamData;
    }

    public BattleActorData GetNextSummonActor()
    {
        BattleActorDataGroup data = GetPlayerActorGroup(0);
        if (data != null)
        {
            int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
            List<BattleActorData> list = data.actorList;
            for (int i = start, iCount = list.Count; i < iCount; ++i)
            {
                if (list[i].IsAliveActor())
                    return list[i];
            }
        }
        // When no reserve is alive, an empty BattleActorData is returned instead of null.
        return new BattleActorData();
    }

    public override bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result)
    {
        // The field index is ignored; enemies are always looked up on the back camp.
        return Helper_BattleStage.FindFieldEnemyPosIndex(curMapMobScript, (int)CampPos.Back, out _result);
    }

    public override int GetBattleEventGroupID(int _field_index)
    {
        return Helper_BattleStage.GetBattleEventID(curMapMobScript, (int)CampPos.Back);
    }

    void MsgBoxResult(bool _bOk)
    {
        if (_bOk)                      // 전투 시작전 체크 (1/3)
        {
            RequestStartBattle_AfterBattleCheck();
        }
    }

    public void OnCancel()
    {
        RequestFinishBattle(BattleFinishType.Cancel);
    }

    /// <summary>
    /// The battle's player team is the team the start request sends.
    /// </summary>
    protected override void RequestStartBattle()
    {
        // The team is copied just before the base start, so the battle uses whatever team is
        // current at that moment; a missing team passes null to InitActorList.
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        myTeamData.InitActorList(0, null != team ? team.actorArray : null);
        base.RequestStartBattle();
    }

    protected override void RequestContinueBattle()
    {
    }

    protected override bool IsAble_StartBattleCondition()
    {
        // Checks stop at the first failure, in this order: boss, time, count, inventory, stamina,
        // then team size.
        if (CheckRaidBoss() == false)
            return false;

        if (CheckPlayableTime() == false)
            return false;
           
        if (CheckLimitCount() == false)
            return false;

        if (IsAble_NoOverflowInventory() == false)          // 인벤토리 개수 체크
            return false;

        if (IsAble_CostStamina() == false)                  // 스태미너 체크
            return false;

        if (IsAble_TeamMemberCount() == false)
            return false;

        return true;
    }


    /// <summary>
    /// 레이드 맵의 전장 번호: 앞 진영(1)과 보스가 있는 뒤 진영(2).
    /// </summary>
    enum CampPos
    {
        Front = 1,
        Back = 2,
    }

    /// <summary>
    /// 시작 전 확인을 마치면 시작 요청을 보낸다.
    /// </summary>
    void RequestStartBattle_AfterBattleCheck()
    {
        // The start flag is set before the request is made.
        isSendStartBattle = true;
        RequestStartBattle();
    }

    /// <summary>
    /// 이 맵에 보스(적 배치)가 있어야 한다.
    /// </summary>
    bool CheckRaidBoss()
    {
        List<BattleActorData> enemies;
        // Passes only when the lookup returns true and lists at least one enemy.
        return FindFieldEnemy(0, out enemies) && null != enemies && 0 < enemies.Count;
    }

    /// <summary>
    /// 레이드 시간과 하루 입장 횟수는 서버의 시작 응답이 정한다.
    /// </summary>
    bool CheckPlayableTime()
    {
        // Always passes here; this check and the count check below return true.
        return true;
    }

    bool CheckLimitCount()
    {
        return true;
    }
}
