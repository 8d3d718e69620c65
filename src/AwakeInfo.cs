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
	/// _abilities is emptied in place, never replaced, so callers holding abilities see the change.
	/// </summary>
	public void Clear()
	{
		skill = null;
		_abilities.Clear();
	}
}
