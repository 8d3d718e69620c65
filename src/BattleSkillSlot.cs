/*
 * Drives one hero's skill slot in the battle HUD. InitSlot binds an Actor, subscribes handlers to
 * its event handle and sets the HP, class and special-action visuals. From then on, the handlers
 * keep the HP bar, cooling gauge, ready count, animator state, counter icon and crowd-control
 * icons in sync. Clear, or the actor's death, unsubscribes the handlers and resets the slot. An
 * upward drag longer than CANCEL_SIZE, routed through SpecialSkillUIController, fires the active
 * skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Battle Scene Script
/// - skill slot component
/// </summary>
public partial class BattleSkillSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Minimum vertical pointer travel for a release to count as a fire. A shorter drag, or any
    /// downward one, cancels.
    /// </summary>
    const float CANCEL_SIZE = 25.0f;

    public Image actorImage;
    public Image skillImage;
    public Image skillCoolingImage;
    public Image hpBarImage;
    public ActorClassUI actorClassUI;
    public Button skillButton;
    public Animator _animSpecialSkill;
    public Text _readyAttackCount;
    public Image _counterImage;

    public BattleSkillSlotIcon aniSlotObject;

    GrayUI _grayUI;
    Actor _owner;
    /// <summary>
    /// Set when the active skill's stack gauge is full. Combined with _isUsableSkillState, it
    /// drives the animator's "active" bool in UpdateActivateSkill.
    /// </summary>
    bool _isActiveSkillSlot;
    bool _isUsableSkillState;
    bool _isUsableSpecialSkillState;
    bool _isUsableCounterSkillState;
    Animator _animSkillSlot;
    /// <summary>
    /// Running cooling-gauge tween, or null. A new one is started only after the old one has been
    /// stopped, so at most one runs.
    /// </summary>
    IEnumerator _skillCollingProcess;

    CanvasGroup _canvas_group;
    /// <summary>
    /// Latches true during a drag once the CanvasGroup stops blocking raycasts. While it is set,
    /// OnBeginDrag starts no new drag, and OnEndDrag resets it.
    /// </summary>
    bool isMoved = false;
    bool _isDraggingSpecialSkill = false;

    /// <summary>
    /// Start and target fill of the cooling image. The tween moves the fill from start to goal, and
    /// a later stack change compares the new goal against the start.
    /// </summary>
    float _startCoolingValue = 1;
    float _goalCoolingValue = 1;
    bool _haveSpecialSkill;
    Actor _counterSkillTarget;
    Vector2 _dragStartPos = new Vector2();
    Tutorial _tutorial;
    public List<ActorAbilityIcon> actorAffectObjectList;
    List<Affect> _affectList = new List<Affect>();

    public event Action eventFireSkill;
    public event Action eventDragStart;

    public Actor CurActor
    {
        get { return _owner; }
        set { _owner = value; }
    }

    void Awake()
    {
        useGUILayout = false;

        _grayUI = GetComponent<GrayUI>();
        _animSkillSlot = GetComponent<Animator>();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Detaches the slot from its actor and resets visuals and flags. ClearEventFunc must run
    /// before _owner is nulled because it unsubscribes through the owner's event handle.
    /// </summary>
    public void Clear()
    {
        UnloadSlotImage();
        SetReadyAttackCount(0);

        ClearEventFunc();
        ClearAffectIcon();

        if (null != aniSlotObject)
            aniSlotObject.Clear();

        if (null != _animSkillSlot && _animSkillSlot.gameObject.activeInHierarchy)
            _animSkillSlot.SetBool("active", false);

        _owner = null;
        _haveSpecialSkill = false;
        _isActiveSkillSlot = false;
        _isUsableSkillState = false;
        _isUsableSpecialSkillState = false;
        _isUsableCounterSkillState = false;
    }

    /// <summary>
    /// Each of these eight subscriptions is mirrored in ClearEventFunc. Adding one here without
    /// removing it there would leave a cleared slot receiving this actor's events.
    /// </summary>
    void InitEventFunc()
    {
        if (null != _owner && null != _owner.eventHandle)
        {
            _owner.eventHandle.eventDie += OnActorDie;
            _owner.eventHandle.eventChangedHP += OnChangedHP;
            _owner.eventHandle.eventActiveSkillFire += OnActiveSkillFire;
            _owner.eventHandle.eventChangeCanuseActiveSkill += OnChangeCanuseActiveSkill;
            _owner.eventHandle.eventChangedSkillStack += OnChangedSkillStack;
            _owner.eventHandle.eventChangedSpecialSkillTarget += OnChangeSpecialSkillTarget;
            _owner.eventHandle.eventChangeCanuseCounterSkill += OnChangedCounterSkillState;
            _owner.eventHandle.eventChangedSkillAffect += OnChangedAffect;            
        }
    }

    void ClearEventFunc()
    {
        if (null != _owner && null != _owner.eventHandle)
        {
            _owner.eventHandle.eventDie         -= OnActorDie;
            _owner.eventHandle.eventChangedHP   -= OnChangedHP;
            _owner.eventHandle.eventActiveSkillFire -= OnActiveSkillFire;
            _owner.eventHandle.eventChangeCanuseActiveSkill -= OnChangeCanuseActiveSkill;
            _owner.eventHandle.eventChangedSkillStack -= OnChangedSkillStack;
            _owner.eventHandle.eventChangedSpecialSkillTarget -= OnChangeSpecialSkillTarget;
            _owner.eventHandle.eventChangeCanuseCounterSkill -= OnChangedCounterSkillState;
            _owner.eventHandle.eventChangedSkillAffect -= OnChangedAffect;
        }
    }

    /// <summary>
    /// Handles only this slot's own actor, and only once isDie is set. It unsubscribes first,
    /// empties the HP bar, count and cooling fill, grays the slot and ends any special-skill drag
    /// this slot started. It then drops the owner, so later drags see no actor.
    /// </summary>
    void OnActorDie(Actor owner)
    {
        if (_owner != owner)
            return;

        if (_owner.isDie)
        {
            ClearEventFunc();

            // Passing 0 for maxHP takes the guarded branch of OnChangedHP, which leaves the ratio
            // at 0 and empties the bar.
            OnChangedHP(_owner, 0, 0);
            SetReadyAttackCount(0);
            _isActiveSkillSlot = false;
            _isUsableSkillState = false;
            _isUsableCounterSkillState = false;

            // This runs while _owner is still set, because UpdateActivateSkill reads
            // _owner.IsFillTeamEnergy.
            UpdateActivateSkill();

            if (null != _skillCollingProcess)
            {
                // StopAllCoroutines stops every coroutine on this behaviour, not only the cooling
                // tween.
                StopAllCoroutines();
                _skillCollingProcess = null;
            }

            if (null != skillCoolingImage)
                skillCoolingImage.fillAmount = 0.0f;

            if (null != _grayUI)
                _grayUI.SetGrayMaterial(true);

            if (_isDraggingSpecialSkill && SpecialSkillUIController.Instance.IsActivated)
                SpecialSkillUIController.Instance.EndSpecialSkill();
            _isDraggingSpecialSkill = false;

            ClearAffectIcon();

            if (null != aniSlotObject)
                aniSlotObject.StopAni();

            _owner = null;
        }
    }

    /// <summary>
    /// Example: curHP 30 and maxHP 120 give a fill of 0.25. A maxHP of 0 or less keeps the ratio at
    /// 0 instead of dividing.
    /// </summary>
    void OnChangedHP(Actor owner, int curHP, int maxHP)
    {
        if (_owner != owner)
            return;

        if (null != hpBarImage)
        {
            float ratio = 0f;

            if (maxHP > 0)
                ratio = (float)curHP / (float)maxHP;

            hpBarImage.fillAmount = ExtendMath.Clamp01(ratio);
        }
    }

    /// <summary>
    /// Tweens the cooling fill from its current value to _goalCoolingValue. It uses unscaled time,
    /// so it keeps moving while the time scale is 0. The factor grows by 5 per second, so a tween
    /// lasts about 0.2 seconds.
    /// </summary>
    IEnumerator Process_SkillCooling()
    {
        _startCoolingValue = skillCoolingImage.fillAmount;
        float factor = 0.0f;

        while (factor < 1.0f)
        {
            yield return null;

            factor += Time.unscaledDeltaTime * 5f;

            float curValue = ExtendMath.Lerp(_startCoolingValue, _goalCoolingValue, factor);
            skillCoolingImage.fillAmount = ExtendMath.Clamp01(curValue);
        }

        // Storing the goal as the new start lets the next stack change compare against where the
        // gauge actually ended.
        _startCoolingValue = _goalCoolingValue;
        _skillCollingProcess = null;
    }

    void OnActiveSkillFire(Actor owner)
    {
        if (_owner != owner)
            return;

        // UI effect
        if (null != _animSkillSlot)
        {
            _animSkillSlot.SetTrigger("fire");
        }
    }

    /// <summary>
    /// Only a real change of the usable flag triggers UpdateActivateSkill.
    /// </summary>
    void OnChangeCanuseActiveSkill(bool isOn)
    {
        if (_isUsableSkillState != isOn)
        {
            _isUsableSkillState = isOn;
            UpdateActivateSkill();
        }
    }

    /// <summary>
    /// Turns a stack change into the cooling fill, the remaining-count text and the slot's active
    /// state. The fill shows what is still missing, computed as 1 - curr/max.
    /// </summary>
    void OnChangedSkillStack(GDS_ClientDefine.GDS_Skill skill_script, int curr, int max)
    {
        // Unity's overloaded equality makes this true for a destroyed component whose handler is
        // still subscribed, so the method returns early in that case.
        if (null == this)
        {
            if (Debug.isDebugBuild)
                Debug.LogError("BattleSkillSlot::OnChangedSkillStack() this is null");
            return;
        }
        if (null == gameObject)
        {
            if (Debug.isDebugBuild)
                Debug.LogError("BattleSkillSlot::OnChangedSkillStack() gameObject is null");
            return;
        }
        if (false == gameObject.activeInHierarchy) return;
        if (null == skillCoolingImage || null == skill_script) return;

        if (_owner.curState == ActorStateType.SpecialSkill)
            return;

        // Stack events from any non-active skill are replaced with the active skill's own curr and
        // max, so the gauge follows the active skill.
        if (skill_script.SkillType != GDE_SkillType.Active)
        {
            if (_owner.actorSkill.ActiveSkill == null)
                return;

            curr = _owner.actorSkill.ActiveSkill.CurrStack;
            max = _owner.actorSkill.ActiveSkill.MaxStack;
        }

        float gaugeValue = 0f;
        // Example: curr 2 and max 4 give 0.5, so the goal fill is 0.5. A max of 0 or less counts
        // as full, with a goal of 0.
        if (max <= 0)
            gaugeValue = 1.0f;
        else
            gaugeValue = (float)curr / (float)max;

        _goalCoolingValue = 1 - ExtendMath.Clamp01(gaugeValue);

        // A falling goal (the gauge filling up) is animated by restarting the tween from the
        // current fill. A rising or equal goal snaps at once and cancels any running tween.
        if (_startCoolingValue > _goalCoolingValue)
        {
            if (null == _skillCollingProcess)
            {
                _skillCollingProcess = Process_SkillCooling();
                StartCoroutine(_skillCollingProcess);
            }
            else
            {
                StopCoroutine(_skillCollingProcess);
                _skillCollingProcess = null;
                _skillCollingProcess = Process_SkillCooling();
                StartCoroutine(_skillCollingProcess);
            }
        }
        else
        {
            if (null != _skillCollingProcess)
            {
                StopCoroutine(_skillCollingProcess);
                _skillCollingProcess = null;
            }

            _startCoolingValue = _goalCoolingValue;
            skillCoolingImage.fillAmount = _startCoolingValue;
        }

        // Example: curr 1 of max 3 shows "2". When curr reaches max, the value is zero or negative
        // and the text is hidden.
        SetReadyAttackCount(max - curr);

        // The slot becomes active only when curr is at least max, or when max is 0 or less.
        SetActivateSkillSlot(gaugeValue >= 1.0f);
    }

    void OnChangeSpecialSkillTarget(Actor target)
    {
        SpecialSkillUIController.Instance.ChangeSpecialSkillTarget(target);
    }

    void SetActivateSkillSlot(bool isOn)
    {
        if (_isActiveSkillSlot != isOn)
        {
            _isActiveSkillSlot = isOn;
            UpdateActivateSkill();
        }
    }

    /// <summary>
    /// The enabled flag is assigned only on change, and the text is written only while it is shown.
    /// </summary>
    void SetReadyAttackCount(int _value)
    {
        if (null != _readyAttackCount)
        {
            bool isActiveText = (_value > 0);

            if (_readyAttackCount.enabled != isActiveText)
                _readyAttackCount.enabled = isActiveText;

            if (isActiveText)
                _readyAttackCount.text = _value.ToString();
        }
    }

    /// <summary>
    /// The animator's "active" bool needs both full stacks and the usable flag. The counter icon
    /// shows only when the slot is active, the team energy is full and a counter skill is usable.
    /// This method expects _owner to be set.
    /// </summary>
    void UpdateActivateSkill()
    {
        bool activeFlag = ( _isActiveSkillSlot && _isUsableSkillState);
        if (null != _animSkillSlot && _animSkillSlot.GetBool("active") != activeFlag)
            _animSkillSlot.SetBool("active", activeFlag);

        bool isActiveSpecialIcon = (_isActiveSkillSlot && _owner.IsFillTeamEnergy);

        if( null != _counterImage)
        {
            if (isActiveSpecialIcon)
            {
                _counterImage.gameObject.SetActive(_isUsableCounterSkillState);
            }
            else
            {
                _counterImage.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The target is stored on every call, but visuals change only when usability flips. A null
    /// target hides the counter icon directly instead of going through UpdateActivateSkill.
    /// </summary>
    void OnChangedCounterSkillState(bool bUse, Actor target)
    {
        _counterSkillTarget = target;
        if (_isUsableCounterSkillState != bUse)
        {
            _isUsableCounterSkillState = bUse;
            if( null == _counterSkillTarget)
            {
                _counterImage.gameObject.SetActive(false);
            }
            else
            {
                UpdateActivateSkill(); 
            }
        }
    }

    /// <summary>
    /// A drag starts special-skill targeting only when time is running, no earlier drag has moved
    /// the slot, the skill is usable and the controller is idle. The start position is kept for the
    /// cancel test in OnDrag and OnEndDrag.
    /// </summary>
    public void OnBeginDrag(PointerEventData _eventData)
    {
		if (_isPause)
			return;

		if (false == isMoved && _isUsableSkillState)
        {
            if (false == SpecialSkillUIController.Instance.IsActivated)
            {
                _dragStartPos = _eventData.position;
                SpecialSkillUIController.Instance.BeginSpecialSkill(_owner, _eventData.position);
                _isDraggingSpecialSkill = true;
                // The drag-start event is raised only when a tutorial is attached and a listener
                // exists.
                if (null != _tutorial && null != eventDragStart)
                    eventDragStart();
            }
        }
    }

    public void OnDrag(PointerEventData _eventData)
    {
        if (SpecialSkillUIController.Instance.IsActivated)
        {
            try
            {
                // Once set, isMoved stays true until OnEndDrag, even if raycast blocking returns.
                if (false == isMoved && null != _canvas_group)
                    isMoved = !_canvas_group.blocksRaycasts;

                if (_owner.IsValidActor())
                {
                    SpecialSkillUIController.Instance.UpdateDrag(_eventData.position);
                }

                float fDeltaY = Mathf.Abs(_dragStartPos.y - _eventData.position.y);
                // Cancel unless the pointer is more than CANCEL_SIZE above the start. Example:
                // start y 100 and current y 130 give a delta of 30 upward, so no cancel. A current
                // y of 120 (delta 20) or 60 (downward) cancels.
                bool bCancel = (fDeltaY <= CANCEL_SIZE) ? true : !(_dragStartPos.y < _eventData.position.y) ? true : false;

                SpecialSkillUIController.Instance.SetHideEffect(bCancel);
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Fires only if the controller reports that an active special skill was ended and the release
    /// is more than CANCEL_SIZE above the start, which matches the cancel rule in OnDrag. Both drag
    /// flags reset on every release.
    /// </summary>
    public void OnEndDrag(PointerEventData _eventData)
    {
        if (SpecialSkillUIController.Instance.EndSpecialSkill())
        {
            var dt = Mathf.Abs(_dragStartPos.y - _eventData.position.y);
            if (dt > CANCEL_SIZE)
            {
                if (_dragStartPos.y < _eventData.position.y)
                {
                    OnFire_Targeting_ActiveSkill();
                    if (null != _tutorial && null != eventFireSkill)
                        eventFireSkill();
                }
            }
        }

        isMoved = false;
        _isDraggingSpecialSkill = false;
    }

    /// <summary>
    /// Firing needs a live owner and full team energy, and otherwise does nothing. OnEndDrag calls
    /// it, and it is also public.
    /// </summary>
    public void OnFire_Targeting_ActiveSkill()
    {
        if (null != _owner && _owner.IsValidActor() && _owner.IsFillTeamEnergy)
        {
            _owner.actorSkill.FireActiveSkill();
        }
    }

    /// <summary>
    /// Acts only when both sprites are assigned. It shows the skill image while the owner is in the
    /// SpecialSkill state and the actor portrait otherwise.
    /// </summary>
    void UpdateSlotImage()
    {
        if (null != skillImage.sprite && null != actorImage.sprite)
        {
            if (null != _owner && _owner.curState == ActorStateType.SpecialSkill)
            {
                skillImage.gameObject.SetActive(true);
                actorImage.gameObject.SetActive(false);
            }
            else
            {
                skillImage.gameObject.SetActive(false);
                actorImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Forces the animator's "active" bool on, bypassing the gauge and usable flags. The next
    /// UpdateActivateSkill call whose computed flag differs overwrites it.
    /// </summary>
    public void TutorialSkillActive()
    {
        if(null != _animSkillSlot)
        {
            _animSkillSlot.SetBool("active", true);
        }
    }

    public void DragSkillEffect(bool _isOn)
    {
        if(null != _animSpecialSkill)
        {
            if (_isOn)
                _animSpecialSkill.SetTrigger("PlayAni");
            else
                _animSpecialSkill.SetTrigger("StopAni");
        }
    }

    public void HpBarHide()
    {
        if(null != hpBarImage)
        {
            // Hides the parent of the HP bar image, so everything grouped under that parent is
            // hidden with it.
            hpBarImage.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the list of skill-blocking affects and maps them in order onto the icon pool. Icon
    /// i shows _affectList[i], surplus icons stay hidden, and surplus affects get no icon. Example:
    /// 4 icons and 2 affects show icons 0 and 1.
    /// </summary>
    void OnChangedAffect(GDS_ClientDefine.GDS_SkillAffect _affect_script, uint affectSerialId, bool _is_added)
    {
        if (_affect_script == null)
            return;

        RefreshAffectList();

        if(actorAffectObjectList != null && actorAffectObjectList.Count > 0)
        {
            int _iconCount = actorAffectObjectList.Count;
            for(int i= 0;i< _iconCount; i++)
            {
                ActorAbilityIcon abilityIcon = actorAffectObjectList[i];
                if (abilityIcon != null)
                {
                    abilityIcon.Clear();
                    abilityIcon.gameObject.SetActive(false);

                    if((_affectList != null) && (i <= _affectList.Count -1))
                    {
                        abilityIcon.gameObject.SetActive(true);
                        abilityIcon.Init(_affectList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true for the eight crowd-control types and for Taunt. These are the only conditions
    /// RefreshAffectList keeps for display.
    /// </summary>
    bool HasDontSkillCondition(GDE_ConditionType _type)
    {
        switch (_type)
        {
            case GDE_ConditionType.CC_Stun:
            case GDE_ConditionType.CC_Airborne:
            case GDE_ConditionType.CC_Silence:
            case GDE_ConditionType.CC_Sleep:
            case GDE_ConditionType.CC_Charm:
            case GDE_ConditionType.CC_Polymorph:
            case GDE_ConditionType.CC_Stone:
            case GDE_ConditionType.CC_Freezing:
                return true;
            case GDE_ConditionType.Taunt:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Keeps only live affects whose condition passes HasDontSkillCondition, in the owner's order.
    /// With no owner, the previous list is left unchanged.
    /// </summary>
    void RefreshAffectList()
    {
        if (_owner != null)
        {
            _affectList.Clear();

            var ownerAffectList = _owner.actorAffect.affectList;
            if (ownerAffectList != null && ownerAffectList.Count > 0)
            {
                var ownerAffectCount = ownerAffectList.Count;
                for (int i = 0; i < ownerAffectCount; i++)
                {
                    Affect affect = ownerAffectList[i];
                    if ((null != affect) && affect.IsAlive() && HasDontSkillCondition(affect.affect_script.AffectConditionType))
                    {
                        _affectList.Add(affect);
                    }
                }
            }
        }
    }

    void ClearAffectIcon()
    {
        if (actorAffectObjectList != null && actorAffectObjectList.Count > 0)
        {
            int _iconCount = actorAffectObjectList.Count;
            for (int i = 0; i < _iconCount; i++)
            {
                ActorAbilityIcon abilityIcon = actorAffectObjectList[i];
                if (abilityIcon != null)
                {
                    abilityIcon.Clear();
                    abilityIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 일시정지(시간 배율 0) 중에는 끌기를 시작하지 않는다.
    /// </summary>
    bool _isPause
    {
        get { return (Time.deltaTime == 0.0f); }
    }

    /// <summary>
    /// 슬롯에 영웅을 붙인다: 이벤트 연결, 체력, 클래스, 특수 스킬 아이콘, 쿨타임 초기화.
    /// </summary>
    public void InitSlot(Actor actor)
    {
        Clear();

        if (null != _grayUI)
            _grayUI.SetGrayMaterial(false);

        if (null == actor)
            return;

        _owner = actor;
        InitEventFunc();

        // The subscribed HP handler only sees later changes, so the bar is set once here from the
        // current status.
        OnChangedHP(_owner, _owner.actorStatus.GetCurHP(), _owner.actorStatus.GetMaxHP());

        if (null != actorClassUI)
            actorClassUI.SetClassImage(_owner.actorScript.ClassType, _owner.actorScript.ElementType);

        if (null == _canvas_group)
            _canvas_group = GetComponent<CanvasGroup>();

        // This records only whether the list exists, so an empty list still counts as having a
        // special skill.
        _haveSpecialSkill = (null != _owner.actorSkill.special_action_list);

        if (null != aniSlotObject)
            aniSlotObject.SetSkillData(_owner, _owner.actorSkill.special_action_list);

        if (null != skillCoolingImage)
            skillCoolingImage.fillAmount = 0.0f;
    }

    void UnloadSlotImage()
    {
        if (null != actorImage)
            actorImage.sprite = null;
        if (null != skillImage)
            skillImage.sprite = null;
    }
}
