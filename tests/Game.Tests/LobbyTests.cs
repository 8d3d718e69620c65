using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.ManagerFixture;

/// <summary>
/// Settings, tutorial and error log jobs.
/// </summary>
public class LobbyTests
{
	public LobbyTests()
	{
		Game.Tests.ManagerFixture.ResetClient();
	}

	[Fact]
	public void ThirdToneSavedOnTheCombatOptionsPanelReachesTheBattlesThirdToneObject()
	{
		DataStorage.Option_Game.SaveSkillThirdTone(true);
		GameObject thirdTone = new GameObject("thirdTone");
		new GameObject("battleThirdTone").AddComponent<BattleThridThon>()._objThridThon = thirdTone;

		GameObject panel = new GameObject("optionCombat");
		panel.SetActive(false);
		ActorGameOption option = panel.AddComponent<ActorGameOption>();
		Toggle[] toggles = Enumerable.Range(0, 6).Select(i => new GameObject("toggle" + i).AddComponent<Toggle>()).ToArray();
		option._combatOptionToggle = new ActorGameOption.CombatOptionToggle { ToggleHpBar = toggles[0], ToggleCombatText = toggles[1], ToggleSkillIcon = toggles[2], ToggleSkillName = toggles[3], ToggleThirdTone = toggles[4], ToggleDirection = toggles[5] };

		panel.SetActive(true);
		option._combatOptionToggle.ToggleThirdTone.isOn = false;
		panel.SetActive(false);

		Assert.False(thirdTone.activeSelf);
		DataStorage.Option_Game.SaveSkillThirdTone(true);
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

		// a report of another step's task does not advance the tutorial
		window.Task(TutorialTaskType.TutorialEnd, null);
		Assert.False(data.IsFinished);

		window.OnTouchInput();
		EngineLoop.Frame();

		Assert.True(data.IsFinished);
		Assert.False(go.activeSelf);
		Assert.False(window.BlockBackGround.activeSelf);
	}

	[Fact]
	public void MessageBoxAsksAndTakesTheAnswerEscapeAnsweringNo()
	{
		List<bool> answers = new List<bool>();
		LocalizeMgr.ChangeLanguage(LanguageType.English, false);

		Helper_MsgBox.ShowAsk(602, answers.Add, true);
		MessageBox box = MessageBox.Instance;
		Assert.True(box.gameObject.activeSelf);
		Assert.Equal("Empty this team?", box.messageDefault.descText.text);
		Assert.True(box.messageDefault.type_ok_cancel.activeSelf);

		GameMgr.OnEscapeFunc();
		Assert.False(box.gameObject.activeSelf);

		// the hidden box is shown again for the next question
		Helper_MsgBox.ShowAsk(602, answers.Add, true);
		box.OnClick_Ok();

		Assert.Equal(new[] { false, true }, answers);
		Assert.False(box.gameObject.activeSelf);
	}

	[Fact]
	public void BackWithNothingOpenAsksToQuitAndQuitEndsTheGame()
	{
		Game.Tests.ManagerFixture.ResetClient();
		EngineLoop.QuitRequested = false;

		GameMgr.OnEscapeFunc();
		SubWindow_GameQuit box = (SubWindow_GameQuit)UIMgr.Instance.GetSubWindow(SubWindowType.gamequit);
		Assert.True(box.gameObject.activeSelf);

		// Back on the box closes it and the game goes on
		GameMgr.OnEscapeFunc();
		Assert.False(box.gameObject.activeSelf);
		Assert.False(EngineLoop.QuitRequested);

		GameMgr.OnEscapeFunc();
		box.OnClick_GameQuit();
		Assert.True(EngineLoop.QuitRequested);
		EngineLoop.QuitRequested = false;
	}

	/// <summary>
	/// Nothing in the code opens the contents unlock window; it is opened here as an opener would,
	/// with the map type set first.
	/// </summary>
	[Fact]
	public void ContentsUnlockShowsTheOpenedContentAndClosesItself()
	{
		SubWindow_ContentsUnlock.mapType = GDE_MapType.Arena;
		SubWindow_ContentsUnlock window = (SubWindow_ContentsUnlock)UIMgr.OpenSubWindow(SubWindowType.contentsUnlock);
		EngineLoop.Frame();

		Assert.Equal(Helper_BattleStage.GetMapName(GDE_MapType.Arena), window.titleText.localizeTarget.text);
		Assert.Equal(LocalizeMgr.GetLocalizeString("ui_content_unlock_arena"), window.descText.localizeTarget.text);

		RunUntil(() => !window.gameObject.activeSelf);
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void ErrorLogIsPostedToTheLogServerOfTheSettings()
	{
		GameServerStandIn.Server server = new GameServerStandIn.Server(Path.Combine(Game.Tests.TestRun.DataPath, "server", "seed.json"));
		ExceptionHandler.logServerAddress = server.Start();
		try
		{
			string msg = "skill script missing " + Guid.NewGuid();
			string next = "rune script missing " + Guid.NewGuid();
			ExceptionHandler.Instance.SendLog(msg);
			ExceptionHandler.Instance.SendLog(msg);
			ExceptionHandler.Instance.SendLog(next);

			RunUntil(() => GameServerStandIn.LogAnswer.Logs.Contains(msg) && GameServerStandIn.LogAnswer.Logs.Contains(next));

			// the same log twice in a row is posted once
			Assert.Single(GameServerStandIn.LogAnswer.Logs, log => log == msg);
		}
		finally
		{
			server.Stop();
		}
	}
}

/// <summary>
/// The lobby with the account of the game server stand-in (seed hero 1001: the knight 10011), entered as the login
/// leads to it: its scene, its env and its UI from their views.
/// </summary>
public class LobbyTeamTests : Game.Tests.ManagerFixture
{
	[Fact]
	public void LobbyShowsTheHeroesOfTheCurrentBattleTeam()
	{
		BattleTeam team = BattleTeamMgr.GetCurrentBattleTeam();
		team.SetTeamMember(0, ActorDataMgr.Instance.GetActorData(1001));

		Lobby lobby = EnterLobby();
		RunUntil(() => null != lobby.LobbyEnv && 10011 == lobby.GetLobbyActorList()[0].loadedActorID);

		LobbyActor slot = lobby.GetLobbyActorList()[0];
		Assert.Equal(1001UL, slot.actorSerial);
		Assert.NotNull(slot.modelTarget);
		Assert.All(lobby.GetLobbyActorList().Where((_slot, i) => null == team.actorArray[i]), _slot => Assert.Equal(0, _slot.loadedActorID));
	}

	/// <summary>
	/// Each building of the lobby, touched as a player does (the side ones after the view button moved the lobby
	/// there), and each window button of the lobby UI opens its window.
	/// </summary>
	[Fact]
	public void LobbyBuildingsAndButtonsOpenTheirWindows()
	{
		Lobby lobby = EnterLobby();
		LobbyUI ui = UnityEngine.Object.FindObjectOfType<LobbyUI>();
		RunUntil(() => null != lobby.LobbyEnv);
		foreach (LobbyMenuObject building in lobby.LobbyEnv.GetComponentsInChildren<LobbyMenuObject>())
		{
			float x = building.transform.position.x;
			if (lobby.LobbyEnv.rightBottomTransform.position.x == x || lobby.LobbyEnv.leftTopTransform.position.x == x)
			{
				Touch(ui, x < 0 ? "ViewLeft" : "ViewRight");
				RunUntil(() => x == lobby.lobbyCamera.curTransform.position.x);
			}
			TouchBuilding(lobby, building.name);
			OpensAndCloses(building.openWindowType, building.openSubWindowType);
		}
		foreach (UIControl_MainWindow button in ui.GetComponentsInChildren<UIControl_MainWindow>(true))
		{
			Touch(button.gameObject);
			OpensAndCloses(button.windowType, SubWindowType.none);
		}
		// the sub menu shows its buttons (option, attendance, gifts)
		Touch(ui, "SubMenu/Open");
		foreach (UIControl_SubWindow button in ui.GetComponentsInChildren<UIControl_SubWindow>(true))
		{
			Touch(button.gameObject);
			OpensAndCloses(WindowType.none, button.subWindowType);
		}
		Touch(ui, "MiniChat");
		OpensAndCloses(WindowType.none, SubWindowType.chat);
	}

	static void OpensAndCloses(WindowType _main, SubWindowType _sub)
	{
		WindowUI window = WindowType.none != _main ? (WindowUI)UIMgr.Instance.GetMainWindow(_main) : UIMgr.Instance.GetSubWindow(_sub);
		RunUntil(() => window.isVisible);
		if (WindowType.none != _main)
			UIMgr.CloseWindow(_main);
		else
			UIMgr.CloseSubWindow(_sub);
		RunUntil(() => !window.isVisible);
	}

	/// <summary>
	/// Hidden and shown again, the lobby UI hooked its view buttons a second time: at the right view, one press of
	/// the left button counted two steps and showed the buttons of the left view while the lobby came to the centre.
	/// </summary>
	[Fact]
	public void LobbyViewButtonMovesOneStepAfterTheLobbyUIWasShownAgain()
	{
		EnterLobby();
		LobbyUI ui = UnityEngine.Object.FindObjectOfType<LobbyUI>();
		Touch(ui, "ViewRight");
		ui.gameObject.SetActive(false);
		ui.gameObject.SetActive(true);

		Touch(ui, "ViewLeft");
		Assert.True(ui.lobbyViewLeftButton.gameObject.activeSelf);
		Assert.True(ui.lobbyViewRightButton.gameObject.activeSelf);
	}

	[Fact]
	public void LobbyMenuOfAContentTheServerSwitchedOffRefusesWithTheLockNoticeInsteadOfItsWindow()
	{
		Lobby lobby = EnterLobby();
		RunUntil(() => null != lobby.LobbyEnv);
		LobbyMenuObject menu = lobby.LobbyEnv.transform.Find("EndlessTower").GetComponent<LobbyMenuObject>();
		Assert.False(menu.lockImageObj.activeSelf);
		server.seed.lockMapTypes.Add((int)GDE_MapType.EndlessTower);
		ContentsUnlockChecker.Instance.TryContentsOnOff();
		RunUntil(() => ContentsUnlockChecker.Instance.IsLockContents(GDE_MapType.EndlessTower));
		Assert.True(menu.lockImageObj.activeSelf);

		LocalizeMgr.ChangeLanguage(LanguageType.English, false);
		TouchBuilding(lobby, "EndlessTower");
		Assert.Equal(Helper_BattleStage.GetMapName(GDE_MapType.EndlessTower) + " is not open yet.", MessageBox.Instance.messageDefault.descText.text);
		Assert.False(UIMgr.Instance.GetMainWindow(WindowType.endlessTower).gameObject.activeSelf);
		MessageBox.Instance.OnClick_Ok();
	}
}

/// <summary>
/// The options window as the lobby opens it (its view: tabs, panels, sliders, toggles, buttons).
/// </summary>
public class OptionTests : Game.Tests.ManagerFixture
{
	// the lobby's sub menu and its option button
	static SubWindow_Option OpenOptions()
	{
		EnterLobby();
		LobbyUI ui = UnityEngine.Object.FindObjectOfType<LobbyUI>();
		Touch(ui, "SubMenu/Open");
		Touch(ui, "SubMenu/Panel/Option");
		SubWindow_Option option = UnityEngine.Object.FindObjectOfType<SubWindow_Option>();
		EngineLoop.Frame();
		return option;
	}

	[Fact]
	public void SoundBatteryAndLanguageAreSavedAsTheirPanelsClose()
	{
		DataStorage.Option_Game.SaveBatterySavingMode(false);
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Game");
		option.optionGame.optionSlider.BatterySavingMode.value = 1f;
		option.optionGame.optionSlider.BGMVolume.value = 0.25f;

		Touch(option, "Tabs/Language");
		Assert.True(DataStorage.Option_Game.LoadBatterySavingMode());
		Assert.Equal(15, Application.targetFrameRate);
		Assert.Equal(0.25f, DataStorage.Option_Sound.LoadBGMVolume());

		Touch(option, "Language/Korean");
		Touch(option, "Close");
		Assert.False(option.gameObject.activeSelf);
		Assert.Equal(LanguageType.Korean, LocalizeMgr.languageType);
		Assert.Equal("Korean", PlayerPrefs.GetString("option_language"));
		DataStorage.Option_Game.SaveLanguage(LanguageType.English);
		LocalizeMgr.ChangeLanguage(LanguageType.English, false);
		DataStorage.Option_Game.SaveBatterySavingMode(false);
	}

	[Fact]
	public void LogOutAsksThenTheGameStartsAgainAndLogsBackIn()
	{
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		NKBaseSDK.SetNKLoginData("uuid", "token");

		Touch(option, "Account/Logout");
		Assert.Equal(LocalizeMgr.GetLocalizeString("msgbox_logout"), MessageBox.Instance.messageDefault.descText.text);
		MessageBox.Instance.OnClick_Ok();

		Assert.False(NKBaseSDK.isLogin);
		// the game starts again from its logo and logs in to the lobby (the servers of config.json)
		GameServerStandIn.Server again = Program.StartServer(EngineLoop.DataPath);
		try
		{
			RunUntil(() => GameObject.Find("scene_0") != null);
			Program.Run(EngineLoop.FrameCount + 20000, () => UnityEngine.Object.FindObjectOfType<LobbyUI>() != null);
			Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);
		}
		finally
		{
			again.Stop();
		}
	}

	[Fact]
	public void NicknameChangedFromTheOptionsAfterATakenNameIsRefused()
	{
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		Touch(option, "Account/NickName");
		SubWindow_ChangeNickName window = UnityEngine.Object.FindObjectOfType<SubWindow_ChangeNickName>();
		Assert.Equal("Tester", window.curNickNameText.text);

		foreach (string name in new[] { "Tester", "Renamed" })
		{
			window.inputNickName.text = name;
			window.inputNickName.onEndEdit.Invoke(name);
			RunUntil(() => !NetworkMgr.GetInstance().isRequestingStatus());
			Touch(window, "Change");
		}
		RunUntil(() => "Renamed" == AccountMgr.Instance.nickName);

		Assert.Equal("Renamed", server.seed.account.nickname);
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void CartoonReplayShownFromTheOptionsAndBackLeavesTheCartoonTheReplayAndTheOptions()
	{
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		Touch(option, "Account/Cartoon");
		SubwindowCartoonRepeat replay = UnityEngine.Object.FindObjectOfType<SubwindowCartoonRepeat>();
		EngineLoop.Frame();
		Assert.Equal(2, replay.scrollContent.itemCount);

		Touch(replay, "Show");
		CartoonComponent cartoon = replay.GetComponentInChildren<CartoonComponent_Replay>();
		GameMgr.OnEscapeFunc();
		RunUntil(() => !cartoon.isPlaying);
		GameMgr.OnEscapeFunc();
		Assert.False(replay.gameObject.activeSelf);
		GameMgr.OnEscapeFunc();
		Assert.False(option.gameObject.activeSelf);
	}

	[Fact]
	public void PushSettingsFromTheOptionsAreSavedSentAndTheAnswerClosesThem()
	{
		DataStorage.Option_Push.SaveAllPushAlram(false);
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Game");
		Touch(option, "Game/Push");
		subwindowPushOption window = UnityEngine.Object.FindObjectOfType<subwindowPushOption>();
		Slider all = window.optionGame.optionSlider.AllAlram.AlramSlider;
		// the slider stands at 1 for all push off
		Assert.Equal(1f, all.value);

		all.value = 0f;
		Touch(window, "Save");
		RunUntil(() => !window.gameObject.activeSelf);

		Assert.True(DataStorage.Option_Push.LoadAllPushAlram());
	}
}
