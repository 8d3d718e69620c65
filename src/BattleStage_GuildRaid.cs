using System.Collections.Generic;
using UnityEngine;

using AbilityCommon;
using GDS_ClientDefine;

public partial class BattleStage_GuildRaid : BattleStage
{
    private const float BOSS_FIELD_FADE_TIME = 1f;

    private string _bossModelName = null;
    private string _bossBundle = null;
    private SequenceView _bossSequence;
    private Actor boss = null;
    private GDS_ClientDefine.GDS_EnvSkill _bossEnvSkill = null;
    /// <summary>
    /// Counts only firings of _bossEnvSkill; it goes back to zero in ReleaseBossEnvSkill.
    /// </summary>
    private int _bossEnvSkillCount = 0;
    /// <summary>
    /// Latch so a skill fires once per interval even though the update runs many times while
    /// totalPlayTime holds the same value.
    /// </summary>
    private bool _fire_env_skill = false;

    // Event
    public static event System.Action<int> eventFierBossEvnSkill;

    /// <summary>
    /// 보스 환경 스킬이 사용된 횟수
    /// </summary>
    public int BossEnvSkillCount { get { return _bossEnvSkillCount; } }

    #region Virtual property & function. derive class
    /// <summary>
    /// A single field, and with IsAutoMoveNextField false the raid never moves to another field.
    /// </summary>
    public override int maxBattleFieldCount {
        get { return 1; }
    }

    protected override bool IsAutoMoveNextField()
    {
        return false;
    }

    /// <summary>
    /// battleUI scene name을 구한다
    /// </summary>
    protected override string GetSceneName_BattleUI() { return "battleUI_GuildRaid"; }

    public override int GetFieldBattleTime() { return (int)GameDB.BattleLimitTimeRaid; }

    protected override void UpdateBattleStage()
    {
        if(false == IsPlaying) { return; }

        UpdateBattleCenterCamera();

        UpdateBossEnvSkill();
    }//UpdateBattleStage()..
    #endregion//Virtual property & function. derive class..

    #region battle stage event handle..        
    /// <summary>
    /// battle win !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Win()
    {

        if (SelectionData.currentStageType == BATTLE_TYPE.RAID_TOURNAMENT || SelectionData.currentStageType == BATTLE_TYPE.SCENARIO)
        {
            // The profile key is built from the lower-cased battle type, so renaming an enum
            // member changes the stored key.
            Hellcat.HellcatUtil.Instance.SetProfileWithAlias("is_won_tournament_pve_" + SelectionData.currentStageType.ToString().ToLower(), true);
        }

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
        yield return null;
    }
    #endregion


    #region battle stage event handle utility functions..
    /// <summary>
    /// Stage를 위한 몇가지 Resource들을 준비
    /// </summary>
    protected override System.Collections.IEnumerator OnCache()
    {
        //Loading bar.
        LoadingBar actorLoadingBar = new LoadingBar("Preparing for battle", false);

        //--player General battle model--
        if (true)
        {
            actorLoadingBar.SetMessage("Preparing for battle");
            actorLoadingBar.SetLoadingCount(0, 1);

            //--player--
            SelectionData.SetBestScenarioLevel();
            SelectionData.currentBattleTeam.AddPlayerResourceToCache();
            //players skill prefab
            for (var index = 0; index < SelectionData.currentBattleTeam.GetTeamCount(); ++index)
            {
                var player = SelectionData.currentBattleTeam.GetBattleTeamByIndex(index);
                // Each team member's skill prefab path is made from its battle model name.
                Resource.AddCloneCacheQ("prefab/skillcs/" + player.CommonPlayerData.BattleModelName);
                yield return null;
            }

            actorLoadingBar.IncreaseCurrentCount();
        }

        //--enemy model--
        if (true)
        {
            //player model cache complete.
            actorLoadingBar.SetMessage("Preparing for battle");
            actorLoadingBar.SetLoadingCount(0, 1);

            //enemy model cache
            List<List<BattleActorDataGroup>> enemyTeam = GetCurFieldMonsterList();
            List<List<BattleActorDataGroup>>.Enumerator enumer = enemyTeam.GetEnumerator();
            while (enumer.MoveNext())
            {
                List<BattleActorDataGroup> actorDataList = enumer.Current;
                List<BattleActorDataGroup>.Enumerator enumerSub = actorDataList.GetEnumerator();
                while (enumerSub.MoveNext())
                {
                    BattleActorDataGroup actorData = enumerSub.Current;
                    // Every enemy member is given boss index 0 before caching, so every enemy is
                    // cached as the boss.
                    actorData.SetBossIndex(0);
                    actorData.AddPlayerResourceToCache(true);
                }//while(enum)..
            }//while(enum)..

            //set current cache
            Resource.OrderRefresh();

            actorLoadingBar.IncreaseCurrentCount();
            actorLoadingBar.SetProgress(1f);
        }

        //--2. change resource pre item cache status--
        yield return StartCoroutine(Resource.CachingWaitWithProgressBar(null, actorLoadingBar));
        ResourceCacheState.CacheAddComplete();

        //--init cam viewport so that blur effect has no problem
        Camera cam = WorldManager.Instance.TheWorldRenderCam;
        cam.rect = GetCurBattleCenterCameraViewportRect();

        yield return StartCoroutine(IEnum_OnCache_EnemyActor());
        
        //--caching complete, hide loading--
        actorLoadingBar?.Delete();

        // With a valid boss sequence the sequence is initialized and the battle start is not
        // prepared here; otherwise the start is prepared straight away.
        if (IsValidBossSequence())
        {
            _bossSequence.Initialize();
        }
        else
        {
            //Next Stage로 이동
            ProcessHandler.PrepareProcess(Battle_ProcessType.BFSP_START_BATTLE);
        }
    }//OnCache()..


    /// <summary>
    /// battle start process. when stage is first load ..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FirstBattleStart()
    {
        if (null == handle) { yield break; }
        //Next Stage로 이동
        ProcessHandler.PrepareProcess(Battle_ProcessType.FSP_FIELD_CLEAR);
        yield break;
    }

    /// <summary>
    /// battle field . when battle field is clear..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    protected override System.Collections.IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        yield return null;
    }

    #endregion//battle stage event handle utility functions..

    #region process battle..
    /// <summary>
    /// pc character 최초 생성 (최초 생성위치도 지정해주어야 함)
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        // 2021-08-19 무한지옥 전투 시작 보이스 삽입
        BattleEnvironmentManager.Instance.PlayEnvironmentPlayerBattle("GR");

        // Hard Mode
        if (IsValidBossSequence())
        {
            // Reuses the SequenceView already on ActorSetup and adds one only if none exists, so
            // repeated runs never stack components.
            if (!GetGameObject("ActorSetup").TryGetComponent(out _bossSequence))
            {
                _bossSequence = GetGameObject("ActorSetup").AddComponent<SequenceView>();
            }

            _bossSequence.PlaySequence(_bossModelName, _bossBundle);
        }
        
        if (null == SelectionData) { yield break; }
        BattleActorDataGroup playerTeam = SelectionData.currentBattleTeam;
        for (int _team_index = 0; _team_index < GetMaximumPlayerTeamCount(); ++_team_index)
        {
            if (_team_index > 0)
            {
                Vector3 newPos = SequenceArriveManager.Instance.GetArrivePosition(0);
                // A zero arrive position or one with zero height is taken as unset, and the revive
                // position is used instead.
                if (newPos == Vector3.zero || newPos.y == 0)
                {
                    newPos = SequenceArriveManager.Instance.GetRevivePosition(0);
                }
                SequenceArriveManager.Instance.SetArrivePosition(newPos);
                // A one second gap lets the previous team's arrival play out before the next team
                // is placed.
                yield return new WaitForSeconds(1f);
            }

            // With a boss sequence the last team index is used to set up the boss instead of
            // generating a player team.
            if (IsValidBossSequence() && _team_index == GetMaximumPlayerTeamCount() - 1)
            {
                _bossSequence.transform.position = BattleManager.Instance.GetArrivePosition(0);
                _bossSequence.transform.eulerAngles = new Vector3(
                    0,  
                    WorldManager.Instance.TheConceptHandle.GetSpawnDirection(),
                    0);
                // The boss starts 5000 units above the sequence root and comes down in the
                // entrance sequence.
                _bossSequence.actorBoss.transform.localPosition = new Vector3(0f, 5000f, 0f);
                _bossSequence.actorBoss.gameObject.SetLayerRecursively((int)AbilityCommon.LAYER.MODEL_BOSS);
                SelectionData.currentBattleTeam.SetFieldPlayerCameraPosition();
                // The field camera range is widened to one side so the view can reach the boss.
                Global._FieldPlayerCam.leftRange = 4500;
                Global._FieldPlayerCam.rightRange = 0;
                WorldManager.Instance.AssistantCameraLookAtFocusing(_bossSequence.actorBoss.transform.position, 0);
                BattleManager.Instance.SetCrownPosition(2);
                BattleManager.Instance.SetBossBattleBlocker(true);
            }
            else
            {
                yield return StartCoroutine(GenerateBattleTeamMember(_team_index, false, GetPlayerEntranceState(playerTeam)));
            }
            SequenceArriveManager.Instance.PlayFieldStart();
        }//for(_team_index)..
        
        // 2022-07-22 길드 레이드의 경우 삭제 조건 (Desert). 
        // 보스 나타날때까지 몬스터 출몰하지 않음
        if (IsValidBossSequence())
        {
            yield return new WaitForSeconds(0.5f);
        }
    }//OnProcess_GenerateFirstFieldPlayer()..

    /// <summary>
    /// PC Team의 Tag team member를 생성 ( _team_index == battleTeamList List index )
    /// </summary>
    protected override System.Collections.IEnumerator GenerateBattleTeamMember(int _team_index,
        bool _isContinue, FSMState<Actor> _default_state)
    {
        if(null == handle) { yield break; }

        BattleActorDataGroup actorDataPC = SelectionData.GetPlayerTeam(_team_index);
        //--[20200316] battle stage방식 일반화--

        for (int _player_count = 0; _player_count < SelectionData.GetMaxPlayerNumber(); ++_player_count)
        {
            if (false == actorDataPC.IsValidFieldPlayerTable(_player_count))
            { continue; }

            //Team M 의 기본 소환 Pos
            Vector3 arriveDistance = BattleManager.Instance.GetArrivePosition(_player_count);
            Vector3 world_pos = Vector3.zero;

            //pc
            CloneObject clone = Actor.GenerateActor(this, actorDataPC, AbilityCommon.Actor_Team.TEAM_M, _player_count, false, _default_state);

            // World_pos is still zero here, so this is the ground point under the origin.
            world_pos = WorldManager.Instance.GetGroundPosition(world_pos);

            Vector3 arrive_pos = BattleManager.Instance.AdjustArrivePosition(null, arriveDistance, world_pos);
            // Spawned high above the arrive point, then lowered in two timed steps before landing
            // plays.
            arrive_pos.y = 5000;

            Actor playerActor = clone.GetComponentInChildren<Actor>();
            clone.SetWorldPosition(arrive_pos);

            yield return new WaitForSeconds(0.2f);
            // Half of 2500 along the battle rotation's up axis, so 1250 units above arrive_pos.
            Vector3 pos = arrive_pos + BattleManager.Instance.rotation * new Vector3(0, 1, 0) * 2500 * 0.5f;
            clone.SetWorldPosition(pos);

            float fDelay = 0.1f;

            // Slot 0 waits 0.05 s and every other slot 0.1 s before playing landing.
            yield return new WaitForSeconds(_player_count == 0 ? fDelay * 0.5f : fDelay);
            playerActor.Animation.Play(Actor_Animation.AnimationCode.Landing);
        }
    }

    protected override System.Collections.IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return null;
    }

    protected override System.Collections.IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return null;
    }
    #endregion//process battle..

    #region 길드레이드
    private bool IsValidBossSequence()
    {
        // Both the model name and the bundle must be non-empty, and the game option must be on.
        bool isValidModelInfo = !string.IsNullOrEmpty(_bossModelName) && !string.IsNullOrEmpty(_bossBundle);

        return DataStorage.Option_Game.isSpecialBossSequence && isValidModelInfo;
    }

    public long GetCurBossHP()
    {
        if ( null != boss )
        {
            // Returns 0 while no boss actor is assigned.
            return boss.actorStatus.GetCurHP();
        }
        return 0;
    }

    public long GetBossMaxHP()
    {
        if (null != boss)
        {
            return boss.actorStatus.GetMaxHP();
        }
        return 0;
    }
    #endregion

    #region 보스 환경 스킬 관련
    private void ReleaseBossEnvSkill()
    {
        // Unsubscribing stops a released stage from counting firings.
        EnvSkill.eventFiredEnvSkill -= OnFiredEnvSkill;
        _bossEnvSkill = null;
        _bossEnvSkillCount = 0;
        _fire_env_skill = false;
    }

    private void UpdateBossEnvSkill()
    {
        if (_bossEnvSkill == null)
        {
            return;
        }

        // Nothing fires before the first full interval, so time zero, where the modulo is also
        // zero, is skipped.
        if (totalPlayTime < GameDB.Guild.GuildRaid_EventTime)
        {
            return;
        }

        // For example, with an interval of 60 it fires at 60, 120 and 180.
        int comeTime = totalPlayTime % GameDB.Guild.GuildRaid_EventTime;
        if (comeTime == 0 && !_fire_env_skill)
        {
            _fire_env_skill = true;
            if (_bossEnvSkill != null)
            {
                EnvSkill.Execute(_bossEnvSkill.ID);
            }
        }
        else if (comeTime != 0 && _fire_env_skill)
        {
            _fire_env_skill = false;
        }
    }

    private void OnFiredEnvSkill(GDS_ClientDefine.GDS_EnvSkill fired_env_skill)
    {
        // Firings of other environment skills are ignored because only the boss skill is counted.
        if (_bossEnvSkill != fired_env_skill)
        { return; }

        ++_bossEnvSkillCount;

        if (eventFierBossEvnSkill != null)
        {
            eventFierBossEvnSkill(_bossEnvSkillCount);
        }
    }
    #endregion
}
