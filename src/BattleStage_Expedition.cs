using System.Collections.Generic;
using UnityEngine;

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

    public override void Init()
    {
        // 전장이 바뀌면 먼저 원정 핸들의 전장이 된다 (환경 스킬 등이 바뀐 전장의 스테이지를 읽는다)
        eventChangedBattleField += (_field_index, _max_field_count) => ((BattleHandle_Expedition)handle).startBattleFieldID = _field_index + 1;
        InitBattleStage();
    }

    public override void Release()
    {
        ReleaseBattleStage();
    }

    /// <summary>
    /// 원정대 전투 결과 (handle이 전투 결과 창을 열 때 확인한다)
    /// </summary>
    public BattleFinishType playState { get { return handle.lastBattleFinishType; } }

    public override void TryBattle_Win()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.Win);
    }

    public override void TryBattle_Lose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.expeditionLose);
    }

    public override void TryBattle_EventLose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.expeditionLose);
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.TimeOver, WindowType.expeditionLose);
    }

    #region battle stage event handle
    /// <summary>
    /// battle win !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Win()
    {
        //--마지막 전장까지 이긴 원정은 클리어 (서버에 적힌 대로): 다시 들어갈 수 없다. 그 전의 결과는 다음 전투를 기다린다--
        ((BattleHandle_Expedition)handle).curExpeditionState = IsLastBattleField() ? BattleState_Expedition.Clear : BattleState_Expedition.StageFinish;
        ApplyVictoryPose(ActorType.Player);
        yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

        UIMgr.OpenWindow(WindowType.expeditionResult);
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
        //--generate pc--
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
        StartBattle();
    }//OnProcess_Continue()..
    #endregion//battle stage event handle..

    #region battle stage event handle utility functions
    /// <summary>
    /// Stage를 위한 몇가지 Resource들을 준비
    /// </summary>
    protected override System.Collections.IEnumerator OnCache()
    {
        yield return StartCoroutine(LoadBattleUI<BattleUI_Expedition>());
    }//OnCache()..

    /// <summary>
    /// battle start process. when stage is first load ..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FirstBattleStart()
    {
        //--원정대 전투 Actor 생성..--
        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
        StartBattle();
    }//OnProcess_FirstBattleStart()..

    protected override System.Collections.IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        StartBattle();
        yield return null;
    }

    /// <summary>
    /// battle field . when battle field is clear..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FieldClear()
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
        SetCurBattleField(GetStartFieldIndex());
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
    }//OnProcess_GenerateFirstFieldPlayer()..

    protected override System.Collections.IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return StartCoroutine(OnProcess_MovePlayerNextField());
    }

    protected override System.Collections.IEnumerator OnProcess_GenerateCurFieldActor()
    {
        //--전장의 적은 이번 전투의 적 팀 중 그 전장의 팀--
        curBattleField.SetFieldActor(handle, GetCurEnemyTeamIndex());
        yield return StartCoroutine(GenerateCurFieldActor());
    }

    //--전투는 원정 핸들의 전장에서 시작해 결과 전장(세 전장마다)에서 끝난다--
    protected override int GetStartFieldIndex() { return ((BattleHandle_Expedition)handle).startBattleFieldID - 1; }
    protected override bool IsAutoMoveNextField() { return false == IsValidResultField(); }
    #endregion//process battle..

    #region 원정대
    private bool IsValidResultField()
    {
        // True when the field ID is 2, 5, 8 and so on, which is the last field of every group of
        // three.
        return 2 == curBattleFieldID % 3;
    }
    #endregion//원정대

    private int GetCurEnemyTeamIndex()
    {
        // Loops over three enemy teams; for example field index 4 gives team 1.
        return curBattleFieldIndex % 3;
    }
}
