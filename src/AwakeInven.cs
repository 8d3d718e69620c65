/*
 * Holds a hero's five awakening slots, the skill id and grade stored for each slot, and a leader
 * skill id. Setting a slot records the id and grade, loads the slot from the skill sheet, and then
 * rebuilds two derived lists. One list holds skills of type PassiveProc; the other holds every
 * slot's abilities, flattened in slot order. Init fills several slots with the rebuild deferred
 * and runs it once at the end.
 */
using System.Collections.Generic;

public class AwakeInven
{
	/// <summary>
	/// The slot count of 5 is fixed, and the id array, the grade array and the loops below all
	/// match it.
	/// </summary>
	private AwakeInfo[]	_awakeSlots		= new AwakeInfo[5];
	public AwakeInfo[]	awakeSlots		{ get { return _awakeSlots; } }

	private List<GDS_ClientDefine.GDS_Skill>	_passiveProcList	= new List<GDS_ClientDefine.GDS_Skill>();
	public List<GDS_ClientDefine.GDS_Skill>	passiveProcList		{ get { return _passiveProcList; } }

	private List<Ability>	_totalAbilities		= new List<Ability>();
	public List<Ability>	totalAbil			{ get { return _totalAbilities; } }

    private int[] _awakeSkillids = new int[5];
    public int[] AwakeSKillIds { get { return _awakeSkillids; } }

    private int[] _awakeSkillGrades = new int[5];
    public int[] AwakeSKillGrades { get { return this._awakeSkillGrades; } }

    public int LeaderSkillId { get { return this._leaderSkillId; } }
    private int _leaderSkillId = 0;

    public AwakeInven()
	{
		for(int i = 0, count = 5; i < count; ++i)
		{
			_awakeSlots[i] = new AwakeInfo();
		}
	}

	public void Clear()
    {
		// Resets each slot and its id. Grades and the derived lists are left as they are until the
		// next rebuild.
		for (int i = 0, count = 5; i < count; ++i)
		{
			_awakeSlots[i].Clear();
            this._awakeSkillids[i] = 0;
		}
	}

	public void Init(int _awake_level, List<int> _awakeIds, List<int> _awakeGrades)
    {
		Clear();

        if (_awakeIds != null)
        {
            int nSkillGrade = 0;
            for (int i = 0, count = _awakeIds.Count; i < count; ++i)
            {
                // Only the first _awake_level ids are applied: level 2 with ids {10, 20, 30} sets
                // slots 0 and 1, and slot 2 stays cleared. A missing grade defaults to 0.
                if (i >= _awake_level) break;

                nSkillGrade = _awakeGrades.Count > i ? _awakeGrades[i] : 0;
                this.SetAwakeSkillAt(i, _awakeIds[i], nSkillGrade, false);
            }
        }

		this.ChangedAwakeInfo();
    }

    public void InitLeaderSkill(int _leaderId)
    {
        this._leaderSkillId = _leaderId;
    }

    public bool hasLeaderSkill()
    {
        return this._leaderSkillId > 0;
    }

    public bool SetAwakeSkill(int _slot_index, int _skill_id, int _skill_grade)
    {
        return SetAwakeSkillAt(_slot_index, _skill_id, _skill_grade);
    }
    private bool SetAwakeSkillAt(int _slot_index, int _skill_id, int _skill_grade, bool isNeedRefresh = true)
    {
		if(_slot_index < 0 || _slot_index >= 5)
        {
			if(UnityEngine.Debug.isDebugBuild)
				UnityEngine.Debug.LogError("invalid awake slot index!");
            return false;
        }

        if (this._awakeSkillids != null && 0 < this._awakeSkillids.Length)
        {
            // The id and grade are stored before the sheet lookup. They stay recorded even when
            // the lookup fails and this method returns false without a rebuild.
            this._awakeSkillids[_slot_index] = _skill_id;
        }

        this.SetAwakeSkillGrade(_slot_index, _skill_grade);

        if (this._awakeSlots[_slot_index].SetAwakeSkill(_skill_id, _skill_grade) == false)
        {
            return false;
        }

        if (isNeedRefresh)
        {
            this.ChangedAwakeInfo();
        }

		return true;
    }

    public void SetAwakeSkillGrade(int _slot_index, int _skill_grade)
    {
        if (this._awakeSkillGrades != null && _slot_index >= 0 && _slot_index < this._awakeSkillGrades.Length)
        {
            this._awakeSkillGrades[_slot_index] = _skill_grade;
        }
    }

    private void ChangedAwakeInfo()
	{
		_passiveProcList.Clear();
		_totalAbilities.Clear();

		int slot_count = awakeSlots.Length;
		int ability_count = 0;
		for(int i = 0; i < slot_count; ++i)
		{
			var slot = awakeSlots[i];

			// A slot with no skill adds nothing, since its ability list was cleared along with the
			// skill.
			if(slot.skill != null && slot.skill.SkillType == GDE_SkillType.PassiveProc)
			{
				_passiveProcList.Add(slot.skill);
			}

			ability_count = slot.abilities.Count;
			for(int j = 0; j < ability_count; ++j)
			{
				_totalAbilities.Add(slot.abilities[j]);
			}
		}
	}

    public int GetAwakeSkillID(int _index)
    {
        if ( 0 <= _index && _index < this._awakeSkillids.Length )
        {
            return this._awakeSkillids[_index];
        }
        return 0;
    }
    
    /// <summary>
    /// True when any slot id is nonzero, whether or not that id loaded a skill.
    /// </summary>
    public bool IsAwakeSkill()
    {
        if ( this._awakeSkillids == null ) return false;

        int iCount = this._awakeSkillids.Length;
        for ( int i = 0; i < iCount ; ++i )
        {
            if ( 0 != this._awakeSkillids[i] )
            {
                return true;
            }
        }
        return false;
    }
}
