/*
 * Runs a one-field guild raid against a boss whose max and current HP come from the guild raid
 * manager's current boss info, and fires a boss environment skill at a fixed play-time interval.
 * OnCache resets the env-skill state, looks the skill up from the guild raid event ID and
 * subscribes to the EnvSkill fired event. UpdateBattleStage then polls play time each frame to
 * execute the skill, and OnFiredEnvSkill counts matching firings and broadcasts the count through
 * a static event. Release unsubscribes and clears that state before releasing the base stage.
 * Lose, event lose and time over pass the guild raid result window to OnPreBattleLose, and
 * OnProcess_Win opens it after the victory pose.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BattleStage_GuildRaid : BattleStage
{
    /// <summary>
    /// Set from bossActor once the field actors are generated; it stays null until then, so both HP
    /// getters return 0.
    /// </summary>
    private Actor boss = null;
    private GDS_ClientDefine.GDS_EnvSkill _bossEnvSkill = null;
    private int _bossEnvSkillCount = 0;
    /// <summary>
    /// Latch that keeps the skill from firing again while totalPlayTime stays on the same exact
    /// multiple of the event interval across several updates.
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
    /// The raid has one field only, so the next-field coroutines below just yield.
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

    public override void Init()
    {
        InitBattleStage();
    }

    public override void Release()
    {
        // Unsubscribing first means the static EnvSkill event no longer calls into this released
        // stage.
        ReleaseBossEnvSkill();
        ReleaseBattleStage();
    }

    public override void TryBattle_Win()
    {
        StopBattle();
        handle.TryFinishBattle(BattleFinishType.Win);
    }

    public override void TryBattle_Lose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.guildRaidResult);
    }

    public override void TryBattle_EventLose()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.guildRaidResult);
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        OnPreBattleLose(BattleFinishType.TimeOver, WindowType.guildRaidResult);
    }

    #region battle stage event handle..        
    /// <summary>
    /// battle win !!
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_Win()
    {
        ApplyVictoryPose(ActorType.Player);
        yield return new WaitForSeconds(BATTLE_FINISH_POSE_DELAY_TIME);

        UIMgr.OpenWindow(WindowType.guildRaidResult);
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
        _bossEnvSkill = null;
        _bossEnvSkillCount = 0;
        _fire_env_skill = false;

        // A non-positive event ID means no env skill; _bossEnvSkill stays null and
        // UpdateBossEnvSkill returns at once.
        if (0 < GameDB.Guild.GuildRaid_Event)
        {
            _bossEnvSkill = EnvSkill.GetDB(GameDB.Guild.GuildRaid_Event);
        }

        if (null != _bossEnvSkill)
        {
            // Subscribes only when a skill was found; Release unsubscribes either way, and
            // removing a handler that was never added to a C# event does nothing.
            EnvSkill.eventFiredEnvSkill += OnFiredEnvSkill;
        }

        yield return StartCoroutine(LoadBattleUI<BattleUI_GuildRaid>());
    }//OnCache()..

    /// <summary>
    /// battle start process. when stage is first load ..
    /// </summary>
    protected override System.Collections.IEnumerator OnProcess_FirstBattleStart()
    {
        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
        // Read after GenerateCurFieldActor so it refers to the boss spawned for this battle.
        boss = bossActor;

        // 보스는 길드 보스의 체력으로 싸운다: 최대 체력은 길드 보스의 것, 남은 체력에서 시작
        GuildRaidBossInfo boss_info = GuildRaidMgr.Instance.curBossInfo;
        if (null != boss && 0 < boss_info.bossMaxHP)
        {
            // Adds the difference as an in-field MaxHP ability: an actor max of 1,000,000 and a
            // guild boss max of 5,000,000 adds 4,000,000, so the two match; a smaller guild max
            // gives a negative amount.
            boss.actorAbility.ApplyAbility(AbilityFromType.InField, new Ability(GDE_AbilityType.AddMaxHP, boss_info.bossMaxHP - boss.actorStatus.GetMaxHP()));
            // The remaining guild boss HP is cast to int here, while the getters report long.
            boss.actorStatus.InitDefaultStatus((int)boss_info.bossHP);
        }

        StartBattle();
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
        SetCurBattleField(GetStartFieldIndex());
        yield return StartCoroutine(GenerateBattleTeamMember(0, false, ActorFSM_Spawn_EnterBattle.Instance));
    }//OnProcess_GenerateFirstFieldPlayer()..

    protected override System.Collections.IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return null;
    }

    protected override System.Collections.IEnumerator OnProcess_GenerateCurFieldActor()
    {
        yield return StartCoroutine(GenerateCurFieldActor());
    }
    #endregion//process battle..

    #region 길드레이드
    /// <summary>
    /// Returns 0 before the boss exists, so callers that poll early get no error.
    /// </summary>
    public long GetCurBossHP()
    {
        if ( null != boss )
        {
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
        EnvSkill.eventFiredEnvSkill -= OnFiredEnvSkill;
        _bossEnvSkill = null;
        _bossEnvSkillCount = 0;
        _fire_env_skill = false;
    }

    /// <summary>
    /// Fires once at each multiple of GuildRaid_EventTime: with an interval of 30 it fires at 30,
    /// the latch clears at 31, and it fires again at 60.
    /// </summary>
    private void UpdateBossEnvSkill()
    {
        if (_bossEnvSkill == null)
        {
            return;
        }

        // This also skips time 0, where 0 % interval would otherwise equal 0 and fire at the
        // start.
        if (totalPlayTime < GameDB.Guild.GuildRaid_EventTime)
        {
            return;
        }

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
        // Reference comparison: other env skills raised through the same static event are ignored.
        if (_bossEnvSkill != fired_env_skill)
        { return; }

        // Counts actual firings reported by the event, not calls to Execute.
        ++_bossEnvSkillCount;

        if (eventFierBossEvnSkill != null)
        {
            eventFierBossEvnSkill(_bossEnvSkillCount);
        }
    }
    #endregion
}
