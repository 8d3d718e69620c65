using System.Collections.Generic;
using UnityEngine;

using AbilityCommon;
using GDS_ClientDefine;

public sealed class BattleStage_Expedition : BattleStage
{
    private bool _isIgnoreFieldClearFlag = false;

    public bool LowMemoryMode = false;

    public BattleStage_Expedition(): base() { }

    /// <summary>
    /// battleUI scene name을 구한다
    /// </summary>
    protected override string GetSceneName_BattleUI() { return "battleUI_Expedition"; }
    /// <summary>
    /// Zero means the battle clock has no limit for this stage; the expedition never reaches time
    /// over through the timer.
    /// </summary>
    public override int GetFieldBattleTime() { return 0; } //--원정대는 전투시간이 제한 없다--

    protected override void UpdateBattleStage()
    {
        if(false == IsPlaying) { return; }

        UpdateBattleCenterCamera();
    }//UpdateBattleStage()..

    #region battle stage event handle
    /// <summary>
    /// battle win !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Win()
    {
        yield return null;
    }

    /// <summary>
    /// battle lose !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Lose()
    {
        yield return null;
    }

    /// <summary>
    /// battle time over !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_TimeOver()
    {
        yield return null;
    }


    /// <summary>
    /// battle continue process. when player resurrection ..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Continue()
    {
        // Null when there is no selection data; nothing below reads it.
        BattleActorDataGroup player_actor_data_group = SelectionData == null ? null : SelectionData.currentBattleTeam;
        //--step 1. distroy player--
        for (int _team_member_count = 0; _team_member_count < player_actors.Count; ++_team_member_count)
        {
            Actor common_actor = player_actors[_team_member_count];
            if (null == common_actor) { continue; }
            if (null == common_actor.actorBehaviour) { continue; }

            // Both components are read without a null check, so every player actor that has an
            // actorBehaviour must carry an Actor_Cache and an OnCacheActor in its children.
            Actor_Cache actorCache = common_actor.GetComponentInChildren<Actor_Cache>();
            OnCacheActor actorCacheObserver = common_actor.GetComponentInChildren<OnCacheActor>();
            // Set before Clean and DestroyActor so that the cache owner is allowed to release the
            // actor while it is being destroyed.
            actorCache.mAllowOwnerCacheClean = true;
            actorCacheObserver.Clean(actorCache);
            AbilityManager.DestroyActor(actorCache);
        }//for(player)..
        // Emptied after every actor is destroyed so the regenerated team starts from an empty list
        // and no destroyed actor stays referenced.
        player_actors.Clear();

        //--step 2. generate pc and pet--
        yield return StartCoroutine(GenerateBattleTeamMember(GetCurPlayerTeamIndex(), true,
            GetMonsterBossSummonState(false)));
    }//OnProcess_Continue()..
    #endregion//battle stage event handle..

    #region battle stage event handle utility functions
    /// <summary>
    /// Stage를 위한 몇가지 Resource들을 준비
    /// </summary>
    protected override System.Collections.IEnumerator OnCache()
    {
        //Loading bar.
        LoadingBar actorLoadingBar = new LoadingBar("Preparing for battle", false);

        //--1. get best scenario. and must cache actor model.--
        //--pc로 얻은 scenario 기준으로 일단 cash 처리--
        //--player--
        {
            actorLoadingBar.SetMessage("Preparing for battle");
            actorLoadingBar.SetLoadingCount(0, 1);

            // The null-conditional gives null when SelectionData is null, and the Count read on
            // the next line then throws, so selection data must exist before caching.
            List<BattleActorDataGroup> listPC = SelectionData?.listBattleTeam;
            for (int count = 0; count < listPC.Count; ++count)
            {
                BattleActorDataGroup actorDataPC = listPC[count] as BattleActorDataGroup;
                // Reset to zero before the lookup, so a level that finds no scenario is left at
                // zero.
                actorDataPC.BestScenarioLevel = 0;
                ScenarioSkill.FindBestLevel(actorDataPC.PlayerLevel, out actorDataPC.BestScenarioLevel);
            }//for(pc)..

            //--get enemy best scenario--
            var enemyList = GetCurFieldMonsterList();
            for (int enemyCount = 0; enemyCount < enemyList.Count; ++enemyCount)
            {
                List<BattleActorDataGroup> enemyTeam = enemyList[enemyCount];
                for (int enemyMemberCount = 0; enemyMemberCount < enemyTeam.Count; ++enemyMemberCount)
                {
                    BattleActorDataGroup actorDataPC = enemyTeam[enemyMemberCount] as BattleActorDataGroup;
                    actorDataPC.BestScenarioLevel = 0;
                    ScenarioSkill.FindBestLevel(actorDataPC.PlayerLevel, out actorDataPC.BestScenarioLevel);
                }
            }

            //--player cache--
            SelectionData.SetBestScenarioLevel();
            // Player resources are queued only after SetBestScenarioLevel, so the cached models
            // match the scenario level chosen for the team.
            SelectionData.currentBattleTeam.AddPlayerResourceToCache();

            //--enemy cache시 scenario level 적용--
            var enemyTeamList = GetCurFieldMonsterList();
            for (int enemyCount = 0; enemyCount < enemyTeamList.Count; ++enemyCount)
            {
                List<BattleActorDataGroup> enemyTeam = enemyTeamList[enemyCount];
                for (int enemyMemberCount = 0; enemyMemberCount < enemyTeam.Count; ++enemyMemberCount)
                {
                    // Enemy resources are queued after their best scenario levels were set in the
                    // loop above, so the level is applied when caching.
                    enemyTeam[enemyMemberCount].AddMonsterResourceToCache();
                }
            }

            actorLoadingBar.IncreaseCurrentCount();
        }

        //Resource any order change.
        Resource.OrderRefresh();

        //--2. change resource pre item cache status--
        yield return StartCoroutine(Resource.CachingWaitWithProgressBar(null, actorLoadingBar));
        // Marked complete only after the caching coroutine has finished waiting on every queued
        // resource.
        ResourceCacheState.CacheAddComplete();

        //--init cam viewport so that blur effect has no problem
        Camera cam = WorldManager.Instance.TheWorldRenderCam;
        // The viewport is set before the blur and actor setup run, so they use the battle center
        // camera rect.
        cam.rect = GetCurBattleCenterCameraViewportRect();

        //--pc and pet people actor make cache--
        yield return StartCoroutine(IEnum_CachePlayerAndEnemy());

        //--caching complete, hide loading--
        actorLoadingBar?.Delete();

        //Next Stage로 이동
        ProcessHandler.PrepareProcess(Battle_ProcessType.BFSP_START_BATTLE);
    }//OnCache()..

    /// <summary>
    /// battle start process. when stage is first load ..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FirstBattleStart()
    {
        // Both checks end the coroutine quietly, so no players are generated when the handle is
        // missing or is not an expedition handle.
        if (null == handle) { yield break; }
        BattleHandle_Expedition handle_expedition = handle as BattleHandle_Expedition;
        if (null == handle_expedition) { yield break; }

        //--원정대 전투 Actor 생성..--
        yield return StartCoroutine(OnProcess_GenerateFirstFieldPlayer());
    }//OnProcess_FirstBattleStart()..

    protected override System.Collections.IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        yield return null;
    }

    /// <summary>
    /// battle field . when battle field is clear..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    #region Cache Player And Enemy
    /// <summary>
    /// pc and pet people actor cache,
    /// battle time 220907_3036, 원정대 전투는 몬스터 스테이터스도 살려달라.
    /// </summary>
    public System.Collections.IEnumerator IEnum_CachePlayerAndEnemy()
    {
        //Mouse player characters
        for (int _count = 0; _count < player_actors.Count; ++_count)
        {
            // The outer loop runs at most once because of the break below, and it only runs when
            // player_actors is not empty.
            BattleActorDataGroup playerGroup = SelectionData.currentBattleTeam;
            for (int _pc_count = 0; _pc_count < SelectionData.GetMaxPlayerNumber(); ++_pc_count)
            {
                if (false == playerGroup.IsValidFieldPlayerTable(_pc_count)) { continue; }
                // Indexed by player slot, so player_actors must hold an entry for every valid
                // field player slot up to GetMaxPlayerNumber.
                player_actors[_pc_count].actorStatus.maxHpOffset = 0L;
                // The max HP is refreshed after its offset is cleared, so the head display reads
                // the new maximum before HP changes.
                player_actors[_pc_count].actorStatus.headDisplayHP.RefreshMaxHp();
                player_actors[_pc_count].actorStatus.ChangeHP(Actor.HealType.Percent, -100);
            }
            break;
        }

        //Mouse enemy characters
        for (int enemyCount = 0; enemyCount < monster_actors.Count; ++enemyCount)
        {
            var enemyTeam = monster_actors[enemyCount];
            for (int _step = 0; _step < enemyTeam.Count; ++_step)
            {
                // Actors that are missing, have no status or have no parent transform are skipped
                // rather than treated as errors.
                Actor common_actor = enemyTeam[_step] as Actor;
                if (null == common_actor) { continue; }
                if (null == common_actor.actorStatus) { continue; }
                if (null == common_actor.transform || null == common_actor.transform.parent) { continue; }

                common_actor.actorStatus.ChangeHP(Actor.HealType.Percent, -250);
            }
        }

        yield return null;
    }//IEnum_CachePlayerAndEnemy()..
    #endregion//Cache Player And Enemy..
    #endregion//battle stage event handle utility functions..

    #region process battle..
    /// <summary>
    /// pc character 최초 생성 (최초 생성위치도 지정해주어야 함)
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        BattleEnvironmentManager.Instance.PlayEnvironmentPlayerBattle("Exp");

        //--Set the level of battle u
        if (null == SelectionData) { yield break; }
        BattleActorDataGroup playerTeam = SelectionData.currentBattleTeam;
        for (int _team_index = 0; _team_index < GetMaximumPlayerTeamCount(); ++_team_index)
        {
            // Every team gets the entrance state of the current battle team, whatever team index
            // is being generated.
            yield return StartCoroutine(GenerateBattleTeamMember(_team_index, false, GetPlayerEntranceState(playerTeam)));
        }//for(_team_index)..
    }//OnProcess_GenerateFirstFieldPlayer()..
    #endregion//process battle..

    #region 원정대
    private bool IsValidResultField()
    {
        // True when the field ID is 2, 5, 8 and so on, which is the last field of every group of
        // three.
        return 2 == curBattleFieldID % 3;
    }
    #endregion//원정대

    //[원정대 전용 구간]
    //원정대의 경우 진행시 총 5팀을 제작이 필요 (한팀당 3명씩)
    //--원정대 몬스터 Actor 생성..--
    private System.Collections.IEnumerator IEnum_OnCache_EnemyActor()
    {
        BattleHandle_Expedition handle_expedition = handle as BattleHandle_Expedition;

        int enemyTeamIndex = GetCurEnemyTeamIndex();

        //mouse character
        SetupTrainerModel(handle_expedition);

        yield return null;
    }

    private int GetCurEnemyTeamIndex()
    {
        // Loops over three enemy teams; for example field index 4 gives team 1.
        return curBattleFieldIndex % 3;
    }
}
