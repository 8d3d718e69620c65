using UnityEngine;

/// <summary>
/// hero info window,, default name, team name type ui class;
/// </summary>
public partial class HeroNameTypeUI : MonoBehaviour
{
	public LocalizeString heroName;
	public ActorGradeUI gradeUI;
	public TeamGroupUI teamGroupUI;

	public void Init(ActorData _actor_data)
	{
		if (_actor_data == null)
			return;

		SetName(_actor_data.actorScript);
		// Grade display combines the script's base grade with the actor's awaken level.
		SetGrade(_actor_data.actorScript, _actor_data.awakenLevel);
		SetTeamGroup(_actor_data);
	}

	/// <summary>
	/// Used when there is only script data, so the team group is left untouched.
	/// </summary>
	public void Init(GDS_ClientDefine.GDS_Actor _actor_script, int _awake_level)
	{
		if (_actor_script == null)
			return;

		SetName(_actor_script);
		SetGrade(_actor_script, _awake_level);
	}

	#region private function;
	// set grade ui;
	void SetGrade(GDS_ClientDefine.GDS_Actor _actor_script, int _awake_level)
	{
		if (null != gradeUI)
			gradeUI.SetGrade(_actor_script.Grade, _awake_level, false);
	}


	/// <summary>
	/// set team group ui AND assign actor data;
	/// </summary>
	/// <param name="_actor_data"></param>
	void SetTeamGroup(ActorData _actor_data)
	{
		if (null != teamGroupUI)
			teamGroupUI.InitTeamGroup(_actor_data);
	}
	#endregion;

	// set name text;
	void SetName(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != heroName)
			heroName.SetLocaleKey(_actor_script.InName);
	}
}
