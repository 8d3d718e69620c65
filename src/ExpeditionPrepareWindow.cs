/*
 * Prepares an expedition battle: on opening it selects the expedition's current map, then
 * initialises the team, hero list and supply panels in that order. Back and escape both just close
 * the window.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class ExpeditionPrepareWindow : MainWindow
{
	public ExpeditionSupplySelect supplySelect;
	public ExpeditionTeamSelect teamSelect;
	public ExpeditionActorList actorList;
	public EnterBattleButton enterBattleButton;

	bool _isGotoLobby = false;
	bool _isEscape = false;

	protected override WindowType	GetWindowType()	{	return	WindowType.expeditionPrepare;	}

	protected override void	InitWindow()
	{
		if(null != this.enterBattleButton)
			this.enterBattleButton.Init(null, 2.0f, null);
	}

	/// <summary>
	/// 원정의 지금 맵이 들어갈 전투가 되고, 팀 선택과 영웅 목록과 보급 선택을 보인다.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		BattleHandle.SelectMap(BattleHandle.GetBattleHandler(GDE_MapType.Expedition).curMapID);
		// Each child panel reference is optional; a missing one is skipped.
		if(null != this.teamSelect)
			this.teamSelect.Init();
		if(null != this.actorList)
			this.actorList.Init();
		if(null != this.supplySelect)
			this.supplySelect.Init();

		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield	return	null;
	}

	protected override void	OnEscapeProcess()
	{
		// Escape takes the same path as the back button.
		this.OnClickBack();
	}

	/// <summary>
	/// 뒤로: 준비를 그만두고 원정 창으로.
	/// </summary>
	public void	OnClickBack()
	{
		this._isEscape	= false;
		this.CloseWindow();
	}
}
