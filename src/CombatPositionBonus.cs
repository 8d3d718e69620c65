/*
 * Shows the attack and defence bonus granted for the current battle team's count of melee and
 * ranged members. ChangedBonus takes the first position bonus row whose melee and range counts
 * both match the team, sums that row's ability slots for damage and for reduction, and writes the
 * sums into the two texts. With no team or no matching row it hides the texts' parent instead. It
 * runs on enable and on each team member, team index or redeploy event, and Init lets a caller run
 * it directly.
 */
using ProtoBuf;
using ProtoDefine;
using UnityEngine;

public partial class CombatPositionBonus : MonoBehaviour
{
	public LocalizeString attackText;
	public LocalizeString defenceText;

	GameObject _parentObj;


	#region Function - Monobehaviour
	void Awake()
	{
		// Both texts must be assigned, because Awake uses them without a null check; they start
		// with 0 until the first ChangedBonus.
		this.attackText.SetLocaleKey("ui_positionbonus_attack", new string[]{ "0" });
		this.defenceText.SetLocaleKey("ui_positionbonus_defence", new string[]{ "0" });
		// SetActive shows or hides this parent rather than each text.
		this._parentObj = this.attackText.transform.parent.gameObject;
	}
	#endregion Function - Monobehaviour

	#region Function - Public
	public void Init()
	{
		this.ChangedBonus();
	}
	#endregion Function - Public

	#region Function - Private
	private void SetActive(bool _active)
	{
		if (null != this._parentObj)
		{
			this._parentObj.SetActive(_active);
		}
	}
	#endregion Function - Private


	#region Function - Event Messages
	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		this.ChangedBonus();
	}

	void OnChangedBattleTeamIndex(BattleTeamType _team_type, int _index = 0)
	{
		this.ChangedBonus();
	}

	void OnReloadDeployTeam()
	{
		this.ChangedBonus();
	}

	void OnEnable()
	{
		this.ChangedBonus();

		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex += OnChangedBattleTeamIndex;
		BattleTeamMgr.eventReloadDeployTeam += OnReloadDeployTeam;
	}

	void OnDisable()
	{
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
		BattleTeamMgr.eventChangedBattleTeamIndex -= OnChangedBattleTeamIndex;
		BattleTeamMgr.eventReloadDeployTeam -= OnReloadDeployTeam;
	}
	#endregion Function - Event Messages

	#region Function - Bonus
	/// <summary>
	/// The bonus row of the current team's melee/range make-up: its damage and damage-reduction
	/// ratios; no row hides the texts.
	/// </summary>
	void ChangedBonus()
	{
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		GDS_ClientDefine.GDS_PositionBonus bonus = null;
		if (team != null)
		{
			int melee = team.MeleeClassCount();
			int range = team.RangeClassCount();
			// Rows are read in the reader's dictionary order, and the first match wins.
			foreach (GDS_ClientDefine.GDS_PositionBonus row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_PositionBonusMgr>().DataList.Values)
			{
				if (row.MeleeCount == melee && row.RangeCount == range)
				{
					bonus = row;
					break;
				}
			}
		}

		this.SetActive(null != bonus);
		if (null == bonus)
		{
			return;
		}

		this.attackText.SetLocaleKey("ui_positionbonus_attack", new string[] { GetAbility(bonus, GDE_AbilityType.RatioPositionBonusDamage).ToString() });
		this.defenceText.SetLocaleKey("ui_positionbonus_defence", new string[] { GetAbility(bonus, GDE_AbilityType.RatioPositionBonusReduction).ToString() });
	}

	/// <summary>
	/// Adds each of the five slots that carries the ability type, so a type in two slots counts
	/// twice: slot 1 damage 5 and slot 4 damage 3 give 8, and a type in no slot gives 0.
	/// </summary>
	static float GetAbility(GDS_ClientDefine.GDS_PositionBonus _bonus, GDE_AbilityType _type)
	{
		float value = 0.0f;
		if (_bonus.Slot1AbilityType == _type) value += _bonus.Slot1Ability;
		if (_bonus.Slot2AbilityType == _type) value += _bonus.Slot2Ability;
		if (_bonus.Slot3AbilityType == _type) value += _bonus.Slot3Ability;
		if (_bonus.Slot4AbilityType == _type) value += _bonus.Slot4Ability;
		if (_bonus.Slot5AbilityType == _type) value += _bonus.Slot5Ability;
		return value;
	}
	#endregion Function - Bonus
}
