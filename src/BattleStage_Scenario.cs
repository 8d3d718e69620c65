using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GDS_Result = GDS_ClientDefine.GDS_Result;
using GDS_Level = GDS_ClientDefine.GDS_Level;
using GDS_Actor = GDS_ClientDefine.GDS_Actor;
using GDS_Stage = GDS_ClientDefine.GDS_Stage;

/// <summary>
/// 시나리오 스테이지 배틀 클래스
/// </summary>
public sealed class BattleStage_Scenario : BattleStage
{
    /// <summary>
    /// 보스 암전 fade 시간
    /// </summary>
    private const float SEQUENCE_BOSS_DARK_CHANGE_FADE_TIME = 0.4f;

    /// <summary>
    /// 보스 좌측부터 uv 시퀀싱되는 fade 시간
    /// </summary>
    private const float SEQUENCE_BOSS_LOOK_FADE_TIME = 0.6f;

    /// <summary>
    /// 보스 필드를 이벤트 필드로 덮어씌어서 강제적으로 1마리의 보스를 전투하게 하는 필드
    /// </summary>
    public BattleField eventField;

    /// <summary>
    /// 최초 진입 카툰 씬의 이름
    /// </summary>
    private string _enterBattleCartoon;

    /// <summary>
    /// 승리후 카툰 씬 이름
    /// </summary>
    private string _finishBattleCartoon;


    /// <summary>
    /// 보스 패널 hide on/off event 함수
    /// </summary>
    public static event System.Action<bool> eventHideSequenceObject;

    /// <summary>
    /// 최초 필드에 들어왔을때 호출되는 이벤트
    /// </summary>
    public static event System.Action eventBeginFirstFieldSequence;

    /// <summary>
    /// 최초 필드가 종료될때 호출되는 이벤트
    /// </summary>
    public static event System.Action eventEndFirstFieldSequence;

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_Default";
    }

    public override int GetFieldBattleTime()
    {
        return (int)GameDB.BattleLimitTime;
    }

    protected override IEnumerator OnProcess_Win()
    {
        yield return StartCoroutine(base.OnProcess_Win());

        // 최초 진입시 카툰이 있는 상황
        if (IsFirstFieldActor())
        {
            Debug.Log("a  ");
            string cartoonSceneName = SceneName.ToCartoonSceneName();

            GameObject cartoonObj = AssetBundleManager.LoadAsGameObject(cartoonSceneName);
            if (null != cartoonObj)
            {
                Destroy(cartoonObj);

                _enterBattleCartoon = cartoonSceneName;
                yield return StartCoroutine(OnProcess_ShowCartoon(cartoonSceneName.ToCartoonPath()));
            }
        }

        // 종료시 카툰이 있으면 튼다
        if (IsFinishActor())
        {
            Debug.Log("b  ");
            string cartoonSceneName = SceneName.Replace("_Start_", "_End_").ToCartoonSceneName();
            if (PlayerDataManager.CheckCartoonPlayed_LoadedID(cartoonSceneName))
                yield break;

            GameObject cartoonObj = AssetBundleManager.LoadAsGameObject(cartoonSceneName);
            if (null != cartoonObj)
            {
                Destroy(cartoonObj);

                _finishBattleCartoon = cartoonSceneName;
                yield return StartCoroutine(OnProcess_ShowCartoon(cartoonSceneName.ToCartoonPath()));
            }
            else
            {
                var exPack = PlayerNetData.Instance.userServerData.exPackageTable;
                CartoonData cartoon = CartoonData.currentCartoon;
                if (exPack.showFriendRequest && cartoon.IsFriendRequest())
                {
                    yield return StartCoroutine(OnProcess_RecommandFriendRequest(exPack.showFriendRequest_defaultOK));
                    exPack.showFriendRequest = false;
                }
            }
        }
    }

    public override void TryBattle_Lose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
    }

    public override void TryBattle_EventLose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
    }

    protected override IEnumerator OnProcess_Lose()
    {
        yield return null;
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);
    }

    protected override IEnumerator OnProcess_TimeOver()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Continue()
    {
        yield return StartCoroutine(OnProcess_Continue_Second());

        bool isDeadMainPlayer = false;
        if (battlePlayer.HasPlayer())
        {
            Player player = battlePlayer.GetPlayer();
            if (player.IS_DEAD())
            {
                isDeadMainPlayer = true;
            }
        }
        // 이벤트 필드로 덮여씌워를 경우에 대한 대처
        if (isDeadMainPlayer)
        {
            for (int idx = 0; idx < battlePartyPlayer.Count; ++idx)
            {
                Player partyPlayer = battlePartyPlayer[idx];
                if (null == partyPlayer)
                    continue;

                if (!partyPlayer.IS_DEAD())
                    continue;

                RestorePlayer(partyPlayer);
            }

            var noActionActors = GetNoActionActors();
            noActionActors.ForEach((actor) =>
            {

                actor.weaponManager.SwitchFirstWeapon();
                actor.PlayState(ActorState.idle);
            });

            bool isContinueField = false;
            for (int fieldidx = curBattleFieldIndex; fieldidx < battleFields.Count; ++fieldidx)
            {
                BattleField field = battleFields[fieldidx];
                switch (field.State)
                {
                    // idle 또는 progress인 상황
                    case BattleField.FieldState.idle:
                    case BattleField.FieldState.progress:
                        if (curBattleFieldIndex != fieldidx)
                            continue;

                        battleField = field;
                        isContinueField = true;

                        if (0 < bossActorID && DataStorage.Option_Game.isNormalBossSequence)
                        {
                            Actor _boss = GetActorFromActorID(ActorType.Enemy, bossActorID);
                            if (_boss != null)
                            {
                                yield return StartCoroutine(OnProcess_Sequence_SpawnBoss(_boss));
                            }
                        }
                        break;
                }

                if (isContinueField)
                    break;
            }
        }
    }

    protected override IEnumerator OnCache()
    {
        if (IsFirstField())
        {
            battleAreaManager = new BattleAreaManager();
            battleAreaManager.InitActorProtect();
            battleAreaManager.InitCrystalArea();
            if (DataStorage.gameData != null)
            {
                if (null != DataStorage.gameData.crystalAreaUpdate)
                {
                    DataStorage.gameData.crystalAreaUpdate((int)GetFieldHPTotal());
                }
            }

            battleAutoStage = new BattleAutoStage();
            battleAutoStage.SetMaxCount(DataStorage.BattleMapData.autoCount);

            battleDropItemSaverManager.ChangeType(BattleDropItemSaverManager.Type.NORMAL);

            // 카Toon
            _enterBattleCartoon = string.Empty;
            _finishBattleCartoon = string.Empty;
        }

        List<GDS_Actor> TimeAddActors = DataStorage.BattleMapData.GetActorList();

        foreach (var item in TimeAddActors)
        {
            if (item.timelineTime <= 0)
                continue;

            BattleActorDataGroup battleActor = new BattleActorDataGroup(ActorType.Enemy, item.actors.actorID);

            addFieldActorList.Add(item.timelineTime, battleActor);
        }

        yield return StartCoroutine(_OnProcessPaintualClampEmpty());

        yield return null;
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        yield return StartCoroutine(base.OnProcess_FirstBattleStart());

        // Save나 Test인 상황에서는 Battle 중간 중간을 건너 뛸 수가 있는대, 그렇게 되면 한번에 많은 Actor가 스폰이 되어서
        // Client가 해상할수 없을 정도로 몬스터 인원이 많아지기 때문에 1~n-1 스테이지의 First 몬스터를 미리 뽑아 두어 걸른다
        // Tutorial, Test, Save인 상황만 이렇게 미리 걸러서 First Pop Actor 수를 제한
        List<Actor> firstScenarioActor = new List<Actor>();
        if (LobbyStage.isTestLobby || WWWAuthData.isSaveBattle || DataStorage.SelectedStageData.isTutorial)
        {
            if (WWWAuthData.isSaveBattle || DataStorage.SelectedStageData.isTutorial)
            {
                for (int idx = 0; idx < midFieldActorList.Count; ++idx)
                {
                    BattleActorDataGroup actorData = midFieldActorList[idx];

                    Actor generateActor = actorFactory[actorData.type].GenerateActor(actorData.actorID, actorData.cartoonID,
                                                    battleHierarchy.actorHierarchy, transform);

                    if(generateActor != null)
                    {
                        generateActor.Life -= generateActor.defaultStat.life / (8 / ScenarioDBManager.SaveStageNumber);
                        Debug.LogErrorFormat("Actor {0} Life {1}", generateActor.actorID, generateActor.Life);
                        firstScenarioActor.Add(generateActor);
                    }
                }

                for (int idx = 0; idx < curStageActorList.Count; ++idx)
                {
                    BattleActorDataGroup actorData = curStageActorList[idx];

                    Actor generateActor = actorFactory[actorData.type].GenerateActor(actorData.actorID, actorData.cartoonID,
                                                    battleHierarchy.actorHierarchy, transform);

                    if (generateActor != null)
                    {
                        generateActor.Life -= generateActor.defaultStat.life / (8 / ScenarioDBManager.SaveStageNumber);
                        Debug.LogErrorFormat("Actor {0} Life {1}", generateActor.actorID, generateActor.Life);
                        firstScenarioActor.Add(generateActor);
                    }
                }
            }
        }

        for (int bidx = 0; bidx < battleFields.Count; ++bidx)
        {
            BattleField field = battleFields[bidx];

            bool generateField = false;
            switch (field.State)
            {
                case BattleField.FieldState.idle:
                case BattleField.FieldState.progress:
                    generateField = true;
                    break;
            }

            if (generateField)
            {
                field.GenerateFirstWaves();

                if (field.waveTableConatiner != null)
                {
                    for (int widx = 0; widx < field.waveTableConatiner.Count; ++widx)
                    {
                        BattleWaveTable waveTable = field.waveTableConatiner[widx];
                        if (waveTable.actors.IsNullOrEmpty())
                            continue;

                        for (int aidx = 0; aidx < waveTable.actors.Count; ++aidx)
                        {
                            Actor actor = waveTable.actors[aidx];

                            bool isIgnore = true;
                            // 몬스터는 가지고 있으나 보스가 존재하는 상황이거나
                            // 몬스터는 가지고 있으나 몬스터 AutoPop 설정이 되지 않은 Actor이거나
                            // 몬스터는 가지고 있으나 Dungeon Event Title이 되지 않은 상황이거나
                            if ((actor.isHaveMonster && (0 < bossActorID || !DataStorage.Option_Game.isAutoPopMonster || !DataStorage.Option_Game.isDungeonEventTitle)))
                            {
                                // 보스 Actor는 가지고있으나 Scenario Print Boss 연출이 설정이 되어 있지 않은 Actor라면?
                                if (actor.Type == ActorType.Enemy && actor.actorID == bossActorID && !DataStorage.Option_Game.isScenarioPrintBoss)
                                    // 날린다
                                    isIgnore = true;
                                // 미리 날린다
                                else
                                    isIgnore = true;
                            }
                            else
                            {
                                isIgnore = false;
                            }

                            if (isIgnore)
                            {
                                // Field의 Wave Table에서 지워준다
                                waveTable.Remove(actor);
                                --widx;

                                // Overhead UI Material
                                actor.OverheadUIMaterial.SetActive(false);
                                // 활성화 비활성화
                                actor.SetActive(false);

#if UNITY_EDITOR
                                // Debugging Code
                                Debug.LogWarningFormat("Batch가 허용하지 않는 Monster {0} Actor {1} 를 날린다", actor.actorID, actor.instantID);
#endif
                            }
                        }
                    }
                }
            }
        }
    }

    protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        if (0 < bossActorID && DataStorage.Option_Game.isNormalBossSequence)
        {
            Actor _boss = GetActorFromActorID(ActorType.Enemy, bossActorID);

            if (_boss != null)
            {
                yield return StartCoroutine(OnProcess_Sequence_SpawnBoss(_boss));
            }
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        yield return null;

        var objTip = uiManager.AddObject("_BattleTipText", uiManager.windowTransform);
        var uiRect = objTip.GetComponent<RectTransform>();
        uiRect.sizeDelta = new Vector2(1000f, 300f);
        uiRect.localScale = Vector3.one;


        var list = DataStorage.SelectedStageData.defaultScenarioData;
        for (int i = 0; i < list.Count; i++)
        {
            if (eField(list[i]) == e_FuncDetail.동영상)
            {
                var text = objTip.GetComponentInChildren<Text>();
                var font = CommonTasks.GetDynamicFont();
                if (null != font)
                    text.font = font;

                text.GetComponent<RectTransform>().localPosition = new Vector3(0, -300, 0);
                text.text = "------컷스신 테스트 - 화살표키로 동작--------\n컷 스킵 = A,\n사운드 on/off = S\n시간정지 = F\n카툰 닫기 = D\n-------Actor 테스트------\n 몬스터 생성 = P,\n 몬스터 Hp=0 from 15s = W,\n 몬스터 컨트롤 : 화살표키로 어택 = i,움직임=j,기타상태 = k,\n 캐릭터 스킬= O,\n------컷스킵 UI 테스트------\n 크리티컬 컷스킵 = C";
                break;
            }
        }
        var objCartoon = uiManager.AddObject("objCartoon", uiManager.windowTransform);
        Destroy(objTip, 4f);
        Destroy(objCartoon.gameObject, 4f);
    }

    protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return null;
    }

    #region Sequence..

    /// <summary>
    /// 시퀀스 보스 스폰..
    /// </summary>
    /// <param name="_boss"></param>
    /// <returns></returns>
    private IEnumerator OnProcess_Sequence_SpawnBoss(Actor _boss)
    {
        bool _canSequence = (IsValidBossSequence(_boss));
        Transform _boss_look_transform = BattleCameraManager.Instance.SetSpawnBossLook(_boss.cachedTransform);

        if (_canSequence)
        {
            SequenceView _sequenceView = GetSequenceView(_boss);
            if (null != _sequenceView)
            {
                PlayerInGameStatusUI _statusUI = uiManager.AddGameStatusUI();
                _statusUI.ShowBossStatus(_boss, null, false);

                _sequenceView.transform.SetParent(_statusUI.cachedTransform);
                _sequenceView.SetAnimatorTrigger("Show");

                Canvas canvasCom = _sequenceView.GetComponent<Canvas>();
                if (null != canvasCom)
                    canvasCom.sortingOrder = 3000;

                var obj_sequence = _sequenceView.gameObject.AddComponent<BattleBossWarningOn>();
                obj_sequence.text = akUILibrary.GameStr("S_WARNING");
            }

            float _eTime = 0;
            while (_eTime < BattleCameraManager.instance.SPAWN_TIME)
            {
                float _percent = _eTime.Ratio(BattleCameraManager.instance.SPAWN_TIME);

                BattleCameraManager.instance.PlayFilter_ActorSpawn(true, _percent);

                _eTime += Time.fixedDeltaTime;
                yield return CommonBattleObject.WaitForFixedUpdate;
            }

            BattleCameraManager.instance.PlayFilter_ActorSpawn(true, 1);
        }
    }
    #endregion..

    private IEnumerator OnProcess_ShowCartoon(string cartoon_scene_name)
    {
        BattleCameraManager.instance.Lock();

        float max_time = 12f;
        bool bSceneLoaded = false;

        CommonScenario.ScenarioSceneLoad(cartoon_scene_name, () => { bSceneLoaded = true; });

        while (!bSceneLoaded && max_time > 0f)
        {
            max_time -= Time.deltaTime;
            yield return null;
        }

        if (Application.isEditor && Application.platform == RuntimePlatform.WindowsEditor)
        {
            yield return new WaitForSeconds(1.5f);
        }

        if (max_time <= 0f)
        {
            BattleCameraManager.instance.Unlock();

            AssetBundleManager.UnloadImmediate(cartoon_scene_name, true);
            yield break;
        }

        yield return CommonScenario.OpenScenarioWindow(Vector3.zero);

        BattleConGroupSpeed.eventSpeedStopPause?.Invoke();

        yield return UIWindowExteral.eventWindowClosed.WaitOnce();

        BattleConGroupSpeed.eventSpeedStopPlay?.Invoke();

        BattleCameraManager.instance.Unlock();

        PlayerDataManager.ApplyCartoonPlayed_LoadedID(cartoon_scene_name);
        PlayerDataManager.SavePlayerData();
    }

    private IEnumerator OnProcess_RecommandFriendRequest(bool IsOK)
    {
        if (!DataStorage.isRecommandFriendRequest)
        {
            CartoonData cartoon = CartoonData.currentCartoon;
            FriendData friend = DataStorage.curBattleStage.recommandFriends.Find(
                (res) => cartoon.beFriendUserId == res.worldCharID || (cartoon.FriendMainQuest == res.questNo && cartoon.FriendCharLv <= res.level)
            );

            if (null != friend)
            {
                DataStorage.isRecommandFriendRequest = true;

                bool bCancel = false;
                UIWindowFriendRequest.eventSelectButton = (_bOK) =>
                {
                    var frList = PlayerData.Instance.FriendList;
                    if (frList.IsNull())
                    {
                        frList = DataStorage.curBattleStage.recommandFriends;
                    }

                    bool bFind = null != frList.Find((res) => friend.worldCharID == res.worldCharID);
                    if (bFind)
                    {
                        var findMsg = new string[2];
                        findMsg[0] = akUILibrary.GameStr("S_FRIEND_REQUEST_ERROR_ALREADY_EXIST");

                        if (friend.nick.Valid())
                        {
                            findMsg[1] = friend.nick;
                        }
                        else
                        {
                            findMsg[1] = akUILibrary.GameStr("S_CHARACTER_CODE_NULL");
                        }

                        CommonTasks.ShowWindowPopUp(akUILibrary.GameStr("S_WARNING"), string.Format(findMsg[0], findMsg[1]), () =>
                        {
                            BattleStageManager.instance.BattleStart(DataStorage.SelectedStageData.stageID);
                        }, () =>
                        {
                            BattleStageManager.instance.BattleStart(DataStorage.SelectedStageData.stageID);
                        });
                        bCancel = true;
                    }
                    else
                    {
                        if (_bOK)
                        {
                            DataStorage.Net_ApplyFriendRequest(friend, false, false);
                        }
                        else
                        {
                            BattleStageManager.instance.BattleStart(DataStorage.SelectedStageData.stageID);
                            bCancel = true;
                        }
                    }
                };

                CommonTasks.ShowWindowExternal(WindowType.friend_request);
                yield return new WaitWhile(() => null == GameObject.FindObjectOfType<UIWindowFriendRequest>());

                var UI = GameObject.FindObjectOfType<UIWindowFriendRequest>();
                if (null != UI)
                {
                    UI.Init(friend, IsOK, true);
                }

                yield return UIWindowExteral.eventWindowClosed.WaitOnce(); yield return CommonBattleObject.WaitForFixedUpdate;

                if (bCancel)
                {
                    // 로비 Scene Load Flag 인 상황
                    BattleStageManager.instance.DestroyBattleStage();

                    BattleStageManager.instance.InitCurStage(GameDB.lobby_stage_id.ToString());

                    BattleStageManager.BattleStart(GameDB.lobby_stage_id.ToString());

                    yield break;
                }
            }
        }
    }

    private IEnumerator OnProcess_Review()
    {
        yield return null;
    }
}
