/*
 * Base component for a panel of macro skill slots: PlayerList holds the heroes as MacroSlot
 * entries, and _skill_slot holds the slot views they are drawn into. InitSkillSlot hides every
 * slot and numbers each by its position. It then fills one slot per hero from the end of
 * _skill_slot backwards, calls the MacroActorSetting hook for each filled slot and finishes with
 * MacroHighLight. Subclasses fill PlayerList and override the virtual hooks, and OnEnable reruns
 * the highlight and the toggle setup each time the panel becomes active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MacroActorInfo : MonoBehaviour
{
    public  List<MacroActorSkillSlot> _skill_slot = null;
    public  List<Toggle>              Toggles = null;
    public  GameObject                _SkillSelect = null;

    protected   List<MacroSlot>     PlayerList = new List<MacroSlot>();
    protected   bool IsAutoMacro;
    private List<MacroActorSkillSlot> _tempMacoActorSkillSlots = new List<MacroActorSkillSlot>();


    //Macro
    public MacroType    MacroType { get; private set; }
    /// <summary>
    /// MacroType is set once here and can only be read from outside afterwards.
    /// </summary>
    protected MacroActorInfo(MacroType type)
    {
        this.MacroType = type;
    }
    
    void OnEnable()
    {
        MacroHighLight();
        InitToggle();
    }

    
    /// <summary>
    /// Returns null for a missing list or an out-of-range index, so callers can ask for either
    /// toggle without checking the range first.
    /// </summary>
    protected Toggle GetToggle(int index)
    {
        if(null != Toggles && index >=0 && index < Toggles.Count)
        {
            return Toggles[index];
        }
        return null;
    }

    /// <summary>
    /// Grays every non-null slot when the flag is true and restores them when it is false.
    /// </summary>
    protected void MacroSetslot(bool isMacro)
    {
        if (null == _skill_slot)
        {
            return;
        }

        for (int i = 0, max = _skill_slot.Count; i < max; i++)
        {
            if (null == _skill_slot[i])
            {   
                continue;
            }

            _skill_slot[i].SetGray(isMacro);
        }
    }

    protected void InitSkillSlot()
    {
        // Clearing first hides slots left from an earlier hero list, and positions are reassigned
        // before any slot is filled.
        ClearSkillSlot();
        SetSlotIndex();

        if (null == PlayerList)
        {   
            return;
        }

        if (null == _skill_slot)
        {   
            return;
        }

        // Hero i goes to slot (Count - 1 - i). Example: 5 slots and 3 heroes put heroes 0, 1 and 2
        // into slots 4, 3 and 2, while slots 0 and 1 stay cleared and hidden. Heroes beyond the
        // slot count get a negative index, which GetSkillSlot turns into null, so they are
        // skipped.
        int _skills_Max_Size = _skill_slot.Count -1;

        for (int i = 0, max = PlayerList.Count; i < max; i++)
        {
            int skillSlotIndex = (_skills_Max_Size - i);
            MacroActorSkillSlot skillSlot   = GetSkillSlot(skillSlotIndex);
            MacroSlot macroactor          = GetActor(i);
            if (null == skillSlot || null == macroactor)
            {
                continue;
            }

            // InitSlot returns true in every case, so the hook runs for each hero that found a
            // slot.
            if (true == skillSlot.InitSlot( macroactor.GetSerialID(),
                                            macroactor.GetActorScript().ClassType,
                                            macroactor.GetActorScript().ElementType,
                                            macroactor.GetActorScript().IconPath))
            {
                MacroActorSetting(skillSlot, skillSlotIndex);
            }
        }

        MacroHighLight();
    }

    private void SetSlotIndex()
    {
        if(null == _skill_slot)
        {
            return;
        }

        for(int i = 0, max = _skill_slot.Count; i < max; i++)
        {
            if (null != _skill_slot[i])
            {
                _skill_slot[i].SetSlotIndex(i);
            }
        }
    }

    protected MacroActorSkillSlot GetSkillSlot(int index)
    {
        if (true == IsValidSkillSlotIndex(index))
        {
            return _skill_slot[index];
        }
        return null;
    }

    MacroSlot GetActor(int index)
    {
        if (true == IsValidPlayerIndex(index))
        {
            return PlayerList[index];
        }
        return null;
    }

    bool IsValidSkillSlotIndex(int index)
    {
        if (null != _skill_slot)
        {
            int max = _skill_slot.Count;
            if (0 <= index && index < max)
            {
                return true;
            }
        }
        return false;
    }

    private bool IsValidPlayerIndex(int index)
    {
        if (null != PlayerList)
        {
            int max = PlayerList.Count;
            if (0 <= index && index < max)
            {
                return true;
            }
        }
        return false;
    }

	void ClearSkillSlot()
	{
        if(null == _skill_slot)
        {
            return;
        }

        for(int i = 0, max = _skill_slot.Count; i < max; i++)
        {
            if(null != _skill_slot[i])
            {
                _skill_slot[i].Clear();
            }
        }
    }

    /******************
     * -   가상 함수  -
     * ****************/

    /// <summary>
    /// 체크 슬롯을 쓸수 있는 지 나타냄
    /// </summary>
    /// <returns></returns>
    protected virtual bool IsAbleRegisteSlot() { return false; }

    public virtual void Init(List<Actor> actorLists)
    {
        InitToggle();        
    }

    public virtual void Init(List<MacroSlot> macroSlots)
    {
        InitToggle();
    }

    protected virtual void InitToggle()
    {

    }

    protected virtual void MacroActorSetting(MacroActorSkillSlot macroActorSkillSlot, int targetIndex) { }

    /// <summary>
    /// 전투의 스킬 슬롯이 바뀌면 같은 순번의 매크로 슬롯에 그 영웅을 보인다.
    /// </summary>
    public virtual void SetActorMacroSlot(int _slot_index, Actor _actor)
    {
        // Unlike InitSkillSlot, the index is used as given, with no reversal; out-of-range
        // indices, null slots and a null actor change nothing.
        if (null == _skill_slot || _slot_index < 0 || _slot_index >= _skill_slot.Count || null == _skill_slot[_slot_index] || null == _actor)
        {
            return;
        }

        _skill_slot[_slot_index].SetSlotIndex(_slot_index);
        _skill_slot[_slot_index].InitSlot(_actor.actorServerSerial, _actor.actorScript.ClassType, _actor.actorScript.ElementType, _actor.actorScript.IconPath);
    }

    public virtual void SetMacro(bool isMacro)
    {

    }

    /// <summary>
    /// The base version only hides the selection marker; subclasses can override it.
    /// </summary>
    protected virtual void MacroHighLight()
    {
        if (null != _SkillSelect)
        {
            _SkillSelect.SetActive(false);
        }
    }

    /// <summary>
    /// 매크로 스킬 인덱스 갱신
    /// </summary>
    protected virtual void UpdateMacroIndex() { }

    /// <summary>
    /// Number 0 hides each slot's label and resets its skillSlotindex, so IsUsedMacro then reports
    /// false for every slot; isDefense is passed through to SetNumber.
    /// </summary>
    protected void SkillSlotNumberClear(bool isDefense)
    {
        if (null == _skill_slot)
        {
            return;
        }

        for (int i = 0, max = _skill_slot.Count; i < max; i++ )
        {
            if(null != _skill_slot[i])
            {
                _skill_slot[i].SetNumber(0, isDefense);
            }
        }
        
    }

    public virtual void OnClick_MacroTeam(MacroActorSkillSlot macroActorSkillSlot)
    {
        if (false == IsAutoMacro)
        {
            return;
        }
                
        if (null == macroActorSkillSlot)   
        {
            return;
        }
    }

    /// <summary>
    /// UpdateMacroIndex runs before MacroHighLight, so an overriding highlight sees the updated
    /// indices.
    /// </summary>
    protected virtual void TryMacroTeamRegister(MacroActorSkillSlot macroActorSkillSlot)
    {
        UpdateMacroIndex();
        MacroHighLight();
    }

     
     /// <summary>
     /// Orders slots by ascending skillSlotindex, in the shape of a Comparison usable with
     /// List.Sort.
     /// </summary>
     private static int MacroCompareSlotIndex(MacroActorSkillSlot x,MacroActorSkillSlot y)
     {
         return x.skillSlotindex.CompareTo(y.skillSlotindex);
     }   
 }
