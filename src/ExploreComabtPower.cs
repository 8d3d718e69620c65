using UnityEngine;

public partial class ExploreComabtPower : MonoBehaviour
{
	public UnityEngine.UI.Text powerValueText;
	public UnityEngine.UI.Text redValueText;
	public UnityEngine.UI.Text sameValueText;

	int recommandPower = 0;

	/// <summary>
	/// Stores the recommended power first, then redraws the value against it.
	/// </summary>
	public void Init(int ExploreRecommandPower)
	{
		recommandPower = ExploreRecommandPower;
		ChangCombatValue(0);
	}

	void CloseAllText()
	{
		UIMgr.SetActive(powerValueText.gameObject, false);
		UIMgr.SetActive(redValueText.gameObject, false);
		UIMgr.SetActive(sameValueText.gameObject, false);
	}

	void OnChangCombatValue()
	{
		ChangCombatValue(0);
	}

	/// <summary>
	/// Keeps the displayed power in step with team changes while the panel is enabled.
	/// </summary>
	void OnEnable()
	{
		ExploreTeamDataMgr.eventChangedBattleTeamMember += OnChangCombatValue;
	}

	void OnDisable()
	{
		ExploreTeamDataMgr.eventChangedBattleTeamMember -= OnChangCombatValue;
	}
}
