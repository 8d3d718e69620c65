using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoDefine.GameProtocol;



/// <summary>
/// 다양한 전투 시나리오를 지원하기 위해, BattleHandle 정의로 protocol처리 message를 통합적으로 처리한다
/// 이로 인해 Network와 BMAppMgr간에 protocol처리가 구현에 의존적이지 않도록 한다
/// </summary>
public partial class BattleHandle {
    private GDS_ClientDefine.GDS_Scenario _scenarioScript;
    private GDS_ClientDefine.GDS_Map _mapScript;

    /// <summary>
    /// map을 입장주하면 true가 된다 (그러나 입장 가능한 map이라고 볼 수는 없다)
    /// </summary>
    public bool isPlayStarted = false;
    /// <summary>
    /// 저장을 해야하는지 answer를 기다리고 있다
    /// </summary>
    public bool isSendStartBattle = false;

    /// <summary>
    /// 이동단계인가
    /// default = false
    /// </summary>
    private bool _isFieldStep = false;

    /// <summary>
    /// battle team을 대표하는 team index를 추적하기 위해 추가
    /// 현재 index
    /// </summary>
    private int _curTeamIndex = 0;

    /// <summary>
    /// 최대 배틀팀은 4개로 가자. 팀을 4개만드는게 용이해서.
    /// </summary>
    private int _maxTeamIndex = 3;

    public static event Action<BattleFinishType> eventFinishBattle;
    public static event Action eventRecvStartBattle;                // 서버에게 answer를 받을경우 등 처리에 사용된다
    public static event Action eventContinueBattle;
    public static event Action eventChangedFieldStep;

    public GDE_MapType fixedMapType { get; private set; }
    /// <summary>
    /// 전투 준비에서 고른 친구: 그 영웅이 첫 전장에 함께 들어간다 (heroID 0: 없음)
    /// </summary>
    public FriendData combatFriend { get; private set; }
    public virtual BattleTeamType battleTeamType { get { return BattleTeamType.Normal; } }

    public virtual string GetMapName() { return curMapName; }
    public virtual void SetMapClearCount(int _clear_count) { }
    public virtual int GetBossActorID() { return 0; }
    public virtual float GetBossActorScale() { return 1.0f; }   // 하드코딩

    // player data
    public virtual BattleUserAccountData GetMyAccountData() { return null; }
    public virtual BattleActorDataGroup GetPlayerActorGroup(int _team_index) { return null; }
    public virtual bool FindFieldPlayer(int _field_index, out List<BattleActorData> _result) { _result = null; return false; }

    // enemy data
    public virtual BattleUserAccountData GetEnemyUserAccountData() { return null; }
    public virtual BattleActorDataGroup GetEnemyActorGroup(int _team_index) { return null; }
    public virtual bool FindFieldEnemy(int _field_index, out List<BattleActorData> _result) { _result = null; return false; }

    public virtual int GetBattleEventGroupID(int _field_index) { return 0; }
    /// <summary>
    /// The base class always returns 2.
    /// </summary>
    public virtual int GetFieldIndex() { return 2; }

    public virtual void GetWeatherAbility( System.Action<AbilityFromType, GDE_AbilityType, float> funcIncAbil ) { }

    protected virtual bool IsAble_StartBattleCondition() { return true; }

    /// <summary>
    /// map 입장에 필요한 스태미너를 가지고 있는가
    /// </summary>
    protected bool IsAble_CostStamina() {
        int cost = (null != _mapScript) ? _mapScript.EnterStamina : 0;
        return AccountMgr.Instance.stamina >= cost;
    }

    /// <summary>
    /// 보유 영웅이 최대 보유 수를 넘지 않았는가 (넘으면 보상을 받을 수 없다)
    /// </summary>
    protected bool IsAble_NoOverflowInventory() {
        return ActorDataMgr.Instance.actorCount <= AccountMgr.Instance.maxActorSlotCount;
    }

    /// <summary>
    /// 전투팀에 한명 이상의 팀원이 있는가
    /// </summary>
    protected bool IsAble_TeamMemberCount() {
        BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
        return null != team && 0 < team.GetValidMemberCount();
    }

    protected virtual void OnChangedCurMap(int _map_id) { }

    public BattleFinishType lastBattleFinishType { get; set; }

    /// <summary>
    /// 마지막 전투 종료 응답으로 받은 보상과 드랍 정보
    /// </summary>
    public readonly BattleData_Reward battleReward = new BattleData_Reward();
    public readonly BattleData_Control battleControl = new BattleData_Control();
    /// <summary>
    /// 지금 전투에서 캐릭터별로 쌓이는 점수 (준 피해, 받은 피해, 회복량)
    /// </summary>
    public readonly BattleData_Score battleScore = new BattleData_Score();


    #region info

    // 마지막으로 선택된 맵 등의 정보
    public GDE_MapType curMapType { get { return _mapScript != null ? _mapScript.MapType : GDE_MapType.None; } }
    public GDE_DifficultyType curScenarioMapType { get { return _scenarioScript != null ? _scenarioScript.DifficultyType : GDE_DifficultyType.None; } }

    public int curScenarioID { get { return _scenarioScript != null ? _scenarioScript.ID : 0; } }
    public GDS_ClientDefine.GDS_Scenario curScenarioScript { get { return _scenarioScript; } }

    public int curMapID { get { return _mapScript != null ? _mapScript.ID : 0; } }
    public GDS_ClientDefine.GDS_Map curMapScript { get { return _mapScript; } }

    public GDE_ActorClass BanActorClass { get { if (_mapScript != null) return _mapScript.ActorClassType; return GDE_ActorClass.None; } }
    public GDE_ActorElement BanActorElement { get { if (_mapScript != null) return _mapScript.ActorElementType; return GDE_ActorElement.None; } }

    public GDS_ClientDefine.GDS_MapMobInfo curMapMobScript { get; private set; }

    /// <summary>
    /// 선택된 map의 이름 (map script의 locale key)
    /// </summary>
    public string curMapName { get { return _mapScript != null ? _mapScript.InName : string.Empty; } }

    /// <summary>
    /// Every assignment raises eventChangedFieldStep, even when the value does not change.
    /// </summary>
    public bool isFieldStep {
        get { return _isFieldStep; }
        set {
            _isFieldStep = value;
            if( null != eventChangedFieldStep )
                eventChangedFieldStep();
        }
    }
    #endregion

    #region 대전 시즌 (UTC 틱, 100ns)
    protected static long NowTick { get { return DateTime.UtcNow.Ticks; } }

    /// <summary>
    /// 시즌 중(종료 전)일 때만 대전할 수 있다.
    /// </summary>
    protected static bool IsSeasonPlayable(long _season_finish) {
        return 0 < _season_finish && NowTick < _season_finish;
    }

    /// <summary>
    /// 시즌 종료 후 대기 시간까지 지나 다음 시즌이 시작됐는가.
    /// </summary>
    protected static bool IsNextSeasonStarted(long _next_season_start) {
        return 0 < _next_season_start && _next_season_start <= NowTick;
    }

    /// <summary>
    /// 시즌이 끝날 때까지 남은 틱(끝났으면 0).
    /// </summary>
    protected static long GetSeasonRemainTick(long _season_finish) {
        long remain = _season_finish - NowTick;
        return (0 < remain) ? remain : 0;
    }

    /// <summary>
    /// 내 랭킹 요청. 한 번 요청하면 _delay_minute 분 동안은 다시 요청하지 않는다.
    /// </summary>
    protected static bool TryMyRankingRequest<T>(ref long _refresh_tick, int _delay_minute, T _req) where T : ProtoBuf.IExtensible {
        if (NowTick < _refresh_tick)
            return false;

        _refresh_tick = NowTick + TimeSpan.FromMinutes(_delay_minute).Ticks;
        NetworkMgr.GetInstance().Request(_req);
        return true;
    }
    #endregion


    public BattleHandle(GDE_MapType _map_type) {
        this.fixedMapType = _map_type;
    }

    #region battle handler

    /// <summary>
    /// map type별 battle handle. 처음 요청될 때 만들어 계속 사용한다.
    /// </summary>
    private static readonly Dictionary<GDE_MapType, BattleHandle> _battleHandleDic = new Dictionary<GDE_MapType, BattleHandle>();

    public static BattleHandle GetBattleHandler(GDE_MapType _map_type) {
        // 무한의 탑은 일반, 보스 층이 하나의 handle을 사용한다
        if (GDE_MapType.EndlessTowerBoss == _map_type)
            _map_type = GDE_MapType.EndlessTower;

        BattleHandle handle;
        if (false == _battleHandleDic.TryGetValue(_map_type, out handle)) {
            handle = CreateBattleHandler(_map_type);
            if (null != handle)
                _battleHandleDic.Add(_map_type, handle);
        }

        return handle;
    }

    private static BattleHandle CreateBattleHandler(GDE_MapType _map_type) {
        switch (_map_type) {
            case GDE_MapType.Scenario:              return new BattleHandle_Scenario();
            case GDE_MapType.Daily:                 return new BattleHandle_Daily();
            case GDE_MapType.DungeonBoss:           return new BattleHandle_DungeonBoss();
            case GDE_MapType.SpecialDungeon:        return new BattleHandle_SpecialDungeon();
            case GDE_MapType.AncientGodRaid:        return new BattleHandle_AncientGodRaid();
            case GDE_MapType.HeroDungeon:           return new BattleHandle_HeroDungeon();
            case GDE_MapType.Event_HeroDungeon:     return new BattleHandle_EventHeroDungeon();
            case GDE_MapType.EndlessTower:          return new BattleHandle_EndlessTower();
            case GDE_MapType.Expedition:            return new BattleHandle_Expedition();
            case GDE_MapType.GuildRaid:             return new BattleHandle_GuildRaid();
            case GDE_MapType.GuildSiege:            return new BattleHandle_GuildSiege();
            case GDE_MapType.Arena:                 return new BattleHandle_Arena();
            case GDE_MapType.ArenaMinor:            return new BattleHandle_ArenaMinor();
            case GDE_MapType.TeamArena:             return new BattleHandle_TeamArena();
            case GDE_MapType.ArenaWorld:            return new BattleHandle_WorldTeamArena();
        }

        return null;
    }

    /// <summary>
    /// 현재 전투의 battle handle (T가 아니면 null)
    /// </summary>
    public static T GetCurrentBattleHandler<T>() where T : BattleHandle {
        return UIMgr.Instance.battleHandle as T;
    }

    /// <summary>
    /// map을 선택한다. map type의 handle이 현재 전투 handle이 된다.
    /// </summary>
    public static BattleHandle SelectMap(int _map_id) {
        GDS_ClientDefine.GDS_Map mapScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(_map_id);
        if (null == mapScript)
            return null;

        BattleHandle handle = GetBattleHandler(mapScript.MapType);
        if (null != handle) {
            handle.SetMap(_map_id);
            UIMgr.Instance.battleHandle = handle;
            // 그 mode의 전투팀이 현재 팀이 된다 (같은 팀 종류면 고른 팀 index는 그대로)
            if (handle.battleTeamType != BattleTeamMgr.Instance.currentTeamType)
                BattleTeamMgr.Instance.ChangeBattleTeamIndex(handle.battleTeamType, 0);
        }

        return handle;
    }

    /// <summary>
    /// map script와 그 map이 속한 시나리오, map의 적 배치 정보를 설정한다
    /// </summary>
    public void SetMap(int _map_id) {
        _mapScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(_map_id);
        curMapMobScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_MapMobInfo>(_map_id);

        _scenarioScript = null;
        foreach (GDS_ClientDefine.GDS_Scenario scenario in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ScenarioMgr>().DataList.Values) {
            if (0 <= Helper_BattleStage.GetScenarioMapIndex(scenario, _map_id)) {
                _scenarioScript = scenario;
                break;
            }
        }

        OnChangedCurMap(_map_id);
    }

    #endregion

    /// <summary>
    /// 선택 map이 유효한가
    /// </summary>
    /// <returns></returns>
    public virtual bool isValidSelectedMap() {
        // The map counts as valid only when its type is strictly between None and End and equals
        // the type this handle was built for.
        GDE_MapType curType = curMapType;
        if (curType > GDE_MapType.None && curType < GDE_MapType.End) {
            return (fixedMapType == curType);
        }
        
        return false;
    }

    /// <summary>
    /// 의존적인 map Type에 대해서
    /// 파라메터로 들어온 map이 유효한가
    /// </summary>
    /// <returns></returns>
    public virtual bool IsValidDependencyMapType(GDE_MapType _map_type) {
        return (_map_type == curMapType);
    }

    /// <summary>
    /// story 나 battlefield 에서 진행되는 request가 battle인지 판단만 하기 위해 개별 함수로 만들어줌 
    /// _serial_id가 battle story나 battle field에서 수행시킨 battle을 안하기 위함
    /// </summary>
    /// <returns></returns>
    public virtual bool IsBattleTeam(ulong _serial_id) {
        return false;
    }

    #region 이벤트 관련

    public BattleActorDataGroup GetActorGroup(ActorType _type, int _group_index) {
        switch (_type) {
            case ActorType.Player:
                return GetPlayerActorGroup(_group_index);

            case ActorType.Enemy:
                return GetEnemyActorGroup(_group_index);
        }

        return null;
    }

    /// <summary>
    /// Afterwards curMapID reads 0, and subclasses are told with map id 0.
    /// </summary>
    public void ClearMap() {
        _scenarioScript = null;
        _mapScript = null;
        OnChangedCurMap(0);
    }

        /// <summary>
        /// 배틀팀을 구할때 사용하는 TeamIndex, 현재 Team을 구할 때 cur이 적합하다.
        /// </summary>
        public int curTeamIndex { get { return _curTeamIndex; } }

        /// <summary>
        /// 배틀팀을 구할때 사용하는 TeamIndex, 현재 Team을 구할 때 cur이 적합하다.
        /// </summary>
        public int maxTeamIndex { get { return _maxTeamIndex; } }

        /// <summary>
        /// 패배시에만 사용이 가능하다
        /// </summary>
        /// <returns></returns>
        private bool IsAble_ContinueConditionState() {
            // Continuing is only allowed after a Lose or TimeOver finish.
            if (lastBattleFinishType != BattleFinishType.Lose && lastBattleFinishType != BattleFinishType.TimeOver) {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.LogError("invalid continueState");

                return false;
            }

            return true;
        }

        #endregion



        #region binder call

        /// <summary>
        /// 전투 시작 요청. 선택한 map과 시작 조건을 확인한 뒤 서버에 요청한다.
        /// client mode에서는 요청 없이 바로 시작한다.
        /// </summary>
        public void TryStartBattle() {
            if (isValidSelectedMap() == false) {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.LogError("Invalid map");

                return;
            }

            if (IsAble_StartBattleCondition() == false)
                return;

            // 고른 친구는 이 전투에만 간다: 다음 전투(어느 모드든)는 다시 고르지 않으면 친구 없이 간다
            combatFriend = FriendDataMgr.Instance.selectedCombatFriend;
            FriendDataMgr.Instance.SelectCombatFriend(default(FriendData));
            if (NetworkMgr.IsClientMode) {
                DoRecvStartBattle();
            } else {
                isSendStartBattle = true;
                RequestStartBattle();
            }
        }

        protected virtual void RequestStartBattle() {
            C2S_PlayGameStart req = new C2S_PlayGameStart();
            req.mapId = curMapID;
            req.teamIndex = curTeamIndex;
            BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
            if (null != team)
                req.heroUids.AddRange(team.actorSerialArray);
            req.friendUid = combatFriend.friendId;

            NetworkMgr.GetInstance().Request(req);
        }

        // call by network, start answer
        public void Recv_PlayGameStart(S2C_PlayGameStart _res) {
            isSendStartBattle = false;
            AccountMgr.Instance.SetStamina(_res.stamina);
            DoRecvStartBattle();
        }

        /// <summary>
        /// 전투 scene으로 들어간다
        /// </summary>
        public void DoStartBattle() {
            isPlayStarted = true;
            lastBattleFinishType = BattleFinishType.None;
            BattleMgr.StartBattle(this);
        }

        /// <summary>
        /// 이어하기 요청. 패배, 시간 초과로 끝난 전투만, 가격을 가진 만큼만 이어할 수 있다.
        /// </summary>
        public bool TryContinueBattle() {
            if (IsAble_ContinueConditionState() == false)
                return false;

            GDE_PriceType priceType;
            int price;
            GetContinuePrice(out priceType, out price);
            if (CurrencyMgr.Instance.GetCurrency(priceType) < price)
                return false;

            if (NetworkMgr.IsClientMode)
                DoContinueBattle();
            else
                RequestContinueBattle();
            return true;
        }

        protected virtual void RequestContinueBattle() {
            C2S_PlayGameContinue req = new C2S_PlayGameContinue();
            req.mapId = curMapID;

            NetworkMgr.GetInstance().Request(req);
        }

        // call by network, continue answer
        public void Recv_PlayGameContinue(S2C_PlayGameContinue _res) {
            CurrencyMgr.Instance.InitCurrency(_res.currencies);
            DoContinueBattle();
        }

        protected virtual void RequestFinishBattle(BattleFinishType _finish_type) {
            C2S_PlayGameFinish req = new C2S_PlayGameFinish();
            req.mapId = curMapID;
            req.playResult = (int)_finish_type;

            BattleStage stage = BattleMgr.instance.GetCurrentStage();
            if (null != stage)
                req.playTimes.AddRange(stage.battleElapseSecList);
            Helper_BattleScore.GetBattleScoreResult(req.battleStats, battleScore);
            SetFinishRequest(req);

            NetworkMgr.GetInstance().Request(req);
        }

        /// <summary>
        /// A mode's own parts of the finish request.
        /// </summary>
        protected virtual void SetFinishRequest(C2S_PlayGameFinish _req) {
        }

        // call by network, finish answer
        public void Recv_PlayGameFinish(S2C_PlayGameFinish _res) {
            CurrencyMgr.Instance.InitCurrency(_res.currencies);
            AccountMgr.Instance.InitAccount(_res.account);
            AccountMgr.Instance.InitTicket(_res.ticket);
            battleReward.InitRewardInfo(_res.rewards);
            battleReward.InitDropInfo(_res.drops);

            DoFinishBattle((BattleFinishType)_res.playResult);
        }

        /// <summary>
        /// 이어하기 가격. 이어하기가 없는 전투는 None.
        /// </summary>
        public virtual void GetContinuePrice(out GDE_PriceType _price_type, out int _value) {
            _price_type = GDE_PriceType.None;
            _value = 0;
        }

        // call by network, battle server answer
        public void DoRecvStartBattle() {
            // If nobody is subscribed, the battle is started directly instead of raising the
            // event.
            if (null != eventRecvStartBattle)
                eventRecvStartBattle();
            else
                DoStartBattle();
        }

        public void TryFinishBattle_LastResult() {
            TryFinishBattle(lastBattleFinishType);
        }

        // call by ScenarioMap
        public void TryFinishBattle(BattleFinishType _finish_type) {
            // Without a valid selected map, nothing is finished and no request is sent.
            if (isValidSelectedMap() == false) {
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.LogError("Invalid map");

                return;
            }

            // Client mode finishes locally; otherwise the server is asked, and the finish arrives
            // later through DoFinishBattle.
            if (NetworkMgr.IsClientMode)
                DoFinishBattle(_finish_type);
            else
                RequestFinishBattle(_finish_type);
        }

        // call by Network
        // answer에 의해 호출될 수 있으므로 network에서 호출하는 함수는 분리하는 구조가 좋다
        public void DoFinishBattle(BattleFinishType _finish_type) {
            // The flag is cleared and the finish type stored before subscribers run, so handlers
            // see the finished state.
            this.isPlayStarted = false;
            this.lastBattleFinishType = _finish_type;
            // 결과 창과 통계 창이 이번 전투의 점수를 보인다
            SubWindow_CombatResult.playerScore = battleScore.playerGroup;
            SubWindow_CombatResult.enemyScore = battleScore.enemyGroup;
            subwindowStatistics.BattleStatisticsInfo = Helper_BattleScore.GetBattleStatistics(battleScore);
            if (null != eventFinishBattle)
                eventFinishBattle(_finish_type);
        }

        // call by IngameController
        public void DoContinueBattle() {
            this.isPlayStarted = true;
            if (null != eventContinueBattle)
                eventContinueBattle();
        }


    /// <summary>
    /// actorType 이 속한 그룹을 구한 다음에, 그룹 내의 2개의 대상의 위치를 변경한다
    /// 내부적으로는 localGroup으로 바꾸는 방식
    /// 2개의 group이 필요하지 않다, 서버로부터 refreshActorSlot을 하면 내부적으로는 하나로 바뀐다
    /// </summary>
    public bool SwapActorGroupMember(ActorType _type, int _group_index, int _src_slot_index, int _dst_slot_index) {
        BattleActorDataGroup _group = GetActorGroup(_type, _group_index);
        if (_group != null) {
            _group.Swap(_src_slot_index, _dst_slot_index);

            return true;
        } else {
            if (UnityEngine.Debug.isDebugBuild) {
                UnityEngine.Debug.LogError("not found actorGroup. index=" + _group_index + ", ActorType=" + _type);
            }
        }

        return false;
    }

    /// <summary>
    /// actorType이 속한 몇개의 그룹을 구한 다음에 groupA의 memberA와 GroupB의 memberB의 위치를 변경한다
    /// 내부적으로는 2개의 group을 사용하는 방식
    /// </summary>
    public bool SwapActorGroupMember(ActorType _type, int _src_group_index, int _src_slot_index, int _dst_group_index, int _dst_slot_index) {
        BattleActorDataGroup srcGroup = GetActorGroup(_type, _src_group_index);
        if (srcGroup == null) {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("not found srcGroup. index=" + _src_group_index + ", ActorType=" + _type);

            return false;
        }

        BattleActorDataGroup dstGroup = GetActorGroup(_type, _dst_group_index);
        if (dstGroup == null) {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("not found dstGroup. index=" + _dst_group_index + ", ActorType=" + _type);

            return false;
        }

        // The source actor is kept first because the source slot is overwritten before the
        // destination slot is set.
        BattleActorData tempActor = srcGroup.GetActor(_src_slot_index);
        srcGroup.SetActor(_src_slot_index, dstGroup.GetActor(_dst_slot_index));
        dstGroup.SetActor(_dst_slot_index, tempActor);

        return true;
    }

    /// <summary>
    /// 싱글톤 방식으로 동일한 id가 존재하는지 여부를 구감
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_bundleID"></param>
    /// <returns></returns>
    public bool IsExistActorBundleInGroup(ActorType _type, int _group_index, int _bundleID) {
        BattleActorDataGroup _group = GetActorGroup(_type, _group_index);
        if (_group != null) {
            return _group.IsExistActorBundle(_bundleID);
        }

        return false;
    }

    #endregion
}
