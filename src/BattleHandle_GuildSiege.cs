/*
 * Runs a guild siege battle against one defending player. InitEnemyTeam fills a ten-slot enemy
 * team and its account data from that player's record, while RequestStartBattle copies the current
 * battle team into the player side. Both sides share one slot layout and the same summon helpers,
 * chosen by ActorType, so fallen active slots on either side can be refilled from reserves. The
 * finish request carries each side's dead count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoDefine.GameProtocol;

public sealed class BattleHandle_GuildSiege : BattleHandle
{
    BattleActorDataGroup myTeamData = new BattleActorDataGroup();
    BattleActorDataGroup enemyTeamData = new BattleActorDataGroup();

    /// <summary>
    /// Readonly: the same object is refilled by InitEnemyTeam and returned by
    /// GetEnemyUserAccountData.
    /// </summary>
    readonly BattleUserAccountData _enemyAccountData = new BattleUserAccountData();
    //event
    public static event Action<ActorType, int, BattleActorData, ActorFlag> eventSummonNextActor;

    public BattleHandle_GuildSiege() : base(GDE_MapType.GuildSiege)
    {

    }

    public override BattleTeamType battleTeamType { get { return BattleTeamType.GuildSiege; } }
    /// <summary>
    /// The team is reset to 10 slots before filling, so a null player leaves an empty team rather
    /// than the previous one. The tower's defender from its tower log answer (GuildWarMgr).
    /// </summary>
    public void InitEnemyTeam(DefPVPPlayer _def_pvp_player)
    {
        enemyTeamData.Resize(10, true);

        if (_def_pvp_player == null)
            return;
        _enemyAccountData.InitData(_def_pvp_player);

        for (int i = 0, iCount = _def_pvp_player.heros.Count; i < iCount; ++i)
        {
            // Heroes past POS_INDEX.MAX, the same ten slots set by Resize above, are dropped with
            // a debug warning, so a list of 12 fills only slots 0 to 9.
            if (i >= (int)POS_INDEX.MAX)
            {
                if (Debug.isDebugBuild)
                    Debug.LogWarning("invalid guild siege actor count");
                break;
            }

            DefHeroDetail def_pvp_hero = _def_pvp_player.heros[i];

            BattleActorData battle_actor_data = new BattleActorData();
            // Each hero's list position becomes its slot index.
            battle_actor_data.InitData(def_pvp_hero, i, null);
            enemyTeamData.actorList[i] = battle_actor_data;
        }
    }

    public override BattleActorDataGroup GetPlayerActorGroup(int _team_index)
    {
        return myTeamData;    //ex) rankingInfo
    }

    public override BattleActorDataGroup GetEnemyActorGroup(int _team_index)
    {
        return enemyTeamData;
    }

    public override BattleUserAccountData GetEnemyUserAccountData()
    {
        return _enemyAccountData;
    }

    public BattleActorDataGroup GetActorGroup(ActorType _actor_type)
    {
        // Any type other than Player, including Enemy, returns the enemy team.
        if (_actor_type == ActorType.Player)
            return GetPlayerActorGroup(0);
        else
            return GetEnemyActorGroup(0);
    }

    public List<BattleActorData> GetBattleActorDataList(ActorType _actor_type)
    {
        BattleActorDataGroup data = GetActorGroup(_actor_type);
        // GetActorGroup never returns null here, since both team fields are created with the
        // handler and not reassigned.
        return data.actorList;
    }

    void MsgboxResult_UseWildcard(bool _is_ok)
    {
        // Only an OK answer sends the start.
        if (_is_ok)
            RequestStartBattleToServer();
    }

    public void UpdateStartMemberState()
    {
    }

    /// <summary>
    /// The battle's player team is the team the start request sends.
    /// </summary>
    protected override void RequestStartBattle()
    {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        myTeamData.InitActorList(0, null != team ? team.actorArray : null);
        base.RequestStartBattle();
    }

    protected override void RequestContinueBattle()
    {
    }

    /// <summary>
    /// The finish carries the heroes each side lost, as the result window counts them.
    /// </summary>
    protected override void SetFinishRequest(C2S_PlayGameFinish _req)
    {
        // kill counts dead enemies and dKill counts dead players, across every slot including
        // reserves.
        _req.kill = GetDeadActorCount(ActorType.Enemy);
        _req.dKill = GetDeadActorCount(ActorType.Player);
    }

    protected override bool IsAble_StartBattleCondition()
    {
        // Outside a friendship battle the stamina result is returned directly and team size is not
        // checked; only a friendship battle checks team size.
        if (GuildSiegePrepareWindow.isFriendshipBattle == false)
        {
            return IsAble_CostStamina();
        }
        if (IsAble_TeamMemberCount() == false)
            return false;

        return true;
    }





    public int GetDeadActorCount(ActorType _actor_type)
    {
        int out_dead_count = 0;

        BattleActorDataGroup teamGroup = GetActorGroup(_actor_type);
        if (teamGroup != null)
        {
            List<BattleActorData> list = teamGroup.actorList;
            for (int i = 0, iCount = list.Count; i < iCount; ++i)
            {
                // Every slot counts, active or reserve, but only when IsDeadActor holds.
                if (list[i].IsDeadActor())
                    out_dead_count++;
            }
        }
        return out_dead_count;
    }

    public int GetActorCount(ActorType _actor_type)
    {
        int out_alive_count = 0;

        BattleActorDataGroup teamData = GetActorGroup(_actor_type);
        if (teamData != null && teamData.actorList != null)
        {
            List<BattleActorData> list = teamData.actorList;
            for (int i = 0, iCount = list.Count; i < iCount; ++i)
            {
                // Counts occupied slots whether or not the actor in them is alive.
                if (list[i].IsValidActor())
                    ++out_alive_count;
            }
        }
        return out_alive_count;
    }

    public bool OnNextSummonActor(ActorType _actor_type, int _src_slot_index)
    {
        return SwapNextSummonActor(_actor_type, _src_slot_index, true);
    }

    public void AlignTeam(ActorType _actor_type)
    {
        // Works for either side. Each active slot that is not alive takes the first living reserve
        // of that side without an event, and then the reserves are compacted.
        BattleActorDataGroup teamData = GetActorGroup(_actor_type);
        if (teamData != null)
        {
            List<BattleActorData> list = teamData.actorList;
            int listCount = list.Count;
            if (listCount > (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT)
            {
                for (int i = 0, count = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT; i < count; ++i)
                {
                    if (list[i].IsAliveActor() == false)
                        SwapNextSummonActor(_actor_type, i, false);
                }
            }
        }
        AlignNextSummonActor(_actor_type);
    }

    private bool SwapNextSummonActor(ActorType _actor_type, int _src_index, bool _send_event)
    {
        // An active slot whose actor is alive cannot be replaced; otherwise it swaps with the
        // first living reserve of the given side.
        if (_src_index >= 0 && _src_index < (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT)//Src는 최대 teamCount(5)만큼 이다.
        {
            BattleActorDataGroup data = GetActorGroup(_actor_type);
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
                            eventSummonNextActor(_actor_type, _src_index, list[_src_index], ActorFlag.None);

                        return true;
                    }
                }
            }
        }
        return false;
    }

    public void AlignNextSummonActor(ActorType _actor_type)
    {
        // Moves living reserves to the front of the reserve area and empties to the back. For
        // example, reserves [dead A, empty, alive B] first become [B, empty, dead A] and then [B,
        // dead A, empty].
        BattleActorDataGroup data = GetActorGroup(_actor_type);
        if (data != null)
        {
            int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
            List<BattleActorData> list = data.actorList;
            int listCount = list.Count;

            for (int i = start; i < listCount; ++i)
            {
                if (list[i].IsValidActor())
                {
                    if (list[i].IsDeadActor())
                    {
                        for (int j = i + 1; j < listCount; ++j)
                        {
                            if (list[j].IsAliveActor())
                            {
                                data.Swap(i, j);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // -1 means nothing found yet; a dead actor is held only until a living one
                    // turns up further on.
                    int IsValidActor = -1;
                    for (int j = i + 1; j < listCount; ++j)
                    {
                        if (list[j].IsValidActor())
                        {
                            if (list[j].IsDeadActor())
                            {
                                if (IsValidActor == -1)
                                    IsValidActor = j;
                            }
                            else
                            {
                                IsValidActor = j;
                                break;
                            }

                        }
                    }

                    if (IsValidActor > -1)
                    {
                        data.Swap(i, IsValidActor);
                    }
                    else
                    {
                        // With nothing valid behind an empty slot, every later reserve is empty
                        // too, so the pass ends.
                        break;
                    }
                }
            }
        }
    }

    public BattleActorData GetNextSummonActor()
    {
        // Looks only at the player side; an empty BattleActorData means no reserve is alive.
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
        return new BattleActorData();
    }

    /// <summary>
    /// 점령전 배치 자리: 한 팀은 10 자리.
    /// </summary>
    enum POS_INDEX
    {
        /// <summary>
        /// Matches the ten slots that InitEnemyTeam resizes the enemy team to.
        /// </summary>
        MAX = 10,
    }

    /// <summary>
    /// 와일드카드 확인 뒤 시작 요청을 보낸다.
    /// </summary>
    void RequestStartBattleToServer()
    {
        // The start flag is set before the base start runs.
        isSendStartBattle = true;
        RequestStartBattle();
    }
}
