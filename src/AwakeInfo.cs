using System.Collections.Generic;

public partial class AwakeInfo
{
	/// <summary>
	/// skill is null when the slot is empty.
	/// </summary>
	public GDS_ClientDefine.GDS_Skill	skill				{ get; private set; }
	private List<Ability>	_abilities		= new List<Ability>();
	public List<Ability>	abilities		{ get { return _abilities; } }

	public AwakeInfo() { Clear(); }

	public AwakeInfo(int _skill_id, int _skill_grade)
	{
		Clear();
		SetAwakeSkill(_skill_id, _skill_grade);
	}

	/// <summary>
	/// The slot takes the skill and its passive abilities; an id the sheet lacks leaves it empty.
	/// The grade is kept by the inventory.
	/// </summary>
	public bool SetAwakeSkill(int _skill_id, int _skill_grade)
	{
		Clear();

		skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id);
		if (null == skill)
			return false;

		if (Helper_Ability.IsValidAbilityType(skill.PassiveAbilityType1))
			_abilities.Add(new Ability(skill.PassiveAbilityType1, skill.PassiveAbility1));
		if (Helper_Ability.IsValidAbilityType(skill.PassiveAbilityType2))
			_abilities.Add(new Ability(skill.PassiveAbilityType2, skill.PassiveAbility2));
		return true;
	}

	/// <summary>
	/// _abilities is emptied in place, never replaced, so callers holding abilities see the change.
	/// </summary>
	public void Clear()
	{
		skill = null;
		_abilities.Clear();
	}
}
