/*
 * Main expedition screen showing the current stage's terrain, the weather, and whether the prepare
 * button can be used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ExpeditionWindow : MainWindow
{
	public ExpeditionMapUI mapUI;
	public ExpeditionWeatherUI weatherUI;
	public ExpeditionSupplyUpgradeUI supplyUpgradeUI;
	public Button prepareBattleBtn;
	public GameObject TutorialGameObject_1;
	public GameObject TutorialGameObject_2;

	protected override WindowType	GetWindowType()	{	return	WindowType.expedition;	}

	protected override void	InitWindow()
	{
		// The supply upgrade rows are filled here rather than in OnProcess_Open.
		if(null != this.supplyUpgradeUI)
			this.supplyUpgradeUI.Init();
	}

	protected override IEnumerator OnProcess_Open()
	{
		BattleHandle_Expedition.eventUpdateExpeditionInfo	+=	this.UpdateExpeditionInfo;
		// Draws with what the handle already holds, then asks the server for expedition info. The
		// subscription above redraws the screen each time eventUpdateExpeditionInfo fires, until
		// the window closes.
		this.UpdateExpeditionInfo();
		NetworkMgr.GetInstance().Request(new ProtoDefine.GameProtocol.C2S_ExpeditionInfo());

		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		BattleHandle_Expedition.eventUpdateExpeditionInfo	-=	this.UpdateExpeditionInfo;

		yield	return	null;
	}

	/// <summary>
	/// 지금 원정의 지형과 날씨, 원정에 들어갈 수 있으면 준비 버튼.
	/// </summary>
	private void	UpdateExpeditionInfo()
	{
		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		List<GDS_ClientDefine.GDS_ExpeditionStage>	stageGroup	= handle.curExpeditionStageGroup;
		// startBattleFieldID is one-based here: 1 maps to stageGroup[0], and 0 or a value past the
		// group leaves the map panel as it was.
		int	fieldIndex	= handle.startBattleFieldID - 1;

		if(null != this.mapUI && null != stageGroup && 0 <= fieldIndex && fieldIndex < stageGroup.Count)
			this.mapUI.Init(stageGroup[fieldIndex]);

		if(null != this.weatherUI)
			this.weatherUI.Init(handle.curWeatherID);

		UIMgr.SetInteractiveButton(this.prepareBattleBtn, handle.IsValidEnterExpedition());
	}
}
