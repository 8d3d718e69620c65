/*
 * Lays out up to five awake skill slots for the selected actor and keeps them in step with actor,
 * inventory and sub window events. Every refresh first empties slots 0 to 4, then fills one slot
 * per skill id with the skill looked up at its grade. _openIndex marks the slot that plays its
 * opening animation on the next refresh and is reset afterwards; _isOpenInven stops the selectable
 * effect while a rune or accessory inventory is open. Handlers are attached in OnEnable and
 * removed in OnDisable, which also clears the inventory flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class LobbyAwakeSkillSlotGroup : MonoBehaviour
{
    public LobbyAwakeSkillSlot[] skillSlotArray; 

    private bool _isOpenInven   = false;
    private int _openIndex      = -1;

    public void Init(int[] _awake_skill_ids, int _awake_level, int[] _awake_grades)
    {
        SetAwakeSkillList(_awake_skill_ids, _awake_level, _awake_grades);
    }

    /// <summary>
    /// The actor's awake skills at their grades; a null actor leaves the slots as they are.
    /// </summary>
    public void Init(ActorData _actor_data)
    {
        if (null == _actor_data) return;

        Init(_actor_data.awakeInven.AwakeSKillIds, _actor_data.awakenLevel, _actor_data.awakeInven.AwakeSKillGrades);
    }

    public void Init()
    {
        // Five fixed indices; SetSkillSlot ignores any index past the end of skillSlotArray.
        SetSkillSlot(0, null, false, 0);
        SetSkillSlot(1, null, false, 0);
        SetSkillSlot(2, null, false, 0);
        SetSkillSlot(3, null, false, 0);
        SetSkillSlot(4, null, false, 0);
    }

    private void SetAwakeSkillList(int[] _awake_skill_ids, int _awake_level, int[] _awake_grades)
    {
        Init();

        if(null != _awake_skill_ids && 0 < _awake_skill_ids.Length)
        {
            bool activeSelect = false;
            GDS_ClientDefine.GDS_Skill script = null;
            int length = _awake_skill_ids.Length;
            for (int i = 0; i < length; ++i)
            {
                script = null;
                // _awake_grades is read with the same index, so it must be at least as long as
                // _awake_skill_ids.
                script = Helper_Actor.GetAwakeSkillUpgrade(_awake_skill_ids[i], _awake_grades[i]);
                // A slot is selectable only when no skill was found for it and its index is below
                // the awake level, and never while an inventory is open: with awake level 2, an
                // empty slot 1 is selectable and an empty slot 2 is not.
                activeSelect = (_isOpenInven) ? false : (null == script) && (i < _awake_level);
                SetSkillSlot(i, script, activeSelect, _awake_grades[i]);
            }

            // Reset after the loop so the opening animation plays on this one refresh only.
            _openIndex = -1;
        }
    }

    public void CloseAwakeSkill(int _open_index)
    {
        bool active;
        LobbyAwakeSkillSlot awakeSlot = null;        
        int length = skillSlotArray.Length;
        for(int i = 0; i < length; ++i)
        {
            awakeSlot = skillSlotArray[i];
            if(null != awakeSlot)
            {
                // Slots below _open_index stay visible and the rest are hidden: 3 keeps slots 0 to
                // 2.
                active = (i < _open_index) ? true : false;
                awakeSlot.gameObject.SetActive(active);
            }
        }
    }
    
    public void SetSkillSlot(int _index, GDS_ClientDefine.GDS_Skill _skill_cript, bool _is_select_awake, int _grade)
    {
        if ((_index < skillSlotArray.Length) && (null != skillSlotArray[_index]))
        {
            // True only for the slot equal to a valid _openIndex; -1 matches none.
            bool bOpen = (0 <= _openIndex) && (_openIndex < skillSlotArray.Length) && (_openIndex == _index);
            skillSlotArray[_index].Init(_index, _skill_cript, _grade, _is_select_awake, bOpen);
        }
    }

    private void OnOpenAwakeSkill(ActorData _actor_data, int _open_index)
    {
        // Set before Init so the refresh it triggers animates the newly opened slot.
        _openIndex = _open_index;
        Init(_actor_data);
    }

    private void OnChangedAwakeSkillGrade(ActorData _actor_data)
    {
        Init(_actor_data);
    }

    private void OnOpenSubWindow(SubWindowType _sub_type)
    {
        CloseAllSlotEffect();
        // The awake info window and its tooltip keep the slots' current animation; any other
        // window resets it.
        if((_sub_type != SubWindowType.awakeInfo) && (_sub_type != SubWindowType.awakeSkillTooltip))
        {
            CloseAllAniState();
        }
    }

    
    private void CloseAllAniState()
    {
        int length = skillSlotArray.Length;
        for (int i = 0; i < length; ++i)
        {
            if(null != skillSlotArray[i])
            {
                // A slot holding a skill goes to SelectAfter, an empty one to SelectBefore.
                bool selet = !skillSlotArray[i].isOpenAwakeInfo;
                skillSlotArray[i].SetAniState(selet);
            }
        }
    }

    private void CloseAllSlotEffect()
    {
        int length = skillSlotArray.Length;
        for (int i = 0; i < length; ++i)
        {
            skillSlotArray[i].SetActiveEffect(false);
        }
    }

    void OnEnable()
    {
        ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
        ActorDataMgr.eventOpenAwakeSkill += OnOpenAwakeSkill;
        ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
        ActorDataMgr.eventOpenRuneInven += OnOpenInven;
        ActorDataMgr.eventOpenAccessoryInven += OnOpenInven;
        ActorDataMgr.eventChangedAwakeSkillGrade += OnChangedAwakeSkillGrade;

        UIMgr.eventClosedSubWindow += OnClosedSubWindow;
        UIMgr.eventOpenSubWindow += OnOpenSubWindow;
    }

    void OnDisable()
    {
        _isOpenInven = false;
        ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
        ActorDataMgr.eventOpenAwakeSkill -= OnOpenAwakeSkill;
        ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
        ActorDataMgr.eventOpenRuneInven -= OnOpenInven;
        ActorDataMgr.eventOpenAccessoryInven -= OnOpenInven;
        ActorDataMgr.eventChangedAwakeSkillGrade -= OnChangedAwakeSkillGrade;

        UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
        UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
    }

    private void OnSelectedActorData(ActorData _actor_data)
    {
        Init(_actor_data);
    }

    /// <summary>
    /// While a hero info mode is on, the slot effects stay closed.
    /// </summary>
    private void OnChangedHeroInfoMode(HeroInfoType _type, bool _is_on)
    {
        if (_is_on)
        {
            CloseAllSlotEffect();
        }
    }

    /// <summary>
    /// An open rune or accessory inventory stops awake skill selection.
    /// </summary>
    private void OnOpenInven(bool _is_open)
    {
        _isOpenInven = _is_open;
    }

    /// <summary>
    /// Closing the awake info or tooltip puts the selection animation back.
    /// </summary>
    private void OnClosedSubWindow(SubWindowType _sub_type)
    {
        if ((_sub_type == SubWindowType.awakeInfo) || (_sub_type == SubWindowType.awakeSkillTooltip))
        {
            CloseAllAniState();
        }
    }
}
