/*
 * Shows the player's gem count and the expedition continue price after a defeat, tinting the price
 * when gems fall short. Continue closes the window only when the handle accepts the continue. Give
 * up sends the give-up request and goes straight to the lobby.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionLoseWindow : MainWindow
{
	public LocalizeString	AccountGem;
	public Text	ContinueGem;


	protected override WindowType	GetWindowType()	{	return	WindowType.expeditionLose;	}

	protected override void	InitWindow()
	{
	}


	protected override IEnumerator OnProcess_Open()
	{
		StringBuilder	sb		= new StringBuilder();
		GDE_PriceType item = GDE_PriceType.None;

		int	have_count		= 0;
		int	require			= 0;

		have_count	=	CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gem);
		string have_count_string = have_count.ToString();

		AccountGem.SetLocaleKey("ui_gem_count", have_count_string);

		// The continue cost of the expedition (it grows with each continue).
		BattleHandle.GetBattleHandler(GDE_MapType.Expedition).GetContinuePrice(out item, out require);

		// With enough gems, the price keeps its own colour rebuilt at full opacity; otherwise a
		// fixed warning tint is applied.
		if(require <= have_count)
			ContinueGem.color	=	new Color(ContinueGem.color.r, ContinueGem.color.g, ContinueGem.color.b);
		else
			ContinueGem.color	=	new Color(218f/255f, 70f/255f, 57f/255f);

		have_count_string = require.ToString();
		ContinueGem.text	=	have_count_string;
		yield	return	null;
	}


	protected override IEnumerator OnProcess_Close()
	{
		yield	return	null;
	}

	/// <summary>
	/// Left empty, so the escape key does nothing on this window.
	/// </summary>
	protected override void	OnEscapeProcess()
	{
	}

	/// <summary>
	/// 이어하기: 진 스테이지를 다시 한다 (응답이 전투를 잇는다). 가격이 모자라면 창이 남는다.
	/// </summary>
	public void	OnClickContinue()
	{
		if (BattleHandle.GetBattleHandler(GDE_MapType.Expedition).TryContinueBattle())
			CloseWindow();
	}

	/// <summary>
	/// 포기: 원정을 포기하고 로비로 간다.
	/// </summary>
	public void	OnClickGiveUp()
	{
		((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).TryPlayExpeditionGiveup();
		// Runs right after the give-up request, without waiting for any reply.
		BattleMgr.instance.GotoLobby();
	}
}
