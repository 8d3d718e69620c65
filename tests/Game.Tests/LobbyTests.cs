using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Settings, tutorial and error log jobs.
/// </summary>
public class LobbyTests
{
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 20000 && !done(); ++i)
		{
			EngineLoop.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	[Fact]
	public void GameOptionChangedOnTheOptionsPanelIsSavedAndAppliedWhenThePanelCloses()
	{
		DataStorage.Option_Game.SaveBatterySavingMode(false);

		GameObject panel = new GameObject("optionGame");
		panel.SetActive(false);
		OptionUI_Game option = panel.AddComponent<OptionUI_Game>();
		Slider battery = new GameObject("batterySaving").AddComponent<Slider>();
		option.optionSlider.BatterySavingMode = battery;

		panel.SetActive(true);
		Assert.Equal(0f, battery.value);

		battery.value = 1f;
		Assert.False(DataStorage.Option_Game.LoadBatterySavingMode());

		panel.SetActive(false);

		Assert.True(DataStorage.Option_Game.LoadBatterySavingMode());
		Assert.Equal(15, Application.targetFrameRate);
	}

	[Fact]
	public void TutorialStepAdvancesOnTouchAndTheLastStepFinishesTheTutorial()
	{
		GameObject go = new GameObject("tutorial");
		go.SetActive(false);
		TutorialWindow window = go.AddComponent<TutorialWindow>();
		window.BlockBackGround = new GameObject("block");
		GameObject dialog = new GameObject("dialog");
		dialog.SetActive(false);
		window.Dialog = dialog.AddComponent<TutorialDialog>();

		TutorialData data = new TutorialData();
		data.taskList = new List<BaseTutorialTask>
		{
			Helper_Tutorial.CreateTask(TutorialTaskType.WaitInputTouch, "100"),
			Helper_Tutorial.CreateTask(TutorialTaskType.TutorialEnd, null),
		};
		window.SetTutorialData(data);
		window.OpenWindow();
		EngineLoop.Frame();

		Assert.True(window.BlockBackGround.activeSelf);
		Assert.False(data.IsFinished);

		window.OnTouchInput();
		EngineLoop.Frame();

		Assert.True(data.IsFinished);
		Assert.False(go.activeSelf);
		Assert.False(window.BlockBackGround.activeSelf);
	}

	[Fact]
	public void ErrorLogIsPostedToTheLogServerOfTheSettings()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "data", "server", "seed.json")))
			dir = Path.GetDirectoryName(dir);
		GameServerStandIn.Server server = new GameServerStandIn.Server(Path.Combine(dir, "data", "server", "seed.json"));
		ExceptionHandler.logServerAddress = server.Start();
		try
		{
			string msg = "skill script missing " + Guid.NewGuid();
			ExceptionHandler.Instance.SendLog(msg);

			RunUntil(() => GameServerStandIn.LogAnswer.Logs.Contains(msg));

			Assert.Contains(msg, GameServerStandIn.LogAnswer.Logs);
		}
		finally
		{
			server.Stop();
		}
	}
}
