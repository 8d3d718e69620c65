/*
 * Drives one actor's slot in the battle UI. InitSlot binds an Actor, subscribes to its die and
 * HP-change events, and draws the HP bar, class icon and special-skill slot. Clear undoes all of
 * that and drops the actor. HP updates arrive through OnChangedHP, and OnActorDie greys the slot,
 * stops its coroutines, empties the bar and icons and releases the actor. Both handlers ignore
 * events from any actor other than the bound one. Clear runs at the start of InitSlot and in
 * OnDestroy, so handlers are removed before the slot is rebound or destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class BattleSlot : MonoBehaviour
{
    [SerializeField]
    public Image actorImage = null;
    [SerializeField]
    public Image skillImage = null;
    [SerializeField]
    public Image skillCoolingImage = null;
    [SerializeField]
    public Image hpBarImage = null;
    [SerializeField]
    public ActorClassUI actorClassUI = null;
    [SerializeField]
    public Text _readyAttackCount = null;
    [SerializeField]
    public BattleSkillSlotIcon aniSlotObject;
    [SerializeField]
    public List<ActorAbilityIcon> actorAffectObjectList = new List<ActorAbilityIcon>();

    const float CANCEL_SIZE = 25.0f;                    // 를 넘어가면 드래그 (스킬 시전 취소)

    GrayUI _grayUI = null;

    /// <summary>
    /// Bound actor. It is null before InitSlot, after Clear and after the actor dies, and every
    /// event handler compares against it before acting.
    /// </summary>
    Actor _owner = null;

    bool _isActiveSkillSlot = false;

    float _startCoolingValue = 1.0f;
    float _goalCoolingValue = 1.0f;

    Animator            _animSkillSlot = null;
    IEnumerator         _skillCollingProcess = null;

    CanvasGroup _canvas_group = null;

    List<Affect> _affectList = new List<Affect>();

    bool isMoved = false;

    bool _haveSpecialSkill = false;

    Actor _counterSkillTarget = null;

    Vector2 _dragStartPos = Vector2.zero;
    public Actor CurActor
    {
        set { _owner = value; }
        get { return _owner; }
    }
    /// <summary>
    /// A frame with zero delta time counts as paused, which is what Unity reports while
    /// Time.timeScale is 0.
    /// </summary>
    bool _isPause
    {
        get { return (Time.deltaTime == 0.0f) ? true : false; }
    }

    void OnDestroy()
    {
        Clear();
    }

    public void InitSlot(Actor actor)
    {
        // Clear runs first so that handlers registered on a previously bound actor are removed
        // before _owner is replaced.
        Clear();

        // Undoes the grey material that OnActorDie applies, so a reused slot looks alive again.
        if (null != _grayUI)
            _grayUI.SetGrayMaterial(false);

        if( null != actor)
        {
            _owner = actor;
            InitEventFunc();

            ActorStatus _status = _owner.actorStatus;
            if( null != _status)
            {
                // The current HP is passed as both values, so the bar starts full (ratio 1), or
                // empty when current HP is 0.
                OnChangedHP(_owner, _status.GetCurHP(), _status.GetCurHP());
            }

            if(null != actorClassUI)
            {
                actorClassUI.SetClassImage(_owner.actorScript.ClassType, _owner.actorScript.ElementType);
            }
        }

        if (_canvas_group == null)
        {
            _canvas_group = GetComponent<CanvasGroup>();
        }

        // This records only that the list exists, not that it has entries.
        if(null != _owner && _owner.actorSkill.special_action_list != null)
        {
            _haveSpecialSkill = true;
        }

        if(null != aniSlotObject && null != _owner)
        {
            aniSlotObject.SetSkillData(_owner, _owner.actorSkill.special_action_list);
        }

        if (null != skillCoolingImage)
            skillCoolingImage.fillAmount = 0.0f;
    }

    public void Clear()
    {
        UnloadSlotImage();
        SetReadyAttackCount(0);
        ClearEventFunc();
        ClearAffectIcon();

        if(null != aniSlotObject)
            aniSlotObject.Clear();

        // The animator is only touched while its object is active in the hierarchy.
        if(null != _animSkillSlot && _animSkillSlot.gameObject.activeInHierarchy)
            _animSkillSlot.SetBool("active", false);

        // _owner is nulled only after ClearEventFunc, which unsubscribes through the owner's event
        // handle and would do nothing once the owner is gone.
        _owner = null;
        _haveSpecialSkill = false;

        _isActiveSkillSlot = false;
    }

    /// <summary>
    /// Fires only when the bound actor exists, is valid and the team energy is full; otherwise the
    /// press does nothing.
    /// </summary>
    public void OnFire_Targeting_ActiveSkill()
    {
        if (null != _owner && _owner.IsValidActor() && _owner.IsFillTeamEnergy)
            _owner.actorSkill.FireActiveSkill();
    }

    void Awake()
    {
        // Turning off useGUILayout skips Unity's legacy OnGUI layout pass for this component.
        useGUILayout = false;
        _grayUI = GetComponent<GrayUI>();
        _animSkillSlot = GetComponent<Animator>();
    }

    /// <summary>
    /// Must be paired with ClearEventFunc on the same actor; subscribing twice without clearing
    /// would make each delegate run twice per event.
    /// </summary>
    void InitEventFunc()
    {
        if (null != _owner &&
            null != _owner.eventHandle)
        {
            // actor
            _owner.eventHandle.eventDie += OnActorDie;
            _owner.eventHandle.eventChangedHP += OnChangedHP;
        }
    }

    void ClearEventFunc()
    {
        if (null != _owner &&
            null != _owner.eventHandle)
        {
            _owner.eventHandle.eventDie -= OnActorDie;
            _owner.eventHandle.eventChangedHP -= OnChangedHP;
        }
    }

    void OnActorDie(Actor owner)
    {
        if (_owner != owner)
            return;

        if (_owner.isDie)
        {
            ClearEventFunc();
            // Passing maxHP 0 drives the fill to 0 through the maxHP > 0 guard. This must run
            // before _owner is nulled, because OnChangedHP returns early for a non-matching owner.
            OnChangedHP(_owner, 0, 0);
            SetReadyAttackCount(0);
            _isActiveSkillSlot = false;
            if (null != _skillCollingProcess)
            {
                // StopAllCoroutines stops every coroutine on this component, not only the cooling
                // one.
                StopAllCoroutines();
                _skillCollingProcess = null;
            }
            
            if (null != skillCoolingImage)
                skillCoolingImage.fillAmount = 0.0f;

            if (null != _grayUI)
                _grayUI.SetGrayMaterial(true);

            ClearAffectIcon();
            if (null != aniSlotObject)
                aniSlotObject.StopAni();
            // From here on the slot ignores events until InitSlot binds a new actor.
            _owner = null;

        }

    }

    /// <summary>
    /// Fill is curHP/maxHP clamped to 0..1; for example, 300 of 1200 gives 0.25. A maxHP of zero or
    /// less yields 0 instead of dividing by zero.
    /// </summary>
    void OnChangedHP(Actor owner, int curHP, int maxHP)
    {
        if (_owner != owner)
            return;

        if( null != hpBarImage)
        {
            float fillAmount = 0.0f;
            if (maxHP > 0)
                fillAmount = (float)curHP / (float)maxHP;

            hpBarImage.fillAmount = ExtendMath.Clamp01(fillAmount);
        }
    }

    /// <summary>
    /// Values of zero or less hide the text, and the number is written only while shown. enabled is
    /// assigned only when it actually changes.
    /// </summary>
    void SetReadyAttackCount(int _value)
    {
        if( null != _readyAttackCount)
        {
            bool is_on_no = (_value > 0);
            if(_readyAttackCount.enabled != is_on_no)
                _readyAttackCount.enabled = is_on_no;

            if(is_on_no)
            {
                _readyAttackCount.text = _value.ToString();
            }
        }
    }

    //배틀로드시 이미지 셋업
    void UpdateSlotImage()
    {
        // The images are switched only when both sprites are assigned; otherwise the current
        // visibility is kept.
        if (null != skillImage.sprite && null != actorImage.sprite)
        {
            //if gameover after setting skillImage.sprite is null. failsafe for that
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

    public void HpBarHide()
    {
        if( null != hpBarImage)
        {
            // Deactivates the bar's parent object, which hides the bar together with its siblings.
            hpBarImage.transform.parent.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Returns true for the listed crowd-control and taunt condition types and logs the type in
    /// debug builds; any other type returns false.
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
            case GDE_ConditionType.Taunt:

                if (Debug.isDebugBuild)
                    Debug.LogFormat("BattleSkillSlot :: HasDontSkillCondition - {0}", _type);
                return true;
        }

        return false;
    }

    void RefreshAffectList()
    {
        if (null != _owner)
        {
            // The list is rebuilt from scratch on each call. If no actor is bound, the previous
            // contents stay.
            _affectList.Clear();

            List<Affect> affect_list = _owner.actorAffect.affectList;

            if (affect_list != null && (affect_list.Count > 0))
            {
                for (int i = affect_list.Count, j = 0; j < i; ++j)
                {
                    Affect affect = affect_list[j];
                    // Keeps only affects that are still alive and carry one of the skill-blocking
                    // condition types.
                    if (affect != null &&
                        affect.IsAlive() &&
                        HasDontSkillCondition(affect.affect_script.AffectConditionType))
                    {
                        _affectList.Add(affect);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears and hides every icon in the serialized list, skipping null entries.
    /// </summary>
    void ClearAffectIcon()
    {
        if (actorAffectObjectList != null && actorAffectObjectList.Count > 0)
        {
            for (int i = actorAffectObjectList.Count, j = 0; j < i; ++j)
            {
                ActorAbilityIcon icon = actorAffectObjectList[j];
                if (null != icon)
                {
                    icon.Clear();
                    icon.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only the sprite references are dropped; the Image components themselves stay.
    /// </summary>
    void UnloadSlotImage()
    {
        if (null != actorImage)
            actorImage.sprite = null;
        if (null != skillImage)
            skillImage.sprite = null;
    }
}
