/*
 * Displays one battle team's combat power as formatted text and offers a confirmed reset of the
 * current team. On enable it shows the current team, then recalculates on each member-change or
 * index-change event from BattleTeamMgr. Reset asks through a message box; only on confirmation
 * does it save the current team with no member serials.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BattleTeamCombatPower : MonoBehaviour
{
	public Text powerValueText;
	public Text redValueText;
	public Text sameValueText;

	public int teamIndex = 0;
	public int teamMemberCount = 0;

	public void OnClickReset()
	{
		Helper_MsgBox.ShowAsk(602, Notify_OnClickTeamReset, true);
	}

	public void Init(BattleTeamType _team_type, int _index = 0)
	{
		ChangCombatValue(_team_type, _index);
	}

	/// <summary>
	/// The member-change event carries only a team type, so the manager's current team index is
	/// supplied here.
	/// </summary>
	private void OnChangCombatValue(BattleTeamType _team_type)
	{
		ChangCombatValue(_team_type, BattleTeamMgr.Instance.currentTeamIndex);
	}

	private void CloseAllText()
	{
		if (null != powerValueText) UIMgr.SetActive(powerValueText.gameObject, false);
		if (null != redValueText) UIMgr.SetActive(redValueText.gameObject, false);
		if (null != sameValueText) UIMgr.SetActive(sameValueText.gameObject, false);
	}

	private void OnEnable()
	{
		// With BattleTeamType.End the current team is used, so teamIndex has no effect here.
		Init(BattleTeamType.End, teamIndex);
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangCombatValue;
		BattleTeamMgr.eventChangedBattleTeamIndex += ChangCombatValue;
	}

	private void OnDisable()
	{
		BattleTeamMgr.eventChangedBattleTeamIndex -= ChangCombatValue;
		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangCombatValue;
	}

	/// <summary>
	/// Shows the team's combat power; BattleTeamType.End stands for the current team.
	/// </summary>
	private void ChangCombatValue(BattleTeamType _team_type, int _index)
	{
		BattleTeam team = (_team_type == BattleTeamType.End) ? BattleTeamMgr.GetCurrentBattleTeam() : BattleTeamMgr.Instance.GetBattleTeam(_team_type, _index);

		// All three labels are hidden first, but only the power label is shown again afterwards.
		CloseAllText();

		if (null != powerValueText)
		{
			// When there is no team, the label shows 0 converted by ConvertGoodsNumber.
			powerValueText.text = Helper_Account.ConvertGoodsNumber((team != null) ? team.GetCombatPower() : 0);
			UIMgr.SetActive(powerValueText.gameObject, true);
		}
	}

	/// <summary>
	/// Confirmed: the current team is emptied and saved.
	/// </summary>
	private void Notify_OnClickTeamReset(bool _is_ok)
	{
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		if (_is_ok && team != null)
		{
			BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, new ulong[0]);
		}
	}
}
