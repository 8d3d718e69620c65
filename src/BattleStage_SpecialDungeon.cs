/*
 * Runs a special-dungeon battle in which field indices above 2 count as the boss map. OnCache
 * loads the special dungeon UI, and the field time comes from the raid limit.
 * eventChangeCurBossField is raised whenever automatic advance is checked and at each next-battle
 * start. Automatic moving to the next field stops once the current field is a boss field. The
 * first start raises the begin and end events around actor spawning and starts combat with no
 * cartoon or boss sequence. A continue respawns the team and restarts combat at once. A win poses
 * the players and opens the reward window, while lose and time-over share the lose path.
 */
using System.Collections;
using UnityEngine;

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
        // Applies the boss-index rule to the field that is currently active.
        bool rtn = IsBossFieldIndex(curBattleFieldIndex);
        return rtn;
    }

    /// <summary>
    /// 3번째 이후 전장은 보스 map의 전장이다 (battle handle과 같은 기준)
    /// </summary>
    private bool IsBossFieldIndex(int _field_index)
    {
        // Indices 0, 1 and 2 are normal fields, and 3 and up are boss fields; for example, 2 gives
        // false and 3 gives true.
        return _field_index > 2;
    }

    public override void Init()
    {
        InitBattleStage();
    }

    public override void Release()
    {
        ReleaseBattleStage();
    }

    public override void TryBattle_Win()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.Win);
    }

    protected override bool IsAutoMoveNextField()
    {
        // Raised on every check, before the boss test, so listeners are notified whether or not
        // the field advances.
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
        // The raid limit is truncated to whole seconds by the int cast.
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
        ApplyVictoryPose(ActorType.Player);
        yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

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

    protected override IEnumerator OnProcess_Continue()
    {
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
        // Combat restarts right after the respawn, with no sequence in between.
        StartBattle();
    }

    protected override IEnumerator OnCache()
    {
        yield return StartCoroutine(LoadBattleUI<BattleUI_SpecialDungeon>());
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        if (null != eventBeginFirstFieldSequence)
            eventBeginFirstFieldSequence();

        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());

        if (null != eventEndFirstFieldSequence)
            eventEndFirstFieldSequence();

        // Combat starts directly after the actors spawn; this stage has no entry cartoon or boss
        // sequence.
        StartBattle();
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_NextBattleStart(int _field_index)
    {
        if (null != eventChangeCurBossField)
            eventChangeCurBossField();

        StartBattle();
        // Yields once after StartBattle, so the coroutine finishes one frame after combat begins.
        yield return null;
    }

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        // The start field is set before the team spawns, so the team is placed on that field.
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
}
