/*
 * Runs a battle that spans one or more fields as a Unity component. InitBattleStage subscribes to
 * the static BattleHandle finish and continue events, then a coroutine loads the UI through
 * OnCache, builds the field list and, when the subclass allows it, starts the first field. Update
 * advances play time and the field limit countdown only while playing, forces zombie actors to die
 * and checks results. A result either finishes the battle through the subclass's TryBattle_*
 * methods or moves to the next field through the single coroutine held in _majorBattleProcess.
 * Actors live in two per-team lists that every lookup, visibility, HUD, skill and energy helper
 * walks, and each side's team energy is clamped and reported through events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[DisallowMultipleComponent]
public abstract partial class BattleStage : MonoBehaviour
{
    public const float BATTLE_START_DELAY_TIME = 2f;			// 전투 시작시 Delay time (초) (FSM 초기화 시간)
    public const float BATTLE_START_EFFECT_DELAY_TIME = 3f;		// 전투 시작후 Start effect delay Time (초)
    public const float BATTLE_FINISH_POSE_DELAY_TIME = 1f;		// 전투 완료 포즈 취한 뒤 Delay time (초)
    /// <summary>
    /// OnPreProcess_Win, OnPreProcess_Lose and OnPreProcess_TimeOver each wait this long before the
    /// subclass's result coroutine starts.
    /// </summary>
    public const float BATTLE_FINISH_UI_DELAY_TIME = 3f;		// 전투 완료 UI 나타나기 전 Delay time (초)

    private const float CAMERA_DEFAULT_POS_UPDATE_TIME = 3f;		// 카메라 Default 위치 갱신 주기 (초)

    [NonSerialized]
    public float actorRemoveDelayTime = 2f;	// 소환수 등을 사라지게 하기 위한 Delay time (초)
    [NonSerialized]
    public float bossRemoveDelayTime = 2f;   // boss 역시 사라지고 노출되는 Delay time (초)

    [HideInInspector]
    public Vector3 rewardObjectStartPos;
    protected BattleRewardController _rewardController = new BattleRewardController();

    public BattleUI CurBattleUI;

    #region Public event

    public event Action eventReflashPlayerTeam;
    public event Action<int, Actor> eventChangeSkillSlot;
    public event Action<Actor> eventCreatedActor;
    public event Action<Actor> eventDieActor;
    public event Action<int> eventBattleFieldClear;
    public event Action<int, int> eventChangedBattleField;
    public event Action<int> eventStartBattle;
    public event Action<int> eventChangedBattleLimitTime;
    public event Action<ActorType, float> eventChangedTeamEnergy;
    public event Action<int> eventStartTextEffect;
    public event Action eventPause;
    public event Action eventStartBattleTutorial;      // 전투 튜토리얼을 진행한다.

    #endregion

    #region Public property

    /// <summary>
    /// Prefers the env scroll camera's scroll target object, so the loaded environment instance is
    /// returned only when there is no camera or no target; SetVisible_Environment toggles whichever
    /// object this yields.
    /// </summary>
    public GameObject mapObjectInstance
    {
        get
        {
            if (null != _envScrollCamera && null != _envScrollCamera.envScrollTarget)
                return _envScrollCamera.envScrollTarget.gameObject;
            return _loadedEnvironmentInstance;
        }
    }
    /// <summary>
    /// OnProcess_InitBattleStage sets the backing flag true once fields, energy and score are
    /// initialised, and ReleaseBattleStage sets it false; while it is false, UpdateActor ticks no
    /// actor.
    /// </summary>
    public bool IsReadyForPlay
    {
        get { return _isReadyForPlay; }
        set { _isReadyForPlay = value; }
    }
    /// <summary>
    /// CreateActors sets this when an enemy's actor id matches the handle's boss id, and OnDieActor
    /// clears it when that actor dies; if several enemies match, the last one created is kept.
    /// </summary>
    public Actor bossActor
    {
        get;
        private set;
    }
    /// <summary>
    /// With no living boss this is false, so callers need no null check of their own.
    /// </summary>
    public bool isUseableBossActiveSkill
    {
        get
        {
            if (null != bossActor) return bossActor.actorSkill.CanuseActiveSkill();
            return false;
        }
    }
    /// <summary>
    /// Gates the timers in Update, OnCheckResult and ClampPositionInField; PauseBattle and
    /// ResumeBattle test it first, so each acts once per transition.
    /// </summary>
    public bool IsPlaying
    {
        get { return _isPlaying; }
        private set
        {
            if (_isPlaying != value)
            {
                _isPlaying = value;
            }
        }
    }
    /// <summary>
    /// Rounded up: 12.1 seconds of play reads as 13.
    /// </summary>
    public int totalPlayTime
    {
        get { return Mathf.CeilToInt(_totalPlayTime); }
    }
    public bool IsTutorialPlaying
    {
        get;
        set;
    }
    /// <summary>
    /// Static, so it is shared by all stages; SetCurBattleField sets it to the y of the field that
    /// has just become current.
    /// </summary>
    public static float curFieldHeight
    {
        get { return _curFieldHeight; }
    }
    public Transform stageTransform
    {
        get { return _stageTransform; }
    }
    /// <summary>
    /// Each read increments the counter, so the first read returns 1 and the next returns 2; read
    /// it once per actor, because a second read skips a number.
    /// </summary>
    public int popBattleActorUniqueID
    {
        get { ++_battleActorSequence; return _battleActorSequence; }
    }
    #endregion

    #region Variables
    protected virtual int GetStartFieldIndex() { return 0; }
    /// <summary>
    /// Checked once, after initialisation; when true, the first field starts without any outside
    /// call.
    /// </summary>
    protected virtual bool IsAutoStartBattle() { return true; }
    /// <summary>
    /// When false, OnCheckResult finishes the battle as a win as soon as the enemy team is wiped
    /// out, even if more fields remain.
    /// </summary>
    protected virtual bool IsAutoMoveNextField() { return true; }

    private static float _curFieldHeight = 0;

    private bool _isPlaying = false;
    private bool _checkResult = false;
    private float _totalPlayTime = 0.0f;

    /// <summary>
    /// Seconds read from GetFieldBattleTime at each field start; it is also the upper bound of
    /// GetCurFieldPlayTime.
    /// </summary>
    private int _battleLimitMaxTime = 0;
    /// <summary>
    /// The last whole second sent through eventChangedBattleLimitTime, so the event fires once per
    /// change of second rather than every frame.
    /// </summary>
    private int _lastBattleLimitTime = 0;
    /// <summary>
    /// Counts down from _battleLimitMaxTime while playing; with no limit it keeps falling below
    /// zero, and nothing reads that value as a timeout.
    /// </summary>
    private float _curBattleLimitTime = 0.0f;
    private float _cameraPositionCheckTime = 0.0f;

    /// <summary>
    /// Backing counter for popBattleActorUniqueID; it starts at 0 for each stage instance.
    /// </summary>
    private int _battleActorSequence = 0;
    #endregion

    #region Variables (unity specific)
    private Transform _stageTransform = null;
    private LobbyExtendArea_CombatPrepare _combatPrepareArea = null;

    private GameObject _loadedEnvironmentInstance = null;
    private EnvScrollCamera _envScrollCamera = null;

    private bool _isReadyForPlay = false;
    #endregion

    #region Variable (control app flow)
    /// <summary>
    /// Non-null while a field transition coroutine runs. DoNextBattleField will not start a second
    /// one, and StartBattle clears it once the new field begins.
    /// </summary>
    private IEnumerator _majorBattleProcess = null;	// 전투 진행 흐름 (스테이지, 윈도우 모드, 일시 정지, 각종 이벤트에 따른... 흐름 제어할 때 이 Process로 제어)
    #endregion

    #region Method (unity based)
    public abstract void Init();
    public abstract void Release();
    public abstract int GetFieldBattleTime();
    /// <summary>
    /// Runs every frame from Update after the actors tick, whether or not the battle is playing.
    /// </summary>
    protected abstract void UpdateBattleStage();
    /// <summary>
    /// Called from each stage's Init. Loads the UI scene (OnCache), prepares the battle fields and,
    /// for auto-start stages, starts the first field.
    /// </summary>
    protected void InitBattleStage()
    {
        _stageTransform = transform;
        // Looks up the EnvScrollCamera on Camera.main, or adds one there, so a main camera must
        // exist when a stage initialises.
        InitEnvScrollCamera();

        // These are static events, so each InitBattleStage needs a matching ReleaseBattleStage;
        // otherwise a released stage keeps receiving finish and continue calls.
        BattleHandle.eventFinishBattle += OnFinishBattle;
        BattleHandle.eventContinueBattle += OnContinueBattle;

        StartCoroutine(OnProcess_InitBattleStage());
    }
    /// <summary>
    /// Called from each stage's Release. Stops every flow and removes all actors.
    /// </summary>
    protected void ReleaseBattleStage()
    {
        BattleHandle.eventFinishBattle -= OnFinishBattle;
        BattleHandle.eventContinueBattle -= OnContinueBattle;

        // This also stops an unfinished init or field transition; nulling _majorBattleProcess
        // afterwards lets a later DoNextBattleField start a fresh flow.
        StopAllCoroutines();
        _majorBattleProcess = null;
        IsPlaying = false;
        _isReadyForPlay = false;
        ClearActorList();
        EnergyBallHandler.RemoveAll();
    }
    private IEnumerator OnProcess_InitBattleStage()
    {
        // The UI must be loaded before the fields are built and the first field can start.
        yield return StartCoroutine(OnCache());

        InitBattleFieldList();
        SetZeroEnergy();
        handle.battleScore.Init();
        // Only from this point does UpdateActor tick actors.
        _isReadyForPlay = true;

        // There is no current field yet, so DoNextBattleField takes its first-field branch.
        if (IsAutoStartBattle()) DoNextBattleField();
    }
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        if (IsPlaying)
        {
            // Both timers move only while playing, so a pause neither adds to play time nor drains
            // the field limit.
            _totalPlayTime += deltaTime;
            _curBattleLimitTime -= deltaTime;
            UpdateBattleLimitTime(false);

            // A zombie forced into death triggers a full result check for both teams on the same
            // frame.
            if (ZombieTokill()) OnCheckResult();
            // 전투 시간이 0이면 제한이 없다 (원정대)
            if (IsPlaying && 0 < _battleLimitMaxTime && _curBattleLimitTime <= 0f) TryBattleFinish(BattleFinishType.TimeOver);
        }

        // Actors update every frame once the stage is ready, even while paused; UpdateActor checks
        // readiness itself.
        UpdateActor(deltaTime);
        UpdateBattleStage();
    }
    /// <summary>
    /// Common start of a field: leader skills, first attack times, limit time, then play.
    /// </summary>
    protected void StartBattle()
    {
        // Clearing the handle lets the next field clear start a new transition.
        _majorBattleProcess = null;

        // Leader skills are applied before the first attack times are set; ApplyLeaderSkill
        // re-initialises each actor's status at its current HP.
        ApplyLeaderSkill(ActorType.Player);
        ApplyLeaderSkill(ActorType.Enemy);
        SetFirstAttackCoolTime();

        // The limit is read again for each field and copied into both the countdown and the last
        // sent value.
        _battleLimitMaxTime = GetFieldBattleTime();
        InitBattleTime();

        // IsPlaying becomes true before the start-of-battle passives fire and the field itself
        // starts.
        ResumeBattle();
        FireStartBattlePassiveProc();

        if (null != _curBattleField) _curBattleField.StartBattle();
        if (null != eventStartBattle) eventStartBattle(curBattleFieldIndex);
    }
    /// <summary>
    /// Does nothing when already paused, so each pause appends exactly one elapsed-second entry.
    /// </summary>
    public void PauseBattle()
    {
        if (IsPlaying)
        {
            // Shows the environment's hide group while the battle is paused.
            SetVisibleEnvHideGroup(true);

            IsPlaying = false;
            BattleEventProcess.pauseEvent = true;

            UpdateBattleLimitTime(true); // 일시 정지 전 시간 기록.
            Refresh_ActiveSkillState();

            // StopBattle and DoNextBattleField also reach this through PauseBattle.
            AddBattleElapseSecond();
        }
    }
    public void ResumeBattle()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
            BattleEventProcess.pauseEvent = false;
            Refresh_ActiveSkillState();
        }
    }
    /// <summary>
    /// Stops the field's events and strips affects and influences from the players, then pauses
    /// through the normal path.
    /// </summary>
    protected void StopBattle()
    {
        if (null != _curBattleField)
            _curBattleField.StopBattleEvent();

        Clear_Affect_Player();
        PauseBattle();
    }
    /// <summary>
    /// Unlike PauseBattle, this runs even when not playing, leaves BattleEventProcess.pauseEvent
    /// and the hide group untouched, and records no elapsed second.
    /// </summary>
    public void TutorialPause()
    {
        IsPlaying = false;
        UpdateBattleLimitTime(true);  // 일시 정지 전 시간 기록.
        Refresh_ActiveSkillState();
    }

    /// <summary>
    /// Sets IsPlaying unconditionally and leaves BattleEventProcess.pauseEvent as it is.
    /// </summary>
    public void TutorialResume()
    {
        IsPlaying = true;
        Refresh_ActiveSkillState();
    }

    /// <summary>
    /// Walks every team type from Player up to End.
    /// </summary>
    private void OnCheckResult()
    {
        for (ActorType actorType = ActorType.Player; actorType < ActorType.End; ++actorType)
            OnCheckResult(actorType);
    }
    /// <summary>
    /// Acts only while playing and only when the given team has no valid actor left. A wiped player
    /// team loses. A wiped enemy team wins on the last field or when auto move is off, and
    /// otherwise moves on; if the players are also gone, it loses.
    /// </summary>
    public void OnCheckResult(ActorType _actor_type)
    {
        if (!IsPlaying) return;

        if (!IsExistValidActor(_actor_type))
        {
            // Active-skill materials stop on both teams before any finish or field move.
            ClearAllActorAmbient();

            if (_actor_type == ActorType.Player) TryBattleFinish(BattleFinishType.Lose);
            else
            {
                if (IsExistValidActor(ActorType.Player))
                {
                    if (!_checkResult)
                    {
                        _checkResult = true;
                    }
                    // With 3 fields, clearing index 2 makes IsLastBattleField true and the battle
                    // wins; clearing index 1 moves on to field 2.
                    if (IsLastBattleField() || !IsAutoMoveNextField()) TryBattleFinish(BattleFinishType.Win);
                    else DoNextBattleField();
                }
                else TryBattleFinish(BattleFinishType.Lose);
            }
        }
    }
    #endregion

    #region Method (BattleStage.cs)

    #region Elapse seconds.
    public void ClearBattleElapseSecondList() { battleElapseSecList.Clear(); }
    /// <summary>
    /// Records the seconds played since the last record, so a field split by pauses gives several
    /// entries.
    /// </summary>
    private void AddBattleElapseSecond()
    {
        long playTicks = (long)(_totalPlayTime * TimeSpan.TicksPerSecond);
        battleElapseSecList.Add((int)((playTicks - _startTime) / TimeSpan.TicksPerSecond));
        _startTime = playTicks;
    }
    /// <summary>
    /// Both counters start at the maximum, so the limit event first fires when the countdown
    /// crosses the next whole second.
    /// </summary>
    protected void InitBattleTime()
    {
        _lastBattleLimitTime = _battleLimitMaxTime;
        _curBattleLimitTime = _battleLimitMaxTime;
    }
    /// <summary>
    /// Nothing is sent without a current field. Example: with a 30 s limit and 2.3 s elapsed,
    /// ceil(27.7) = 28 is sent once, at the moment it changes from 29.
    /// </summary>
    private void UpdateBattleLimitTime(bool _force_update)
    {
        if (null != _curBattleField)
        {
            int curLimitTime = Mathf.CeilToInt(_curBattleLimitTime);
            if (_force_update || _lastBattleLimitTime != curLimitTime)
            {
                _lastBattleLimitTime = curLimitTime;
                if (null != eventChangedBattleLimitTime) eventChangedBattleLimitTime(curLimitTime);
            }
        }
    }
    /// <summary>
    /// Elapsed seconds on the field, taken from the countdown and clamped to the range 0 to max.
    /// Example: max 60 with 42.6 s remaining truncates to 42 and gives 18; with no limit (max 0)
    /// the result is always 0.
    /// </summary>
    public int GetCurFieldPlayTime()
    {
		return ExtendMath.Clamp (_battleLimitMaxTime - (int)(_curBattleLimitTime), 0, _battleLimitMaxTime);
    }
    #endregion

    #region Move to next battle field.
    /// <summary>
    /// With a current field it pauses, fires eventBattleFieldClear and runs the clear-then-move
    /// flow. Without one it starts the first field. It returns false while a compulsory field event
    /// runs, changing nothing, or when a first-field start is already running. A clear during a
    /// running transition only pauses and still returns true.
    /// </summary>
    private bool DoNextBattleField()
    {
        if (null != _curBattleField)
        {
            if (_curBattleField.IsCompulsoryEventProcessing()) return false;

            PauseBattle();
            if (null == _majorBattleProcess)
            {
                if (null != eventBattleFieldClear) eventBattleFieldClear(curBattleFieldIndex);
                _majorBattleProcess = OnProcess_NextBattleField();
                StartCoroutine(_majorBattleProcess);
            }
            else if (Debug.isDebugBuild) Debug.LogError("Failed DoNextBattleField()");
            return true;
        }
        else
        {
            if (null == _majorBattleProcess)
            {
                _majorBattleProcess = OnProcess_FirstBattleField();
                StartCoroutine(_majorBattleProcess);
                return true;
            }
            else if (Debug.isDebugBuild) Debug.LogError("Failed DoNextBattleField()");
            return false;
        }
    }
    /// <summary>
    /// Players are generated first so the friend's slot index can count them, then the subclass
    /// starts the first battle.
    /// </summary>
    private IEnumerator OnProcess_FirstBattleField()
    {
        yield return StartCoroutine(OnProcess_GenerateFirstFieldPlayer());
        InsertFriendActor();
        yield return StartCoroutine(OnProcess_FirstBattleStart());
    }
    /// <summary>
    /// The field clear flow must finish before the move flow begins.
    /// </summary>
    private IEnumerator OnProcess_NextBattleField()
    {
        yield return StartCoroutine(OnProcess_FieldClear());
        yield return StartCoroutine(OnProcess_MoveNextBattleField());
    }
    /// <summary>
    /// The order matters. Players are carried over first, then the new field's enemies are created,
    /// and only then does the field start. The start reads the field index after generation.
    /// </summary>
    /// <summary>
    /// Moves to the next field: the players regain some health and energy, the enemy team energy
    /// is reset, and the players walk to their slots on the new field.
    /// </summary>
    protected IEnumerator OnProcess_MovePlayerNextField()
    {
        // Switching the field first places its enemies and gives the players the new field's
        // positions to walk to.
        SetCurBattleField(curBattleFieldIndex + 1);
        Process_Regen_EnergyAndHP_Player();
        Reset_Enemy_TeamEnergy();
        Reset_Skill_CoolTime_Player();

        ApplyActorFSM(ActorType.Player, ActorFSM_MoveNextBattlePos.Instance);
        List<Actor> playerList = GetActorList(ActorType.Player);
        // Waits one frame at a time until no valid player is still moving; an empty or all-dead
        // team passes at once.
        while (playerList.Exists(actor => actor.IsValidActor() && ActorStateType.MovingNextBattleField == actor.curState))
            yield return null;
    }
    protected IEnumerator OnProcess_MoveNextBattleField()
    {
        yield return StartCoroutine(OnProcess_GenerateNextFieldPlayer());
        yield return StartCoroutine(OnProcess_GenerateCurFieldActor());
        // The index is read after the generation steps, so it is the field those steps switched
        // to.
        yield return StartCoroutine(OnProcess_NextBattleStart(curBattleFieldIndex));
    }
    protected abstract IEnumerator OnProcess_GenerateFirstFieldPlayer();
    protected abstract IEnumerator OnProcess_GenerateNextFieldPlayer();
    protected abstract IEnumerator OnProcess_GenerateCurFieldActor();
    protected abstract IEnumerator OnProcess_FirstBattleStart();
    protected abstract IEnumerator OnProcess_NextBattleStart(int _field_index);
    #endregion

    #region Clear all ambient effect and victory pose.
    public void ClearAllActorAmbient()
    {
        for (ActorType actorType = ActorType.Player; actorType < ActorType.End; ++actorType)
            ClearActorAmbient(actorType);
    }
    /// <summary>
    /// Stops the active-skill material on every actor of the team, dead ones included.
    /// </summary>
    public void ClearActorAmbient(ActorType _actor_type)
    {
        List<Actor> list = GetActorList(_actor_type);
        if (null != list)
        {
            int listCount = list.Count;
            for (int index = 0; index < listCount; ++index)
                list[index].actorModel.StopMaterial_ActiveSkill();
        }
    }
    #endregion

    #region Environment hide, actor visible control.
    /// <summary>
    /// Nothing happens when there is no camera or no scroll target.
    /// </summary>
    public void SetVisibleEnvHideGroup(bool _is_visible)
    {
        if (null != _envScrollCamera)
        {
            EnvScroll envScrollTarget = _envScrollCamera.envScrollTarget;
            if (null != envScrollTarget) envScrollTarget.SetVisibleHideGroup(_is_visible);
        }
    }
    public void SetVisible_Environment(bool _is_visible) { if (null != mapObjectInstance) mapObjectInstance.SetActive(_is_visible); }
    /// <summary>
    /// Only renderers are hidden, so hidden actors stay active and keep updating; _ignore_actor,
    /// when given, keeps its current visibility.
    /// </summary>
    public void SetVisible_ActorGroup(bool _is_visible, ActorType _type, Actor _ignore_actor = null)
    {
        List<Actor> actorList = GetActorList(_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
                if (actorList[i] != _ignore_actor) actorList[i].actorModel.modelController.SetHideRenderer(!_is_visible);
        }
    }
    #endregion

    #region Camera sequence.
    /// <summary>
    /// Sets the size, waits delayTime, snaps to startPos and lets the info move the camera, waits
    /// delayTime again, then snaps to returnStartPos. Both waits use the same delayTime, and a
    /// value of zero or less skips them.
    /// </summary>
    protected IEnumerator OnProcess_EventCameraSequence(Camera _event_camera, EventCameraSequenceInfo _info)
    {
        float delayTime;
        Vector3 start;

        _event_camera.orthographicSize = _info.startSize;

        start = _info.startPos;
        delayTime = _info.delayTime;
        if (0f < delayTime) yield return new WaitForSeconds(delayTime);

        _event_camera.transform.position = start;
        _info.MoveCamera(_event_camera);

        delayTime = _info.delayTime;
        if (0f < delayTime) yield return new WaitForSeconds(delayTime);

        start = _info.returnStartPos;
        _event_camera.transform.position = start;
    }
    #endregion

    #region Actor HUD show,hide control.
    /// <summary>
    /// Null entries are skipped; a type without a list does nothing.
    /// </summary>
    public void ShowActorHUD(ActorType _actor_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
            {
                Actor actor = actorList[i];
                if (null != actor) actor.ShowHUD();
            }
        }
    }
    public void HideActorHUD(ActorType _actor_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
            {
                Actor actor = actorList[i];
                if (null != actor) actor.HideHUD();
            }
        }
    }
    #endregion

    #region For battle tutorial.
    protected void DispatchEvent_StartTextEffect(int _field_index = 0) { if (null != eventStartTextEffect) eventStartTextEffect(_field_index); }
    public void DispatchEvent_Pause() { if (null != eventPause) eventPause(); }
    public void DispatchEvent_StartBattleTutorial() { if (null != eventStartBattleTutorial) eventStartBattleTutorial(); }
    #endregion

    #region win/lose/timeover.
    protected void DispatchEvent_ReflashPlayerTeam() { if (null != eventReflashPlayerTeam) eventReflashPlayerTeam(); }
    /// <summary>
    /// Win.
    /// </summary>
    public abstract void TryBattle_Win();
    protected abstract IEnumerator OnProcess_Win();
    private IEnumerator OnPreProcess_Win()
    {
		yield return new WaitForSeconds(BATTLE_FINISH_UI_DELAY_TIME);
        yield return StartCoroutine(OnProcess_Win());
    }

    /// <summary>
    /// Lose.
    /// </summary>
    public abstract void TryBattle_Lose();
    public abstract void TryBattle_EventLose();
    protected abstract IEnumerator OnProcess_Lose();
    private IEnumerator OnPreProcess_Lose()
    {
	    yield return new WaitForSeconds(BATTLE_FINISH_UI_DELAY_TIME);
        yield return StartCoroutine(OnProcess_Lose());
    }

    /// <summary>
    /// Time over.
    /// </summary>
    public abstract void TryBattle_TimeOver();
    protected abstract IEnumerator OnProcess_TimeOver();
    private IEnumerator OnPreProcess_TimeOver()
    {
        yield return new WaitForSeconds(BATTLE_FINISH_UI_DELAY_TIME);
        yield return StartCoroutine(OnProcess_TimeOver());
    }

    /// <summary>
    /// Waits a frame, then runs the time-over flow if the handle's last finish type was time over,
    /// and the lose flow otherwise; the window opens only after that flow completes.
    /// </summary>
    private IEnumerator OnProcess_PreBattleLose(WindowType _open_window_type)
    {
        yield return null;

        if (BattleFinishType.TimeOver == handle.lastBattleFinishType) yield return StartCoroutine(OnPreProcess_TimeOver());
        else yield return StartCoroutine(OnPreProcess_Lose());

        if (WindowType.none != _open_window_type) UIMgr.OpenWindow(_open_window_type);
    }

    /// <summary>
    /// Window opened once the server has accepted a lose or time over. Stages that open their
    /// result window themselves leave it at none.
    /// </summary>
    private WindowType _loseWindowType = WindowType.none;

    /// <summary>
    /// Hands the result to the stage's TryBattle_* method, which asks the server to finish.
    /// </summary>
    private void TryBattleFinish(BattleFinishType _finish_type)
    {
        switch (_finish_type)
        {
            case BattleFinishType.Win: TryBattle_Win(); break;
            case BattleFinishType.Lose: TryBattle_Lose(); break;
            case BattleFinishType.TimeOver: TryBattle_TimeOver(); break;
        }
    }
    /// <summary>
    /// Asks the server to finish as a loss; the given window opens after the answer.
    /// </summary>
    protected void OnPreBattleLose(BattleFinishType _finish_type, WindowType _open_window_type)
    {
        // Stored before the request so that OnFinishBattle can pass it on; a later call overwrites
        // it.
        _loseWindowType = _open_window_type;
        handle.TryFinishBattle(_finish_type);
    }
    /// <summary>
    /// The finish answer (or the local finish in client mode) starts the result flow.
    /// </summary>
    private void OnFinishBattle(BattleFinishType _finish_type)
    {
        switch (_finish_type)
        {
            case BattleFinishType.Win: StartCoroutine(OnPreProcess_Win()); break;
            case BattleFinishType.Lose:
            case BattleFinishType.TimeOver: StartCoroutine(OnProcess_PreBattleLose(_loseWindowType)); break;
        }
    }
    #endregion

    #region Continue

    protected abstract IEnumerator OnProcess_Continue();

    private void OnContinueBattle() { StartCoroutine(OnPreProcess_Continue()); }
    /// <summary>
    /// Every player actor, alive or dead, is removed and released before the subclass continue
    /// runs; the loop walks a ToArray copy because RemoveActor shrinks the list.
    /// </summary>
    private IEnumerator OnPreProcess_Continue() 
    {
        // The fallen team leaves the field: each stage's continue brings it in anew.
        foreach (Actor fallen in GetActorList(ActorType.Player).ToArray())
            RemoveActor(fallen);
        // A frame for the battle UI hidden at the loss to show again (same event) before the team's
        // skill slots load.
        yield return null;
        yield return StartCoroutine(OnProcess_Continue());
    }

    #endregion

    #region Cache Method

    protected abstract IEnumerator OnCache();
    /// <summary>
    /// Loads the stage's UI scene and binds its BattleUI to this stage before the UI is enabled,
    /// so the UI's Init already sees the stage: the BattleUI object is kept inactive in the scene
    /// and enabled here once bound.
    /// </summary>
    protected IEnumerator LoadBattleUI<T>() where T : BattleUI
    {
        string sceneName = GetSceneName_BattleUI();
        Application.LoadLevelAdditive(sceneName);
        yield return null;

        // If no object has that name, nothing is bound and no UI is enabled.
        GameObject uiRoot = GameObject.Find(sceneName);
        if (null != uiRoot)
        {
            uiRoot.SetActive(false);
            // includeInactive is true because the root was just deactivated.
            T battleUI = uiRoot.GetComponentInChildren<T>(true);
            if (null == battleUI)
            {
                // A UI scene root without its BattleUI takes the scene object from the battle scene bundle.
                GameObject uiObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.ASSET_BUNDLE_SCENE_BATTLE + "/" + sceneName);
                if (null != uiObject)
                {
                    uiObject.name = sceneName;
                    uiObject.transform.SetParent(uiRoot.transform, false);
                    battleUI = uiObject.GetComponent<T>();
                }
            }
            if (null != battleUI)
            {
                battleUI.InitBattleUI(this);
                battleUI.gameObject.SetActive(true);
            }
            // The root is reactivated even when no BattleUI was found or loaded.
            uiRoot.SetActive(true);
        }
    }

    #endregion

    #region Show reward.
    protected abstract IEnumerator OnProcess_FieldClear();
    #endregion

    #region Speculate battle field.
    public BattleField curBattleField { get { return _curBattleField; } }
    /// <summary>
    /// Same value as curBattleFieldIndex.
    /// </summary>
    public int curBattleFieldID { get { return curBattleFieldIndex; } }
    /// <summary>
    /// Reads 0 when there is no current field, the same as the first field.
    /// </summary>
    public int curBattleFieldIndex
    {
        get
        {
            if (null != _curBattleField) return _curBattleField.curBattleFieldIndex;
            return 0;
        }
    }
    public virtual int maxBattleFieldCount { get { return _maxBattleFieldCount; } }
    /// <summary>
    /// Battle handle of the battle being played.
    /// </summary>
    protected BattleHandle handle { get { return BattleHandle.GetCurrentBattleHandler<BattleHandle>(); } }
    /// <summary>
    /// Uses the fields placed under the stage. Without any, one field per map stage is made in a
    /// row along x, each with its player and enemy start position.
    /// </summary>
    private void InitBattleFieldList()
    {
        if (null == battleFieldList) battleFieldList = new List<BattleField>();
        if (0 == battleFieldList.Count)
        {
            int fieldCount = 1;
            if (null != handle && null != handle.curMapScript && 0 < handle.curMapScript.MaxStageCount)
                fieldCount = handle.curMapScript.MaxStageCount;

            for (int i = 0; i < fieldCount; ++i)
                battleFieldList.Add(BattleField.Create(_stageTransform, i));
        }

        _maxBattleFieldCount = battleFieldList.Count;
        for (int i = 0; i < _maxBattleFieldCount; ++i)
            battleFieldList[i].InitBattleField(i);
    }
    /// <summary>
    /// Makes the field current and places the handle's enemies of that field on it. Modes whose
    /// enemies are teams rather than map placements name the enemy team.
    /// </summary>
    protected void SetCurBattleField(int _field_index, int _enemy_team_index = -1)
    {
        // An index outside battleFieldList makes the list indexer throw.
        BattleField field = battleFieldList[_field_index];
        field.gameObject.SetActive(true);
        // An enemy team index of -1 (the default) uses the field index, so field 2 takes enemies
        // for 2; any value of 0 or more overrides it.
        field.SetFieldActor(handle, (0 > _enemy_team_index) ? _field_index : _enemy_team_index);

        _curBattleField = field;
        _curFieldHeight = field.fieldTransform.position.y;
        handle.battleScore.SetLastFieldIndex(_field_index);

        // Listeners receive the new index and the total field count.
        if (null != eventChangedBattleField) eventChangedBattleField(_field_index, maxBattleFieldCount);
    }
    /// <summary>
    /// Returns false with a zero vector when there is no current field.
    /// </summary>
    public bool FindStartPosition(ActorType _actor_type, int _start_pos_index, out Vector3 _result)
    {
        if (null != _curBattleField)
        {
            _result = _curBattleField.GetStartPosition(_actor_type, _start_pos_index, false);
            return true;
        }
        _result = Vector3.zero;
        return false;
    }
    public bool FindForwardPosition(ActorType _actor_type, int _start_pos_index, out Vector3 _result)
    {
        // Maps the index into 0..4 before the lookup, so 7 becomes 2; C# remainders keep the sign,
        // so -1 stays -1.
        int index = _start_pos_index % 5;	// 180도 회전시키기 위해서는...
        return FindStartPosition(_actor_type, index, out _result);
    }
    public bool FindFieldPos(int _field_pos_index, out Vector3 _result)
    {
        if (null != _curBattleField)
        {
            _result = _curBattleField.GetFieldPos(_field_pos_index);
            return true;
        }
        _result = Vector3.zero;
        return false;
    }
    /// <summary>
    /// Clamps only while playing; at other times actors may stand outside the field bounds.
    /// </summary>
    public void ClampPositionInField(Actor _actor)
    {
        if (IsPlaying && null != _curBattleField)
            _actor.actorTransform.position = _curBattleField.GetClampPosition(_actor.actorTransform.position);
    }
    public int GetFieldPosIndex(Vector3 _pos)
    {
        if (null != _curBattleField) return _curBattleField.GetFieldPosIndex(_pos);
        return -1;
    }
    public bool IsValidFieldPosIndex(int _idx)
    {
        if (null != _curBattleField) return _curBattleField.IsValidFieldPosIndex(_idx);
        return false;
    }
    /// <summary>
    /// Falls back to the stage's forward direction when no field is current.
    /// </summary>
    public Vector3 GetForwardDir(ActorType _actor_type)
    {
        if (null != _curBattleField) return _curBattleField.GetForwardDir(_actor_type);
        return _stageTransform.forward;
    }
    /// <summary>
    /// True when no field is current. With 3 fields, index 1 gives 3 &lt;= 2, which is false, and
    /// index 2 gives true.
    /// </summary>
    public bool IsLastBattleField()
    {
        if (null != _curBattleField) return (maxBattleFieldCount <= _curBattleField.curBattleFieldIndex + 1);
        return true;
    }
    #endregion

    #region Camera.
    /// <summary>
    /// Keeps the main camera over the middle of the fight, on x only.
    /// </summary>
    protected void UpdateBattleCenterCamera()
    {
        float centerX;
        if (null != _envScrollCamera && GetBattleCenterPosX(out centerX))
        {
            Transform cameraTransform = _envScrollCamera.transform;
            Vector3 pos = cameraTransform.position;
            pos.x = centerX;
            cameraTransform.position = pos;
        }
    }
    protected void SetActiveBattleUI(bool _is_active)
    {
        if (null != CurBattleUI) CurBattleUI.gameObject.SetActive(_is_active);
    }
    private void InitEnvScrollCamera()
    {
        _envScrollCamera = Camera.main.GetComponent<EnvScrollCamera>();
        if (null == _envScrollCamera) _envScrollCamera = Camera.main.gameObject.AddComponent<EnvScrollCamera>();
    }
    #endregion

    #region Combat prepare area methods.
    /// <summary>
    /// Showing the area hides the environment and both teams' renderers and HUDs; hiding it
    /// restores none of these.
    /// </summary>
    public void SetVisible_CombatPrepareArea(bool _is_visible)
    {
        if (null != _combatPrepareArea) _combatPrepareArea.gameObject.SetActive(_is_visible);
        if (_is_visible)
        {
            SetVisible_Environment(false);
            SetVisible_ActorGroup(false, ActorType.Player);
            SetVisible_ActorGroup(false, ActorType.Enemy);
            HideActorHUD(ActorType.Player);
            HideActorHUD(ActorType.Enemy);
        }
    }
    #endregion

    #region Process (generating actor)
    /// <summary>
    /// Abstract virtual method : Generating battle actor.
    /// Modes whose handle keeps the player team use it; the others use the current battle team.
    /// </summary>
    protected virtual IEnumerator GenerateBattleTeamMember(int _team_index, bool _isContinue, FSMState<Actor> _default_state)
    {
        // A continued battle brings the same team back in at full health.
        BattleActorDataGroup actorGroup = handle.GetPlayerActorGroup(_team_index);
        // When the handle has no group for this index, one is built from the current battle team;
        // if that team is also null, GenerateBattleActor receives null and creates nothing.
        if (null == actorGroup)
        {
            BattleTeam teamData = BattleTeamMgr.GetCurrentBattleTeam();
            if (null != teamData)
            {
                actorGroup = new BattleActorDataGroup();
                actorGroup.InitActorList(_team_index, teamData.actorArray);
            }
        }

        yield return StartCoroutine(GenerateBattleActor(ActorType.Player, actorGroup, _default_state));
    }
    /// <summary>
    /// Needs a current field. CreateActors runs as a nested coroutine, always with _isContinue set
    /// to false.
    /// </summary>
    protected IEnumerator GenerateBattleActor(ActorType _actor_type, BattleActorDataGroup _actor_group, FSMState<Actor> _default_state)
    {
        if (null != curBattleField && null != _actor_group)
        {
            _actor_group.ApplySortRule(false); // 혈혼의 순서를 정렬.
            yield return CreateActors(_actor_type, _actor_group.actorList, false);
        }
    }
    /// <summary>
    /// Enemies from a previous field are cleared only while some remain valid. New enemies are
    /// created sorted by ascending field position.
    /// </summary>
    protected IEnumerator GenerateCurFieldActor()
    {
        if (IsExistValidActor(ActorType.Enemy)) ClearActorListByActorType(ActorType.Enemy);
        BattleField field = curBattleField;
        // Reads the enemies that SetCurBattleField placed, so the current field must already be
        // set.
        BattleActorData[] enemyActors = field.actorDic.Values.ToArray();

        // Ascending by fixed field position, so [3, 1, 2] becomes [1, 2, 3]; Array.Sort does not
        // keep the order of equal positions.
        System.Array.Sort(enemyActors, delegate(BattleActorData x, BattleActorData y)
        {
            int xValue = x.fixedFieldPosIndex;
            int yValue = y.fixedFieldPosIndex;
            if (xValue > yValue) return 1;
            else if (xValue < yValue) return -1;
            else return 0;
        });


        yield return StartCoroutine(CreateActors(ActorType.Enemy, enemyActors.ToList(), false));
    }
    /// <summary>
    /// Each actor is awaited until it is ready for play before the next is created.
    /// </summary>
    private IEnumerator CreateActors(ActorType _actorType, List<BattleActorData> _battle_actor_list, bool _isContinue)
    {
        // Collects this batch's score entries, which battleScore receives in one call after the
        // loop.
        Dictionary<int, BattleActorScore> scoreDic = new Dictionary<int, BattleActorScore>();
        for (int idx = 0, max = _battle_actor_list.Count; idx < max; ++idx)
        {
            var data = _battle_actor_list[idx];
            // Empty slots of a team hold no actor.
            if (false == data.IsValidActor())
                continue;

            // Each created actor takes a unique ID, including one released at the next step.
            Actor actor = ActorManager.CreateActor(_actorType, data, popBattleActorUniqueID, _stageTransform, this, _isContinue);
            // An actor whose data the sheets do not know cannot be played.
            if (null == actor.actorScript)
            {
                ActorManager.ReleaseActor(actor);
                continue;
            }
            // The handle names the field's boss by actor id; it gets the boss flag and scale.
            if (ActorType.Enemy == _actorType && data.actorID == handle.GetBossActorID())
            {
                actor.AddActorFlag(ActorFlag.Boss);
                actor.actorModel.multipleScale = handle.GetBossActorScale();
                bossActor = actor;
            }
            AddedActor(actor);
            actor.actorAffect.RemoveAffectAll();

            // Waits for each actor before creating the next, so a team is created over several
            // frames.
            while (!actor.IsReadyForPlay)
                yield return null;

            handle.battleScore.AddFieldActor(actor.actorScript, _actorType, curBattleFieldIndex, actor.battleActorUniqueID, actor.actorServerSerial,
                actor.actorID, actor.GetName(), actor.actorLevel, actor.actorAwakeLevel, actor.leaderSkill, actor.transCount, actor.GetActorFlag(), ref scoreDic);
        }
        // Called even when every slot was empty, with an empty dictionary.
        handle.battleScore.AddActorType(_actorType, scoreDic);

        if (_actorType == ActorType.Player)
            DispatchEvent_ReflashPlayerTeam();
    }
    #endregion

    #region Add actor.
    /// <summary>
    /// Ignores null, a type without a list and an actor already present, so the die handler is
    /// subscribed once per actor. An insert index of 0 or more must be at most Count or Insert
    /// throws; -1 appends. The HP and cool-time defaults are passed through as given.
    /// </summary>
    public void AddedActor(Actor _actor, int _insert_Index = -1, int _def_hp = -1, int _def_skill_cooltime = 0)
    {
        if (null != _actor)
        {
            List<Actor> actorList = GetActorList(_actor.actorType);
            if (null != actorList)
            {
                for (int index = 0, max = actorList.Count; index < max; ++index)
                    if (actorList[index] == _actor) return;

                if (_insert_Index > -1) actorList.Insert(_insert_Index, _actor);
                else actorList.Add(_actor);

                _actor.eventHandle.eventDie += OnDieActor;

                _actor.actorAbility.InitAbility(_def_hp);

                if (null != eventCreatedActor) eventCreatedActor(_actor);

                if (null != _actor.actorSkill.ActiveSkill)
                    _actor.actorSkill.ActiveSkill.InitDefaultActiveStack(_def_skill_cooltime);
            }
        }
    }
    #endregion

    #region Insert Summon-actor.
    /// <summary>
    /// Same as the returning variant, with the created actor discarded.
    /// </summary>
    protected void InsertSummonActor(ActorType _actor_type, int _slot_index, BattleActorData _data, ActorFlag _flag)
    {
        InsertSummonActor_To_ReturnActor(_actor_type, _slot_index, _data, _flag);
    }
    /// <summary>
    /// Creates the actor during the battle with the data's health and cool time, and lets it walk
    /// in as a summon; a player's summon takes the skill slot of its slot index.
    /// </summary>
    protected Actor InsertSummonActor_To_ReturnActor(ActorType _actor_type, int _slot_index, BattleActorData _data, ActorFlag _flag)
    {
        // Writes the slot into the caller's data object.
        _data.slotIndex = _slot_index;
        Actor actor = ActorManager.CreateActor(_actor_type, _data, popBattleActorUniqueID, _stageTransform, this, false);
        actor.AddActorFlag(_flag);
        AddedActor(actor, -1, _data.defaultHealth, _data.defaultActiveSkillCooltime);
        // The summon state is entered after the actor joins its list and its ability is
        // initialised.
        actor.ChangeState(ActorFSM_SummonGen.Instance);
        // Only player summons take over a skill slot.
        if (ActorType.Player == _actor_type && null != eventChangeSkillSlot) eventChangeSkillSlot(_slot_index, actor);
        return actor;
    }
    /// <summary>
    /// The friend's hero chosen in the combat prepare list walks in behind the team, on the back
    /// row's first line the team leaves empty.
    /// </summary>
    private void InsertFriendActor()
    {
        FriendData friend = handle.combatFriend;
        // A hero id of 0 or less means no friend was chosen.
        if (0 >= friend.heroID) return;
        BattleActorDataGroup team = new BattleActorDataGroup();
        team.InitActorList(0, BattleTeamMgr.GetCurrentBattleTeam().actorArray);
        BattleActorData data = new BattleActorData();
        // The friend's data receives its hero id and level, the current number of player actors
        // and the first empty line index of the current battle team.
        data.InitData_InField(friend.heroID, friend.heroLevel, 0, GetActorList(ActorType.Player).Count, team.GetStartIndexOfEmptyLine());
        InsertSummonActor(ActorType.Player, data.slotIndex, data, ActorFlag.Friend);
    }
    /// <summary>
    /// A battle event brings an actor into the field mid-battle: it joins the end of its side and
    /// walks in from where it appears.
    /// </summary>
    public Actor GenerateEventActor(ActorType _actor_type, BattleActorData _data)
    {
        List<Actor> sideList = GetActorList(_actor_type);
        // The slot is the side's current count, so with 4 players it is 4; a type without a list
        // gets 0.
        Actor actor = InsertSummonActor_To_ReturnActor(_actor_type, (null != sideList) ? sideList.Count : 0, _data, ActorFlag.EventActor);
        // Replaces the summon state set inside InsertSummonActor_To_ReturnActor, so the event
        // entry state is the one left in effect.
        actor.ChangeState(ActorFSM_EventGen.Instance);
        handle.battleScore.AddEventActorScore(actor);
        return actor;
    }
    /// <summary>
    /// Summons walk in from behind their slot; no stage places them elsewhere.
    /// </summary>
    public float GetSpecialSpawnDistance(ActorType _actor_type) { return 0f; }
    #endregion

    #region Process (clear actor)
    private void OnDieActor(Actor _actor)
    {
        // The boss reference is cleared before eventDieActor listeners run, so they already see no
        // boss.
        _dieActor = _actor;
        actorDeathPosList.Add(new ActorDeathPos(_actor.actorType, _actor.transform.position.x));
        if (null != bossActor && bossActor == _actor) bossActor = null;

        if (null != eventDieActor){ eventDieActor(_actor);}
    }
    /// <summary>
    /// Takes the actor out of its team list and frees it.
    /// </summary>
    public void RemoveActor(Actor _actor)
    {
        if (null != _actor)
        {
            List<Actor> actorList = GetActorList(_actor.actorType);
            if (null != actorList && actorList.Remove(_actor))
                _actor.eventHandle.eventDie -= OnDieActor;

            ActorManager.ReleaseActor(_actor);
        }
    }
    private void ClearActorListByActorType(ActorType _actor_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            // Iterates backwards because RemoveActor removes from this same list.
            for (int i = actorList.Count - 1; i >= 0; --i) RemoveActor(actorList[i]);
        }
    }
    #endregion

    #region Process (velocity update)
    private void UpdateActor(float _delta_time)
    {
        if (!_isReadyForPlay) return;

        // Players tick before enemies, each list in order.
        for (int idx = 0, max = _playerList.Count; idx < max; ++idx) _playerList[idx].UpdateActor(_delta_time);
        for (int idx = 0, max = _enemyList.Count; idx < max; ++idx) _enemyList[idx].UpdateActor(_delta_time);
    }
    #endregion

    #region Actor list management
    /// <summary>
    /// GetActorList and GetTargetActorList return these lists themselves, so callers see and can
    /// change the live lists.
    /// </summary>
    private readonly List<Actor> _playerList = new List<Actor>();
    private readonly List<Actor> _enemyList = new List<Actor>();

    private readonly BattleTeamAbility _playerTeamAbility = new BattleTeamAbility();
    private readonly BattleTeamAbility _enemyTeamAbility = new BattleTeamAbility();

    /// <summary>
    /// 사망한 유닛의 중심 x값 관리
    /// </summary>
    protected List<ActorDeathPos> actorDeathPosList = new List<ActorDeathPos>();

    /// <summary>
    /// Returns null for any type other than Player and Enemy, which is why callers check for null.
    /// </summary>
    public List<Actor> GetActorList(ActorType _actor_type)
    {
        switch (_actor_type)
        {
            case ActorType.Player: return _playerList;
            case ActorType.Enemy: return _enemyList;
        }
        return null;
    }
    /// <summary>
    /// Returns the opposing team's list.
    /// </summary>
    public List<Actor> GetTargetActorList(ActorType _actor_type)
    {
        switch (_actor_type)
        {
            case ActorType.Player: return _enemyList;
            case ActorType.Enemy: return _playerList;
        }
        return null;
    }
    /// <summary>
    /// Returns the first actor with the id whether or not it is valid; GetActorFromActorID skips
    /// invalid actors.
    /// </summary>
    public Actor GetActor(ActorType _actor_type, int _actor_id)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
                if (actorList[i].actorID == _actor_id) return actorList[i];
        }
        return null;
    }
    public Actor FindPlayerBySerialID(ulong _actor_serial)
    {
        Actor result = null;
        // A serial of 0 returns null without searching.
        if (_actor_serial > 0UL)
        {
            List<Actor> actorList = GetActorList(ActorType.Player);
            if (null != actorList)
            {
                for (int i = 0, max = actorList.Count; i < max; ++i)
                {
                    if (actorList[i].actorServerSerial == _actor_serial) return actorList[i];
                }
            }
        }
        return result;
    }
    public Actor GetActorFromServerSerial(ActorType _actor_type, ulong _actor_serial)
    {
        Actor result = null;
        if (_actor_serial > 0UL)
        {
            List<Actor> actorList = GetActorList(_actor_type);
            if (null != actorList)
            {
                for (int i = 0, max = actorList.Count; i < max; ++i)
                {
                    if (actorList[i].actorServerSerial == _actor_serial) return actorList[i];
                }
            }
        }
        return result;
    }
    public Actor GetActorFromActorID(ActorType _actor_type, int _actor_id)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
            {
                Actor actor = actorList[i];
                if (null != actor && actor.IsValidActor() && actor.actorID == _actor_id) return actor;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first valid actor in list order.
    /// </summary>
    public Actor GetDelegatorActor(ActorType _actor_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
            {
                if (null != actorList[i] && actorList[i].IsValidActor()) return actorList[i];
            }
        }
        return null;
    }
    protected abstract string GetSceneName_BattleUI();
    #endregion

    #region Find first target.
    /// <summary>
    /// For players, returns the valid actor with the largest x; for enemies, the smallest x. Only
    /// actors beyond the field edge pushed out by pullDistance count. Example: with minCoord.x 0
    /// and pull 2, players at -3 and 5 start from -2, so -3 is skipped and 5 is returned. Without a
    /// field, any valid actor counts.
    /// </summary>
    public Actor FindFirstTarget(ActorType _target_type, float pullDistance)
    {
        Actor first = null;
        List<Actor> list = GetActorList(_target_type);
        if (null != list)
        {
            bool plus = (_target_type == ActorType.Player);
            float firstX;
            if (null != _curBattleField) firstX = plus ? (float)_curBattleField.minCoord.x - pullDistance : (float)_curBattleField.maxCoord.x + pullDistance;
            else firstX = plus ? float.MinValue : float.MaxValue;

            for (int i = 0, max = list.Count; i < max; ++i)
            {
                Actor actor = list[i];
                if (actor.IsValidActor())
                {
                    float actorX = actor.actorTransform.position.x;
                    if (plus)
                    {
                        if (firstX < actorX)
                        {
                            firstX = actorX;
                            first = actor;
                        }
                    }
                    else
                    {
                        if (firstX > actorX)
                        {
                            firstX = actorX;
                            first = actor;
                        }
                    }
                }
            }
        }
        return first;
    }

    /// <summary>
    /// Midpoint between the front actor and the valid actor farthest from it; a lone actor is at
    /// distance 0 from itself, so it yields Vector3.zero rather than its own position.
    /// </summary>
    public Vector3 FindTeamCenterPos(ActorType _target_type, float pullDistance)
    {
        Vector3 result = Vector3.zero;
        Actor second = null;

        Actor first = FindFirstTarget(_target_type, pullDistance);

        if (null != first)
        {
            List<Actor> list = GetActorList(_target_type);
            if (null != list && list.Count > 0)
            {
                float maxDistance = 0.0f;
                for (int i = 0, max = list.Count; i < max; ++i)
                {
                    Actor actor = list[i];
                    if (actor.IsValidActor() && maxDistance < first.GetDistance(actor))
                    {
                        maxDistance = first.GetDistance(actor);
                        second = actor;
                    }
                }
                if (null != second)
                {
                    result = ExtendMath.Lerp(first.actorTransform.position, second.actorTransform.position, 0.5f);
                }
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Returns the first of slots 0 to 4 that is empty or holds a dead actor, so for slots 0 and 1
    /// alive and slot 2 dead it returns 2; a null or empty list gives -1, not 0.
    /// </summary>
    private int GetSlotIndex(List<Actor> _list)
    {
        if (null != _list && 0 < _list.Count)
        {
            for (int i = 0; i < 5; ++i)
            {
                Actor slotActor = _list.Find(actor => actor.slotIndex == i);
                if (null != slotActor && slotActor.isDie) return i;
                else if (null == slotActor) return i;
            }
        }
        return -1;
    }
    protected void ClearActorList() { for (ActorType i = ActorType.Player; i < ActorType.End; ++i) ClearActorListByActorType(i); }
    public bool IsExistValidActor(ActorType actorType)
    {
        List<Actor> list = GetActorList(actorType);

        if (null != list)
        {
            for (int i = 0, max = list.Count; i < max; ++i)
            {
                // Unity's bool conversion makes destroyed actors count as absent.
                if (list[i] && list[i].IsValidActor())
                    return true;
            }
        }

        return false;
    }

    #region Zombie control methods.
    /// <summary>
    /// Checks both teams without short-circuiting, so zombies on both sides are killed in one call.
    /// </summary>
    private bool ZombieTokill()
    {
        bool retVal = false;
        if (ZombieTokill(ActorType.Player)) retVal = true;
        if (ZombieTokill(ActorType.Enemy)) retVal = true;
        return retVal;
    }
    private bool ZombieTokill(ActorType actorType)
    {
        bool retVal = false;
        List<Actor> list = GetActorList(actorType);

        if (null != list)
        {
            for (int i = 0, max = list.Count; i < max; ++i)
            {
                Actor actor = list[i];
                if (null == actor) continue;

                if (actor.IsZombie())
                {
                    retVal = true;
                    // Forces the die state, then reports the actor's HP through ExceptionHandler
                    // and the Unity log.
                    actor.ChangeState(ActorFSM_Die.Instance);

                    int curHp = actor.actorStatus.GetCurHP();
                    int maxHp = actor.actorStatus.GetMaxHP();
                    string errorMsg = string.Format("[zombie] to kill. actorType='{0}' actorName='{1}' curHp='{2}' maxHP='{3}'",
                                                    actorType, actor.name, curHp, maxHp);

                    ExceptionHandler.Instance.SendLog(errorMsg);
                    Debug.LogError(errorMsg);
                }
            }
        }

        return retVal;
    }
    #endregion

    #region Center method.
    /// <summary>
    /// Midpoint of the two team centres: players centred at 2 and enemies at 10 give 6. Both teams
    /// must have a counted actor.
    /// </summary>
    protected bool GetBattleCenterPosX(out float _center_x)
    {
        float playerCenterX, enemyCenterX;
        if (GetBattleCenterPosX(ActorType.Player, out playerCenterX) &&
            GetBattleCenterPosX(ActorType.Enemy, out enemyCenterX))
        {
            float maxX = Mathf.Max(playerCenterX, enemyCenterX);
            float minX = Mathf.Min(playerCenterX, enemyCenterX);
            _center_x = minX + ((maxX - minX) * 0.5f);
            return true;
        }
        _center_x = 0f;
        return false;
    }
    /// <summary>
    /// Takes the middle of the team's x span, skipping actors that are invalid or processing an
    /// event: actors at 2 and 8 give 5.
    /// </summary>
    protected bool GetBattleCenterPosX(ActorType _type, out float _center_x)
    {
        List<Actor> actorList = GetActorList(_type);
        if (null != actorList)
        {
            int listMax = actorList.Count;
            if (listMax > 0)
            {
                bool found = false;
                float contain_max_x = 0f;
                float contain_min_x = 99999f;
                for (int index = 0; index < listMax; ++index)
                {
                    Actor actor = actorList[index];
                    if (null != actor && actor.IsValidActor() && !actor.IsEventProcessing())
                    {
                        Vector3 pos = actor.actorTransform.position;
                        if (contain_max_x < pos.x) contain_max_x = pos.x;
                        if (contain_min_x > pos.x) contain_min_x = pos.x;
                        found = true;
                    }
                }
                if (found)
                {
                    _center_x = contain_min_x + ((contain_max_x - contain_min_x) * 0.5f);
                    return true;
                }
            }
        }
        _center_x = 0f;
        return false;
    }
    #endregion

    /// <summary>
    /// Snaps every non-null actor of the type, valid or not, to its start position on the given
    /// field, which need not be the current one; an index out of range does nothing.
    /// </summary>
    protected void ApplyDefaultFieldPosition(ActorType _actor_type, int _field_index)
    {
        if (_field_index < 0) return;
        if (null == battleFieldList) return;
        if (_field_index >= battleFieldList.Count) return;
        BattleField field = battleFieldList[_field_index];
        if (null == field) return;

        List<Actor> actorList = GetActorList(_actor_type);
        if (null == actorList) return;
        for (int i = 0, max = actorList.Count; i < max; ++i)
        {
            Actor actor = actorList[i];
            if (null != actor)
            {
                actor.actorTransform.position = field.GetStartPosition(_actor_type, actor.startPosIndex, false);
                actor.forwardDir = actor.absoluteForwardDir;
            }
        }
    }
    /// <summary>
    /// True for an empty or missing list; invalid actors are ignored.
    /// </summary>
    protected bool IsAllSame_ActorState(ActorType _actor_type, ActorStateType _state_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int index = 0, max = actorList.Count; index < max; ++index)
            {
                if (actorList[index].IsValidActor() && actorList[index].curState != _state_type)
                    return false;
            }
        }
        return true;
    }
    public int GetValidActorCount(ActorType actorType)
    {
        List<Actor> list = GetActorList(actorType);

        if (null != list)
        {
            int validCount = 0;
            for (int i = 0, max = list.Count; i < max; ++i)
            {
                // Unity's bool conversion skips destroyed actors.
                if (list[i] && list[i].IsValidActor())
                    validCount++;
            }
            return validCount;
        }

        return 0;
    }
    protected void ApplyVictoryPose(ActorType _actor_type) { ApplyActorFSM(_actor_type, ActorFSM_Victory.Instance); }
    protected void ApplyIdle(ActorType _actor_type) { ApplyActorFSM(_actor_type, ActorFSM_Idle.Instance); }
    /// <summary>
    /// Invalid actors keep their current state.
    /// </summary>
    protected void ApplyActorFSM(ActorType _actor_type, FSMState<Actor> _actor_state)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int index = 0, max = actorList.Count; index < max; ++index)
            {
                if (actorList[index].IsValidActor()) actorList[index].ChangeState(_actor_state);
            }
        }
    }

    #region Player control methods.
    /// <summary>
    /// Used by StopBattle; acts only on valid players.
    /// </summary>
    private void Clear_Affect_Player() { for (int idx = 0, max = _playerList.Count; idx < max; ++idx) if (_playerList[idx].IsValidActor()) { _playerList[idx].actorAffect.RemoveAffectAll(); if (_playerList[idx].acotrInfluenceContainer != null) _playerList[idx].acotrInfluenceContainer.RemoveAllToPool(); } }
    private void Reset_Skill_CoolTime_Player() { for (int idx = 0, max = _playerList.Count; idx < max; ++idx) if (_playerList[idx].IsValidActor()) _playerList[idx].actorSkill.Reset_Skill_CoolTime_Player(); }
    #endregion

    #region Set first attack cool time for all actors.
    /// <summary>
    /// Sorts each team separately by SkillTargetComparer.GetRatioHasteDesc and staggers their first
    /// attacks from 1.6 s in 0.2 s steps, so three valid actors get 1.6, 1.8 and 2.0 on each team.
    /// One temporary list is reused for both teams.
    /// </summary>
    private void SetFirstAttackCoolTime()
    {
        List<Actor> actorList = new List<Actor>();

        SetFirstAttackCoolTime(_playerList, actorList);
        SetFirstAttackCoolTime(_enemyList, actorList);

        actorList = null;
    }
    private void SetFirstAttackCoolTime(List<Actor> ori_list, List<Actor> tmp_list)
    {
        if (null != tmp_list)
        {
            tmp_list.Clear();
            int max = ori_list.Count;
            for (int i = 0; i < max; i++)
                if (ori_list[i].IsValidActor()) tmp_list.Add(ori_list[i]);

            tmp_list.Sort(SkillTargetComparer.GetRatioHasteDesc());
            float acc_time = 1.6F;
            max = tmp_list.Count;
            for (int i = 0; i < max; i++)
            {
                tmp_list[i].actorAttack.SetFirstAttackCoolTime(acc_time);
                acc_time += 0.2F;
            }
        }
    }
    #endregion

    /// <summary>
    /// Pause, resume and the tutorial variants call this so that each valid actor re-checks its
    /// skill state.
    /// </summary>
    private void Refresh_ActiveSkillState()
    {
        int max = _playerList.Count;
        for (int i = 0; i < max; ++i) if (_playerList[i].IsValidActor()) _playerList[i].actorSkill.CheckSkillState();
        max = _enemyList.Count;
        for (int i = 0; i < max; ++i) if (_enemyList[i].IsValidActor()) _enemyList[i].actorSkill.CheckSkillState();
    }

    #region Setting leader skill with team properties.
    /// <summary>
    /// Covers every actor of the team, valid or not, and re-initialises default status with the
    /// current HP passed in.
    /// </summary>
    private void ApplyLeaderSkill(ActorType _actor_type)
    {
        List<Actor> actorList = GetActorList(_actor_type);
        if (null != actorList)
        {
            for (int i = 0, max = actorList.Count; i < max; ++i)
            {
                actorList[i].actorAbility.RefreshLeaderPassiveSkill(_actor_type);
                actorList[i].actorStatus.InitDefaultStatus(actorList[i].actorStatus.GetCurHP());
            }
        }
    }
    #endregion

    #region Fire all battle proc passive skill
    /// <summary>
    /// Fires the StartBattle passive proc with no target for each valid actor of both teams.
    /// </summary>
    protected void FireStartBattlePassiveProc()
    {
        int max = _playerList.Count;
        for (int idx = 0; idx < max; ++idx) 
            if (_playerList[idx].IsValidActor()) _playerList[idx].actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StartBattle, null, false, false);
        max = _enemyList.Count;
        for (int idx = 0; idx < max; ++idx) 
            if (_enemyList[idx].IsValidActor()) _enemyList[idx].actorSkill.FirePassiveProcSkill(GDE_PassiveProcType.StartBattle, null, false, false);
    }
    #endregion

    #region Team Energy methods.
    private float _player_energy;
    private float _enemy_energy;

    private void SetZeroEnergy() { _player_energy = _enemy_energy = 0.0f; }
    public float Player_Energy
    {
        get { return _player_energy; }
        // Clamps to the range 0 to GameDB.TeamMaxEnergy and fires only when the raw value differs
        // from the stored one. Example: with a max of 100, stored 100 and a set of 120, the value
        // stays 100 and the event still fires with 100.
        set
        {
            if (_player_energy != value)
            {
                _player_energy = ExtendMath.Clamp(value, 0.0f, (float)GameDB.TeamMaxEnergy);
                if (null != eventChangedTeamEnergy) eventChangedTeamEnergy(ActorType.Player, _player_energy);
            }
        }
    }
    public float Enemy_Energy
    {
        get { return _enemy_energy; }
        set
        {
            if (_enemy_energy != value)
            {
                _enemy_energy = ExtendMath.Clamp(value, 0.0f, (float)GameDB.TeamMaxEnergy);
                if (null != eventChangedTeamEnergy) eventChangedTeamEnergy(ActorType.Enemy, _enemy_energy);
            }
        }
    }
    /// <summary>
    /// Any actor that is not a player reads the enemy energy.
    /// </summary>
    public float GetTeamEnergy(Actor actor)
    {
        if (null != actor)
        {
            if (actor.actorType == ActorType.Player) return _player_energy;
            else return _enemy_energy;
        }
        return 0.0f;
    }
    /// <summary>
    /// Goes through the property, so clamping and the event apply: energy 30 with a cost of 50
    /// becomes 0.
    /// </summary>
    public void DecreaseTeamEnergy_For_UseActiveSkill(Actor useActor)
    {
        if (null != useActor)
        {
            if (useActor.actorType == ActorType.Player) Player_Energy -= GameDB.ActiveSkillEnergyCost;
            else Enemy_Energy -= GameDB.ActiveSkillEnergyCost;
        }
	}
    #endregion

    /// <summary>
    /// For each valid player, the HP regen is shown as a heal and added, and the actor's own energy
    /// (not the team's) is increased.
    /// </summary>
    private void Process_Regen_EnergyAndHP_Player()
    {
        for (int idx = 0, max = _playerList.Count; idx < max; ++idx)
        {
            if (_playerList[idx].IsValidActor())
            {
                int hpRegenerationValue = GameCalculation.GetHPRegen_NextState(_playerList[idx]);
                _playerList[idx].actorStatus.PrintInfluence(HitType.Heal, hpRegenerationValue);
                _playerList[idx].actorStatus.IncreaseCurrentHP(hpRegenerationValue);

                _playerList[idx].actorStatus.IncreaseEnergy(GameCalculation.GetEnergyRegen_NextStage(_playerList[idx]));
            }
        }
    }
    
    /// <summary>
    /// Goes through the property, so the event fires if the energy was not already 0.
    /// </summary>
    private void Reset_Enemy_TeamEnergy() { Enemy_Energy = 0.0f; }
    #endregion
}
