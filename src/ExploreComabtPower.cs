/*
 * Displays the exploration team's combat power against the recommended value, and recomputes it
 * whenever the team members change while the component is enabled.
 */
using UnityEngine;

public partial class ExploreComabtPower : MonoBehaviour
{
	public UnityEngine.UI.Text powerValueText;
	public UnityEngine.UI.Text redValueText;
	public UnityEngine.UI.Text sameValueText;

	int recommandPower = 0;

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

	void OnEnable()
	{
		ExploreTeamDataMgr.eventChangedBattleTeamMember += OnChangCombatValue;
	}

	void OnDisable()
	{
		ExploreTeamDataMgr.eventChangedBattleTeamMember -= OnChangCombatValue;
	}

	/// <summary>
	/// 탐험 팀의 전투력을 추천 전투력과 견주어 (넘음, 모자람, 같음) 알맞은 글자로 보인다.
	/// </summary>
	void ChangCombatValue(int _add_power)
	{
		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0);
		// A missing team counts as 0 power before the added amount is applied.
		int power = ((null != team) ? team.GetCombatPower() : 0) + _add_power;

		CloseAllText();
		// Exactly one of three texts is shown: powerValueText above the recommendation,
		// redValueText below it, sameValueText when equal; e.g. 950 against 1000 shows the red
		// text.
		UnityEngine.UI.Text text = (power > recommandPower) ? powerValueText : ((power < recommandPower) ? redValueText : sameValueText);
		if (null != text)
		{
			UIMgr.SetActive(text.gameObject, true);
			text.text = power.ToString();
		}
	}
}
