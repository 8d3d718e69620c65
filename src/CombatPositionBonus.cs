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
		// Texts start at 0 until ChangedBonus fills in the real values.
		this.attackText.SetLocaleKey("ui_positionbonus_attack", new string[]{ "0" });
		this.defenceText.SetLocaleKey("ui_positionbonus_defence", new string[]{ "0" });
		// Both texts share this parent, which is hidden or shown as one.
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
		// Refreshed before subscribing, so the display is current on enable even if no event
		// fires.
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
}
