/*
 * Runs a scenario-stage battle on top of BattleStage. OnCache asks a scenario handle for optional
 * entry and victory cartoon scene names, then loads the PVE battle UI. The first start plays the
 * entry cartoon, raises the begin and end first-field events around spawning the field's actors,
 * and goes through NextBattleStart, where the boss panels are hidden for a timed sequence when a
 * boss exists and the option allows it. A win poses the players, plays the victory cartoon if one
 * was found and opens the reward window. Lose and time-over stop combat and pass to the shared
 * lose path with the lose window.
 */
using System.Collections;
using UnityEngine;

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

    public override void Init()
    {
        InitBattleStage();
    }

    public override void Release()
    {
        ReleaseBattleStage();
    }

    /// <summary>
    /// The center camera is updated here only while IsPlaying, so this stage does not move it
    /// during cartoons, boss sequences or finish poses.
    /// </summary>
    protected override void UpdateBattleStage()
    {
        if (IsPlaying)
        {
            UpdateBattleCenterCamera();
        }
    }

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_Default";
    }

    public override int GetFieldBattleTime()
    {
        // The GameDB limit is cast to int, which truncates toward zero; for example, 90.7 becomes
        // 90 seconds.
        return (int)GameDB.BattleLimitTime;
    }

    public override void TryBattle_Win()
    {
        // Combat is stopped before the handle is told of the win.
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.Win);
    }

    protected override IEnumerator OnProcess_Win()
    {
        ApplyVictoryPose(ActorType.Player);
        // The pose holds for BATTLE_FINISH_POSE_DELAY_TIME before any cartoon or reward window.
        yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

        // 종료시 카툰이 있으면 튼다
        if (!string.IsNullOrEmpty(_finishBattleCartoon))
        {
            yield return StartCoroutine(OnProcess_ShowCartoon(_finishBattleCartoon));
        }

        // Opens only after the cartoon coroutine ends, and that coroutine is capped at 12 seconds.
        UIMgr.OpenWindow(WindowType.winReward);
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

    /// <summary>
    /// 이어하기: 쓰러진 팀을 현재 전장에 다시 세우고 전투를 이어간다
    /// </summary>
    protected override IEnumerator OnProcess_Continue()
    {
        // Respawns the team with the enter-battle spawn state, then reuses NextBattleStart, so the
        // boss sequence can play again before combat resumes.
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
        yield return StartCoroutine(OnProcess_NextBattleStart(curBattleFieldIndex));
    }

    protected override IEnumerator OnCache()
    {
        // 카Toon
        _enterBattleCartoon = string.Empty;
        // Both names are reset to empty first, so a non-scenario handle, or a missing cartoon,
        // leaves them empty and the cartoon steps are skipped.
        _finishBattleCartoon = string.Empty;

        BattleHandle_Scenario scenarioHandle = handle as BattleHandle_Scenario;
        if (null != scenarioHandle)
        {
            // Runs only when the cast succeeds, because `as` yields null for any other handle
            // type.
            scenarioHandle.FindCartoon(out _enterBattleCartoon, out _finishBattleCartoon);
        }

        yield return StartCoroutine(LoadBattleUI<BattleUI_PVE>());
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        // 최초 진입시 카툰이 있는 상황
        if (!string.IsNullOrEmpty(_enterBattleCartoon))
        {
            yield return StartCoroutine(OnProcess_ShowCartoon(_enterBattleCartoon));
        }

        // Each event is null-checked because it is null while nobody has subscribed.
        if (null != eventBeginFirstFieldSequence)
            eventBeginFirstFieldSequence();

        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

        if (null != eventEndFirstFieldSequence)
            eventEndFirstFieldSequence();

        // The first field also ends through NextBattleStart, so the boss sequence can play before
        // its combat starts.
        yield return StartCoroutine(OnProcess_NextBattleStart(curBattleFieldIndex));
    }

    protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        // The sequence needs both a current boss and the game option to be enabled.
        if (null != bossActor && DataStorage.Option_Game.isNormalBossSequence)
        {
            yield return StartCoroutine(OnProcess_Sequence_SpawnBoss(bossActor));
        }

        StartBattle();
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        SetCurBattleField(GetStartFieldIndex());
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
    }

    protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return StartCoroutine(OnProcess_MovePlayerNextField());
    }

    protected override IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return StartCoroutine(GenerateCurFieldActor());
    }

    #region Sequence..

    /// <summary>
    /// 시퀀스 보스 스폰..
    /// 보스 암전 후 좌측부터 보스가 드러나는 동안 보스 패널을 숨긴다
    /// </summary>
    /// <param name="_boss"></param>
    /// <returns></returns>
    private IEnumerator OnProcess_Sequence_SpawnBoss(Actor _boss)
    {
        if (null != eventHideSequenceObject)
            eventHideSequenceObject(true);

        // Waits 0.4 + 0.6 = 1.0 second, covering the dark fade plus the left-to-right reveal,
        // before the panels are shown again.
        yield return new WaitForSeconds(SEQUENCE_BOSS_DARK_CHANGE_FADE_TIME + SEQUENCE_BOSS_LOOK_FADE_TIME);

        if (null != eventHideSequenceObject)
            eventHideSequenceObject(false);
    }
    #endregion..

    private IEnumerator OnProcess_ShowCartoon(string cartoon_scene_name)
    {
        // This is a safety cap, so a cartoon that never reports it has stopped cannot hold up the
        // battle flow.
        float max_time = 12f;

        CartoonComponent cartoon = CurBattleUI.GetComponentInChildren<CartoonComponent_Scenario>();
        // Without a scenario cartoon component under the battle UI, nothing is shown and the flow
        // continues at once.
        if (null == cartoon)
            yield break;

        cartoon.Show(cartoon_scene_name);

        // The loop exits when the cartoon stops or after 12 seconds of summed frame time; at 60
        // fps that is about 720 frames.
        while (cartoon.isPlaying && max_time > 0f)
        {
            max_time -= Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator OnProcess_Review()
    {
        yield return null;
    }
}
