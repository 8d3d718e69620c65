using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDS_Result = GDS_ClientDefine.GDS_Result;
using GDS_SpecialDungeon = GDS_ClientDefine.GDS_SpecialDungeon;
using GDS_BossRaid = GDS_ClientDefine.GDS_BossRaid;
using GDS_Actor = GDS_ClientDefine.GDS_Actor;
using GDS_Stage = GDS_ClientDefine.GDS_Stage;
using GDS_Level = GDS_ClientDefine.GDS_Level;

/// <summary>
/// Special Dungeon Battle Stage
/// </summary>
public class BattleStage_SpecialDungeon : BattleStage
{
    /// <summary>
    /// Boss UI가 UV로 FadeIn / FadeOut 되는 시간
    /// </summary>
    private const float BOSS_FIELD_FADE_TIME = 1.0f;

    /// <summary>
    /// 보스 필드 모델의 이름
    /// </summary>
    private string _bossModelName;

    /// <summary>
    /// 보스 필드 모델의 Bundle Name
    /// </summary>
    private string _bossBundle;

    /// <summary>
    /// 보스 시퀀스 Canvas Component..
    /// </summary>
    private SequenceView _bossSequence;


    /// <summary>
    /// 비공개 보스 스테이지 온오프 이벤트
    /// </summary>
    public static event System.Action eventChangeCurBossField;

    /// <summary>
    /// 최초 필드에 들어왔을때 호출되는 이벤트
    /// </summary>
    public static event System.Action eventBeginFirstFieldSequence;

    /// <summary>
    /// 최초 필드가 종료될때 호출되는 이벤트
    /// </summary>
    public static event System.Action eventEndFirstFieldSequence;


    /// <summary>
    /// 현재 보스 스테이지인지 리턴
    /// </summary>
    /// <returns></returns>
    public bool IsCurBossField()
    {
        bool rtn = IsBossFieldIndex(curBattleFieldIndex);
        return rtn;
    }

    protected override bool IsAutoMoveNextField()
    {
        // Listeners are notified on every check, including when the field then refuses to advance.
        if (null != eventChangeCurBossField)
            eventChangeCurBossField();

        // 현재 스테이지가 보스 스테이지인 상황에는 필드가 넘어가서는 안 된다
        if (IsCurBossField())
            return false;

        return true;
    }

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_SpecialDungeon";
    }

    public override int GetFieldBattleTime()
    {
        return (int)GameDB.BattleLimitTimeRaid;
    }


    protected override void UpdateBattleStage()
    {
        if (IsPlaying)
        {
            UpdateBattleCenterCamera();
        }
    }

    protected override IEnumerator OnProcess_Win()
    {
        yield return StartCoroutine(base.OnProcess_Win());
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
    }

    protected override IEnumerator OnCache()
    {
        if (IsFirstField())
        {
            battleAreaManager = new BattleAreaManager();
            battleAreaManager.InitCrystalArea();
            if (DataStorage.gameData != null)
            {
                if (null != DataStorage.gameData.crystalAreaUpdate)
                {
                    DataStorage.gameData.crystalAreaUpdate((int)GetFieldHPTotal());
                }
            }

            battleAutoStage = new BattleAutoStage();
            // In this dungeon the auto stage count is always fixed at 1, not taken from the map
            // data.
            battleAutoStage.SetMaxCount(1);

            battleDropItemSaverManager.ChangeType(BattleDropItemSaverManager.Type.NORMAL);
        }

        // 보스 리스트 정보를 가져온다
        List<GDS_ClientDefine.GDS_BossRaid> bossStageList = DataStorage.specialDungeonData.GetTargetList(LanguageTranslation.CURRENT_LOCALIZE);

        if (!bossStageList.IsNullOrEmpty())
        {
            // true 일 경우 0, false 일 경우 1 의 Index가 뽑혀서 Random으로 Index를 뽑을 수 있다
            GDS_BossRaid bossRaid = bossStageList[UnityEngine.Random.Range(false.ToInt(), bossStageList.Count)];
            _bossModelName = bossRaid.spineBossModel;
            _bossBundle = bossRaid.onlyOnceBundleName;

            if (DataStorage.Option_Game.isSpecialBossSequence)
            {
                // The boss bundle must finish downloading before GetBossSequence reads the
                // sequence from AssetStorage, so this wait has to stay ahead of that call.
                yield return DownLoad_AssetBundle_Boss(_bossBundle);

                _bossSequence = AssetStorage.Instance.GetBossSequence(_bossModelName, AssetLabel.All

       );
            }
        }

        List<GDS_Actor> timelineTimeActors = DataStorage.BattleMapData.GetActorList();

        foreach (var actor in timelineTimeActors)
        {
            // Actors with a timeline time of zero or less are skipped; the others are queued in
            // addFieldActorList, keyed by their timeline time, to spawn later.
            if (actor.timelineTime <= 0)
                continue;

            BattleActorDataGroup battleActor = new BattleActorDataGroup(ActorType.Enemy, actor.actors.actorID);

            addFieldActorList.Add(actor.timelineTime, battleActor);
        }

        yield return StartCoroutine(_OnProcessPaintualClampEmpty());

        yield return null;
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        // Visitors skip the entrance sequence entirely. The boss must also exist among enemy
        // actors and bossActorID must be positive.
        if (0 < bossActorID && DataStorage.Option_Game.isSpecialBossSequence && false == DataStorage.isVisitor)
        {
            Actor _boss = GetActorFromActorID(ActorType.Enemy, bossActorID);

            if (null != _boss)
            {
                BattleField _field = battleFields[curBattleFieldIndex];

                // The sequence plays when the requested field is the current one, or when the
                // current field is just starting and the boss is a minion.
                if (_field_index == curBattleFieldIndex || (_field.IsComeStart() && _boss.IsMinion))
                {
                    // The overhead progress bars are shown and the UI hierarchy priority is
                    // raised, each followed by a 1.8 second pause, so the curtain effect starts
                    // about 3.6 seconds after this step.
                    uiManager.invisibleOverheadUIProgressBar = false;
                    yield return new WaitForSeconds(1.8f);

                    uiManager.SetHierarchyPriority(true);
                    yield return new WaitForSeconds(1.8f);

                    SoundManager.PlaySfx(KeyNameDefaultString.SFX_BattleUI_UICurtainDown);

                    // _bossSequence is assigned in OnCache only when the special boss option is on
                    // and the target list is non-empty, so it is reparented here under the window
                    // root before its Show trigger fires.
                    _bossSequence.transform.SetParent(uiManager.windowTransform);
                    _bossSequence.SetAnimatorTrigger("Show", true);

                    void sequence_first_field_ui_callback()
                    {
                        // 보스 사운드 SFX 3가지 출력 후..
                        SoundManager.PlaySfx("Boss_SFX_" + _bossModelName);
                    }

                    // Waiting one fixed update lets the Show animation begin before the boss sound
                    // effect is played.
                    yield return CommonBattleObject.WaitForFixedUpdate;
                    sequence_first_field_ui_callback();
                }
            }
        }
    }

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        yield return null;

        if (DataStorage.space)
            uiManager.throttle.SetActive(true);
    }

    protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return null;
    }

    private bool IsValidBossSequence()
    {
        // The boss sequence is valid only when the option is on and both a model name and a bundle
        // name were taken from the picked boss.
        return true == DataStorage.Option_Game.isSpecialBossSequence && false == string.IsNullOrEmpty(_bossModelName) && false == string.IsNullOrEmpty(_bossBundle);
    }
}
