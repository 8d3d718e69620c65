using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public abstract partial class BattleUI : MonoBehaviour
{
    public Text                 battleLimitTimeText;                // 전투 제한 시간 텍스트.

    public BattleSkillSlotGroupController skillSlotController;      // 전투 스킬 슬롯 제어 컨트롤러.

    public MacroActorInfo SkillMacroActorInfo;

    public UIControl_BattleResultWindow battleResultWindow;                     // 전투 결과 창.
    public List<BattleSkillSlot> ActiveSkillSlotList = new List<BattleSkillSlot>();   // 주인공 스킬 슬롯.
    public List<BattleSkillSlot> companion_SkillList = new List<BattleSkillSlot>();   // 동료 스킬 슬롯.
    
    private BattleStage _battleStage = null;

    private bool _initialize = false;

    /// <summary>
    /// 초기화 시 호출되는 함수입니다.
    /// </summary>
    protected abstract void Init();

    /// <summary>
    /// 해제 시 호출되는 함수입니다.
    /// </summary>
    protected abstract void Release();

    /// <summary>
    /// 전투 스테이지 : 배틀 스테에지 데이터.
    /// </summary>
    public BattleStage battleStage { get { return _battleStage; } }

    /// <summary>
    /// 전투 종료 시 숨김 여부를 체크합니다. (true : 숨김, false : 유지.)
    /// </summary>
    /// <returns></returns>
    protected virtual bool IsHideAfterBattle() { return true; }

    /// <summary>
    /// 다시 초기화합니다.
    /// </summary>
    protected virtual void ReInit() {}

    /// <summary>
    /// 필드 단계 텍스트를 설정합니다.
    /// </summary>
    /// <param name="_field_step_text">필드 단계 텍스트.</param>
    /// <param name="_cur_field_index">현재 필드 인덱스.</param>
    /// <param name="_max_field_count">최대 필드 수.</param>
    public static void SetFieldStep(Text _field_step_text, int _cur_field_index, int _max_field_count)
    {
        if (null != _field_step_text)
        {
            // A single-field stage hides the step text.
            if (_max_field_count > 1)
            {
                _field_step_text.enabled = true;

                // Index is zero-based; with 3 fields, index 1 shows "2/3", and out-of-range values
                // are clamped into 1..3.
                _field_step_text.text = GetFieldStepText(_cur_field_index, _max_field_count); ;
            }
            else
            {
                _field_step_text.enabled = false;
            }
        }
    }

    public static string GetFieldStepText(int _cur_field_index, int _max_field_count)
    {
        // Clamping keeps index -1 at "1/N" and index N or above at "N/N".
        return ExtendMath.Clamp(_cur_field_index + 1, 1, _max_field_count) + "/" + _max_field_count;
    }

    /// <summary>
    /// 전투 스테이지와 연결합니다. UI가 활성화되기 전에 호출해야 Init에서 스테이지를 사용할 수 있습니다.
    /// </summary>
    /// <param name="_battle_stage">전투 스테이지.</param>
    public void InitBattleUI(BattleStage _battle_stage)
    {
        _battleStage = _battle_stage;
        _battleStage.CurBattleUI = this;

        AcquiringEnergy acquiringEnergy = GetComponentInChildren<AcquiringEnergy>(true);   // 에너지볼을 거두는 곳.
        if (null != acquiringEnergy)
        {
            acquiringEnergy.InitSkillConteroller(skillSlotController);
        }

        _battleStage.eventChangedBattleLimitTime += SetBattleLimitTime;
        _battleStage.eventReflashPlayerTeam += OnReflashSkillSlotList;
        _battleStage.eventChangeSkillSlot += OnChangeSkillSlot;

        BattleHandle.eventContinueBattle += OnContinueBattle;
        BattleHandle.eventFinishBattle += NotifyBattleFinish;
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
        UIMgr.eventClosedSubWindow += OnCloseSubWindow;
    }

    // 전투 중 하위 창이 열리면 전투를 멈추고, 닫히면 다시 진행합니다.
    private void OnOpenSubWindow(SubWindowType _type)
    {
        if (null != _battleStage)
        {
            _battleStage.PauseBattle();
        }
    }

    private void OnCloseSubWindow(SubWindowType _type)
    {
        // 전투가 끝난 뒤 열린 창(결과 창 등)이 닫혀도 전투를 다시 진행하지 않습니다.
        if (null != _battleStage && null != BattleHandle.GetCurrentBattleHandler<BattleHandle>() && BattleHandle.GetCurrentBattleHandler<BattleHandle>().isPlayStarted)
        {
            _battleStage.ResumeBattle();
        }
    }

    // 컴포넌트가 제거될 때 호출됩니다.
    private void OnDestroy()
    {
        // Handlers are removed on destroy as well, since static events would otherwise keep this
        // destroyed UI referenced.
        if (null != skillSlotController)
        {
            skillSlotController.Release();
        }

        if (null != _battleStage)
        {
            _battleStage.eventChangedBattleLimitTime -= SetBattleLimitTime;
            _battleStage.eventReflashPlayerTeam -= OnReflashSkillSlotList;
            _battleStage.eventChangeSkillSlot -= OnChangeSkillSlot;
            // Clears the stage's back-reference so it does not keep pointing at a destroyed UI.
            _battleStage.CurBattleUI = null;

            _battleStage = null;
        }

        BattleHandle.eventContinueBattle -= OnContinueBattle;
        BattleHandle.eventFinishBattle -= NotifyBattleFinish;
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
        UIMgr.eventClosedSubWindow -= OnCloseSubWindow;
    }

    /// <summary>
    /// _initialize pairs each Init with exactly one Release across repeated enable and disable.
    /// </summary>
    private void OnEnable()
    {        
        if (_initialize == false)
        {
            _initialize = true;

            Init();
        }
    }

    private void OnDisable()
    {
        if (_initialize)
        {
            _initialize = false;

            Release();
        }
    }

    /// <summary>
    /// 전투 제한 시간을 설정합니다.
    /// </summary>
    /// <param name="_limit_time">제한 시간.</param>
    protected void SetBattleLimitTime(int _limit_time)
    {
        // Seconds are shown as mm:ss, so 125 becomes "02:05"; minutes above 99 print more digits.
        if (null != battleLimitTimeText)
        {
            // 초로 계산된 시간을 분, 초로 계산합니다.
            int min = (int)(_limit_time / 60);
            int second = (_limit_time % 60);

            battleLimitTimeText.text = min.ToString("00") + ":" + second.ToString("00");
        }
    }

    // 전투 종료를 알립니다.
    private void NotifyBattleFinish(BattleFinishType _finish_type)
    {
        if (null != transform.parent)
        {
            if (_finish_type == BattleFinishType.Cancel)
            {
                BattleAutoButton autoButton = transform.parent.GetComponentInChildren<BattleAutoButton>();
                if (null != autoButton)
                {
                    autoButton.StopAni();
                }
            }
        }

        // Subclasses can override IsHideAfterBattle to keep the UI shown; OnContinueBattle uses
        // the same check to show it again.
        if (IsHideAfterBattle())
        {
            gameObject.SetActive(false);
        }
    }

    private void OnContinueBattle()
    {
        if (IsHideAfterBattle())
        {
            gameObject.SetActive(true);
        }
    }

    protected void OnReflashSkillSlotList()
    {
        if (null != skillSlotController)
        {
            skillSlotController.Init(_battleStage);
        }

        if (null != SkillMacroActorInfo)                        // 스킬 매크로 제어자를 초기화 합니다.         
        {
            // Needs _battleStage to be set, because the stage is used here without a null check.
            List<Actor> actors = _battleStage.GetActorList(ActorType.Player);
            if (null != actors)
            {
                SkillMacroActorInfo.Init(actors);
            }                
        }
    }

    private void OnChangeSkillSlot(int _slot_index, Actor _actor)
    {
        if (null != skillSlotController)
        {
            skillSlotController.SetActorSkillSlot(_slot_index, _actor);
        }

        if (null != SkillMacroActorInfo)                        // 스킬 매크로 제어자를 설정 합니다. 
        {
            SkillMacroActorInfo.SetActorMacroSlot(_slot_index, _actor);
        }
    }
}
