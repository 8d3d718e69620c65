/*
 * Switches the expedition team between viewing mode and editing mode. The deploy button only sends
 * the requested mode through BattleTeamMgr. OnChangedDeployTeam applies the mode, saving the
 * current team when editing ends, and then updates the button label, the slot raycasts and the
 * reset and auto buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionTeamSelect : TeamArenaTeamSelect
{
	public Button	resetBtn;
	public Button	autoBtn;
	public LocalizeString	deployText;
	public Animator	animator;

	/// <summary>
	/// True while editing: the slots take raycasts and the reset and auto buttons are shown.
	/// </summary>
	bool _isRaycast			= false;

	public override void	Init()
	{
		this._isRaycast	= false;

		this.SetDeployText(this._isRaycast);
		this.SetTeamSelectState(this._isRaycast);

		this.UpdateTeamGroup();
	}

	public void	OnClickDeploy()
	{
		animator.SetTrigger("PlayAni");
		// Requests the opposite of the current mode; _isRaycast itself is not changed here.
		BattleTeamMgr.SendEvent_ChangedDeployTeam(!this._isRaycast);
	}

	protected override void	OnChangedDeployTeam(bool _is_deploy)
	{
		// 편성을 마치면 원정 팀을 저장한다
		BattleTeam	team	= BattleTeamMgr.GetCurrentBattleTeam();
		// Saves only on the change from editing to viewing, and only if a current team exists.
		if(this._isRaycast && false == _is_deploy && null != team)
			BattleTeamMgr.Instance.TrySaveBattleTeam(team.teamType, team.teamIndex, team.actorSerialArray);
		this._isRaycast	= _is_deploy;

		this.SetDeployText(this._isRaycast);
		this.SetTeamSelectState(this._isRaycast);
	}

	private void	SetTeamSelectState(bool _is_team_select)
	{
		this.SetSlotGroupRaycast(_is_team_select);
		this.SetActive(_is_team_select);
	}

	private void	SetDeployText(bool _is_deploy)
	{
		if(null != this.deployText)
		{
			string	localeKey	= _is_deploy ? "ui_hero_btn_quick_formation_c" : "ui_lobby_btn_foramtion";

			this.deployText.SetLocaleKey(localeKey);
		}
	}

	private void	SetSlotGroupRaycast(bool _is_raycast)
	{
		for(int i = this.teamSlotGroupList.Length, j = 0; j < i; ++j)
			this.teamSlotGroupList[j].SetRaycast(_is_raycast);
	}

	private void	SetActive(bool _is_active)
	{
		if(null != this.resetBtn)
			this.resetBtn.gameObject.SetActive(_is_active);

		if(null != this.autoBtn)
			this.autoBtn.gameObject.SetActive(_is_active);
	}
}
