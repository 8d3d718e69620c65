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
		// Initialised once when the window is created, not on every open.
		if(null != this.supplyUpgradeUI)
			this.supplyUpgradeUI.Init();
	}

	protected override IEnumerator OnProcess_Open()
	{
		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		// Only unsubscribes here; the matching subscription is not in this class.
		BattleHandle_Expedition.eventUpdateExpeditionInfo	-=	this.UpdateExpeditionInfo;

		yield	return	null;
	}
}
