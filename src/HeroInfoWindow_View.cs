/*
 * Shows a hero's model, name, skills and awake skills, either for the player's own hero
 * (ActorData) or for another player's hero (BattleActorData, resolved through the data sheet by
 * actor ID). While the object is enabled it listens to ActorDataMgr events. Selecting a hero or a
 * Profile change runs Init again. Growup, Promote and Transcend changes only refresh the skill
 * slots. Leaving a mode redraws the selected hero, and opening the rune inventory hides the awake
 * skills. The model is loaded through a LobbyExtendArea_ActorInfo that Init looks up in the scene
 * and caches.
 */
using UnityEngine;


public partial class HeroInfoWindow_View : MonoBehaviour {
	public HeroNameTypeUI defaultNameType;
	public HeroNameTypeUI teamNameType;
	public LobbySkillSlotGroup skillSlotGroup;
	public LobbyAwakeSkillSlotGroup awakeSkillSlotGroup;

	LobbyExtendArea_ActorInfo _extendArea;

	#region private function;
	// set name ui;
	void SetNameText(bool _is_default, ActorData _actor_data)
	{
		// Only one name panel is visible at a time: the default panel when _is_default is true,
		// the team panel otherwise.
		SetActiveName(_is_default);
		if (_is_default)
		{
			if (null != defaultNameType)
				defaultNameType.Init(_actor_data);
		}
		else
		{
			if (null != defaultNameType)
				teamNameType.Init(_actor_data);
		}
	}

	void SetNameText(bool _is_default, GDS_ClientDefine.GDS_Actor _actor_script, int _awake_level)
	{
		SetActiveName(_is_default);
		if (_is_default)
		{
			if (null != defaultNameType)
				defaultNameType.Init(_actor_script, _awake_level);
		}
		else
		{
			if (null != defaultNameType)
				teamNameType.Init(_actor_script, _awake_level);
		}
	}

	// call from SetNameText()
	void SetActiveName(bool _is_default)
	{
		// Both panel references must be assigned here, since neither is null-checked before its
		// gameObject is read.
		UIMgr.SetActive(defaultNameType.gameObject, _is_default);
		UIMgr.SetActive(teamNameType.gameObject, !_is_default);
	}

	/// <summary>
	/// Returns true while the extend area still counts pending asynchronous loads. It returns false
	/// before any Init, because only FindExtendArea sets _extendArea.
	/// </summary>
	public bool IsASyncLoading()
	{
		if (null != _extendArea)
		{
			if (_extendArea.ASyncCounter != 0)
				return true;
		}

		return false;
	}

	#endregion;

	/// <summary>
	/// Does nothing until FindExtendArea has cached an area.
	/// </summary>
	void SetActor(GDS_ClientDefine.GDS_Actor actor_script, int hero_lv, int awake_lv)
	{
		if (null != _extendArea)
		{
			_extendArea.LoadActor(actor_script, hero_lv, awake_lv);
		}
	}

	void SetSkillGroup(ActorData _actor_data)
	{
		if (null != skillSlotGroup)
			skillSlotGroup.Init(_actor_data);
	}

	void SetSkillGroup(GDS_ClientDefine.GDS_Actor _actor_script, int _leader_skill, int _trans_count)
	{
		if (null != skillSlotGroup)
			skillSlotGroup.Init(_actor_script, _leader_skill, _trans_count);
	}

	void SetAwakeSkillSlotGroup(ActorData _actor_data)
	{
		if (null != awakeSkillSlotGroup)
		{
			if (_actor_data != null)
			{
				// Material-class heroes get no awake skill panel: it is hidden and not
				// initialised. actorScript is not null-checked here; Init has already returned on
				// a null script.
				var _active = (GDE_ActorClass.Material != _actor_data.actorScript.ClassType);
				UIMgr.SetActive(awakeSkillSlotGroup.gameObject, _active);
				if (_active)
					awakeSkillSlotGroup.Init(_actor_data);
			}
		}
	}

	/// <summary>
	/// The id and grade arrays may arrive as null when the battle data carry no lists.
	/// </summary>
	void SetAwakeSkillSlotGroup(GDE_ActorClass _class_type, int[] _awake_skill_ids, int _awake_level, int[] _awake_skill_grades)
	{
		if (null != awakeSkillSlotGroup)
		{
			var _active = (GDE_ActorClass.Material != _class_type);
			UIMgr.SetActive(awakeSkillSlotGroup.gameObject, _active);
			if (_active)
				awakeSkillSlotGroup.Init(_awake_skill_ids, _awake_level, _awake_skill_grades);
		}
	}


	#region event process;
	// When the outside does not have a array of actor data, Growth, Transcend, and initialize The current actor data is notified through the ContentType parameter;
	void OnSelectedActorData(ActorData _actor_data)
	{
		Init(_actor_data);
	}


	/// <summary>
	/// HeroInfoType values other than the four cases listed are ignored.
	/// </summary>
	void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		// active Each information type (Growth, Transcend, and Rune);
		switch (_type)
		{
			case HeroInfoType.Growup:
			case HeroInfoType.Promote:
			case HeroInfoType.Transcend:

				if (_actor_data != null && null != skillSlotGroup)
					skillSlotGroup.Init(_actor_data);

				break;

			case HeroInfoType.Profile:
				Init(_actor_data);
				break;
		}
	}
	#endregion;

	#region virtual - protected function;
	/// <summary>
	/// Every subscription here is removed in OnDisable, so no handler runs while the view is
	/// inactive.
	/// </summary>
	void OnEnable()
	{
		ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
		ActorDataMgr.eventOpenRuneInven += OnOpenRuneInven;

		ActorDataMgr.eventChangedActorData += OnChangedActorData;
	}


	void OnDisable()
	{
		ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
		ActorDataMgr.eventOpenRuneInven -= OnOpenRuneInven;

		ActorDataMgr.eventChangedActorData -= OnChangedActorData;
	}
	#endregion;

	#region public function;
	/// <summary>
	/// Shows the hero: its model in the lobby area, its name (with the team marks when it belongs to a
	/// team), skills and awake skills.
	/// </summary>
	public void Init(ActorData _actor_data)
	{
		// Nothing is drawn for a missing hero or hero script.
		if (_actor_data == null || _actor_data.actorScript == null)
			return;

		FindExtendArea();

		SetActor(_actor_data.actorScript, _actor_data.actorLevel, _actor_data.awakenLevel);
		// A hero in any team gets the team name panel; any other hero gets the default panel.
		SetNameText(!IsTeamGroupActor(_actor_data), _actor_data);
		SetSkillGroup(_actor_data);
		SetAwakeSkillSlotGroup(_actor_data);
	}

	/// <summary>
	/// Another player's hero, as its battle data carry it.
	/// </summary>
	public void Init(BattleActorData _actor_data)
	{
		// A missing sheet entry for actorID ends the call before anything is drawn.
		GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_data.actorID);
		if (actor_script == null)
			return;

		FindExtendArea();

		SetActor(actor_script, _actor_data.actorLevel, _actor_data.awakeLevel);
		// Always uses the default name panel, which has no team marks, for this path.
		SetNameText(true, actor_script, _actor_data.awakeLevel);
		SetSkillGroup(actor_script, _actor_data.leaderSkill, _actor_data.transCount);

		// Each list is copied into an array, and a missing list stays null.
		int[] awake_ids = (_actor_data.awakeSkillList != null) ? _actor_data.awakeSkillList.ToArray() : null;
		int[] awake_grades = (_actor_data.awakeSkillGradeList != null) ? _actor_data.awakeSkillGradeList.ToArray() : null;
		SetAwakeSkillSlotGroup(actor_script.ClassType, awake_ids, _actor_data.awakeLevel, awake_grades);
	}
	#endregion;

	void FindExtendArea()
	{
		// The scene search runs only while no area is cached; after that the same reference is
		// reused.
		if (null == _extendArea)
			_extendArea = FindObjectOfType<LobbyExtendArea_ActorInfo>();
	}

	bool IsTeamGroupActor(ActorData _actor_data)
	{
		// A hero counts as a team member if it is in the battle team, leads a team, is in the
		// explore team, or is in the guild siege defense team.
		return _actor_data.isBattleTeamMember || _actor_data.IsTeamLeader || _actor_data.isExploreTeamMember
			|| _actor_data.IsTeamMember(BattleTeamType.GuildSiegeDefense);
	}

	/// <summary>
	/// Leaving a growth mode shows the selected hero again with what it changed.
	/// </summary>
	void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		if (!_is_mode)
			Init(ActorDataMgr.Instance.selectedActorData);
	}

	/// <summary>
	/// The awake skills hide while the rune inventory covers them.
	/// </summary>
	void OnOpenRuneInven(bool _is_open)
	{
		if (null != awakeSkillSlotGroup)
			UIMgr.SetActive(awakeSkillSlotGroup.gameObject, !_is_open);
	}
}
