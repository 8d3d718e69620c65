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

	/// <summary>
	/// Nothing in the code opens the max-level window; opened as an opener would, it closes itself after its three
	/// seconds (its auto-close was never started).
	/// </summary>
	[Fact]
	public void ActorMaxLevelClosesItself()
	{
		SubWindow window = UIMgr.OpenSubWindow(SubWindowType.actorMaxLevel);
		RunUntil(() => window.isVisible);

		RunUntil(() => !window.gameObject.activeSelf);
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
	/// The lobby's dictionary button counts the entries the Dictionary window marks (its hero held, a second copy once)
	/// over the entries its group tabs list.
	/// </summary>
	[Fact]
	public void LobbyDictionaryCountsTheEntriesTheDictionaryMarks()
	{
		server.seed.heroes.Add(new ProtoDefine.GameProtocol.DefHero { heroUid = 2001, heroId = 10011 });
		NetworkMgr.GetInstance().TryLogin("tester", "secret");
		RunUntil(() => null != ActorDataMgr.Instance.GetActorData(2001));
		EnterLobby();
		string count = UnityEngine.Object.FindObjectOfType<LobbyUI_DictionaryHero>().heroText.text;

		Touch(UnityEngine.Object.FindObjectOfType<LobbyUI>(), "Dictionary");
		DictionaryWindow window = (DictionaryWindow)UIMgr.Instance.GetMainWindow(WindowType.dictionary);
		int listed = 0, marked = 0;
		for (int group = 1; group <= 3; ++group)
		{
			Touch(window, "Lists/Actors/Groups/" + group);
			ScrollContent_ActorCardSlotUI cards = window.actorListUI.scrollContent;
			listed += cards.itemCount;
			marked += Enumerable.Range(0, cards.itemCount).Count(i => cards.GetInstance(i).checkImage.activeSelf);
		}
		Assert.Equal("2/3", marked + "/" + listed);
		Assert.Equal(marked + "/" + listed, count);
	}

	/// <summary>
	/// The lobby tutorial's dialog goes on at the touch of its next button, before its wait runs out; a report of
	/// another step's task does not advance it.
	/// </summary>
	[Fact]
	public void LobbyTutorialGoesOnAtTheTouchOfTheDialogsNextButton()
	{
		Account.TUTORIAL.Remove(2);
		System.Reflection.FieldInfo loaded = typeof(Lobby).GetField("_tutorialDatas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		loaded.SetValue(null, null);
		EnterLobby();
		TutorialWindow window = UnityEngine.Object.FindObjectOfType<TutorialWindow>();
		RunUntil(() => window.Dialog.NextButton.interactable);
		Assert.True(window.BlockBackGround.activeSelf);

		window.Task(TutorialTaskType.TutorialEnd, null);
		Assert.True(window.gameObject.activeSelf);

		Touch(window, "Dialog/Next");
		EngineLoop.Frame();
		Assert.False(window.gameObject.activeSelf);
		Assert.False(window.BlockBackGround.activeSelf);
		RunUntil(() => Account.TUTORIAL.Contains(2));
		// the finished tutorial data is read again by the next lobby
		loaded.SetValue(null, null);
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
		WindowUI window = WindowType.none != _main ? UIMgr.Instance.GetMainWindow(_main) : UIMgr.Instance.GetSubWindow(_sub);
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

	/// <summary>
	/// A window opened while the view button's move runs and closed with Back brings the lobby to the centre, where it
	/// stays (the move ran on to the right view), and the next press moves one step.
	/// </summary>
	[Fact]
	public void LobbyStaysAtTheCentreAfterAWindowOpenedDuringAViewMoveCloses()
	{
		Lobby lobby = EnterLobby();
		RunUntil(() => null != lobby.LobbyEnv);
		LobbyUI ui = UnityEngine.Object.FindObjectOfType<LobbyUI>();
		float centre = lobby.lobbyCamera.curTransform.position.x, right = lobby.LobbyEnv.rightBottomTransform.position.x;
		Touch(ui, "ViewRight");
		EngineLoop.Frame();
		Touch(ui, "Hero");
		RunUntil(() => UIMgr.Instance.GetMainWindow(WindowType.actorInfo).isVisible);
		GameMgr.OnEscapeFunc();
		for (int i = 0; i < 200; ++i)
			EngineLoop.Frame();
		Assert.Equal(centre, lobby.lobbyCamera.curTransform.position.x);

		Touch(ui, "ViewRight");
		RunUntil(() => right == lobby.lobbyCamera.curTransform.position.x);
		Assert.False(ui.lobbyViewRightButton.gameObject.activeSelf);
	}

	[Fact]
	public void LobbyMenuOfAContentTheServerSwitchedOffRefusesWithTheLockNoticeInsteadOfItsWindow()
	{
		Lobby lobby = EnterLobby();
		RunUntil(() => null != lobby.LobbyEnv);
		LobbyMenuObject menu = lobby.LobbyEnv.transform.Find("EndlessTower").GetComponent<LobbyMenuObject>();
		Assert.False(menu.lockImageObj.activeSelf);
		server.seed.lockMapTypes.Add((int)GDE_MapType.EndlessTower);
		server.seed.lockMapTypes.Add((int)GDE_MapType.Arena);
		ContentsUnlockChecker.Instance.TryContentsOnOff();
		RunUntil(() => ContentsUnlockChecker.Instance.IsLockContents(GDE_MapType.EndlessTower));
		Assert.True(menu.lockImageObj.activeSelf);

		LocalizeMgr.ChangeLanguage(LanguageType.English, false);
		TouchBuilding(lobby, "EndlessTower");
		Assert.Equal(Helper_BattleStage.GetMapName(GDE_MapType.EndlessTower) + " is not open yet.", MessageBox.Instance.messageDefault.descText.text);
		Assert.False(UIMgr.Instance.GetMainWindow(WindowType.endlessTower).gameObject.activeSelf);
		Touch(MessageBox.Instance, "Default/TypeOk/Ok");
		TouchBuilding(lobby, "Arena");
		Assert.Equal("Arena is not open yet.", MessageBox.Instance.messageDefault.descText.text);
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
		// the options hold no coupon panel: none runs
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<OptionUI_Coupon>());
		Touch(option, "Tabs/Game");
		option.optionGame.optionSlider.BatterySavingMode.value = 1f;
		option.optionGame.optionSlider.BGMVolume.value = 0.25f;
		option.optionGame.optionSlider.LowSpecMode.value = 1f;

		Touch(option, "Tabs/Language");
		Assert.True(DataStorage.Option_Game.LoadBatterySavingMode());
		Assert.Equal(15, Application.targetFrameRate);
		Assert.Equal(0.25f, DataStorage.Option_Sound.LoadBGMVolume());
		Assert.True(DataStorage.Option_Game.LoadLowSpecMode());

		// the language toggles are one group: a touch checks one and clears the other
		OptionUI_Language.LanguageToggleObject toggles = option.optionLanguage.languageToggle;
		Touch(option, "Language/Korean");
		Assert.False(toggles.English.isOn);
		Touch(option, "Language/English");
		Assert.False(toggles.Korean.isOn);
		Touch(option, "Language/Korean");
		Assert.True(toggles.Korean.isOn);
		// the language is taken as its panel closes: the labels shown follow it, in its font
		Touch(option, "Tabs/Account");
		LocalizeString label = option.optionAccount.txtLogoutText;
		Assert.Equal(LocalizeMgr.GetLocalizeString(label.key), label.localizeTarget.text);
		Assert.NotEqual(label.key, label.localizeTarget.text);
		Assert.Equal("Korean_Bold", label.localizeTarget.font.name);
		Touch(option, "Close");
		Assert.False(option.gameObject.activeSelf);
		Assert.Equal(LanguageType.Korean, LocalizeMgr.languageType);
		Assert.Equal("Korean", PlayerPrefs.GetString("option_language"));
		DataStorage.Option_Game.SaveLanguage(LanguageType.English);
		LocalizeMgr.ChangeLanguage(LanguageType.English, false);
		DataStorage.Option_Game.SaveBatterySavingMode(false);
		DataStorage.Option_Game.SaveLowSpecMode(false);
	}

	/// <summary>
	/// The combat panel of the game options saves its toggles as it closes; the HP bar toggle is stored inverted
	/// (as the bar's timer).
	/// </summary>
	[Fact]
	public void CombatOptionsAreSavedAsTheirPanelCloses()
	{
		DataStorage.Option_Game.SaveSkillThirdTone(true);
		DataStorage.Option_Game.SaveHPBarTimer(false);
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Game");
		ActorGameOption.CombatOptionToggle toggles = option.optionGame.GetComponentInChildren<ActorGameOption>()._combatOptionToggle;
		Assert.True(toggles.ToggleThirdTone.isOn);
		Assert.True(toggles.ToggleHpBar.isOn);

		Touch(option, "Game/Combat/ThirdTone");
		Touch(option, "Game/Combat/HpBar");
		Touch(option, "Tabs/Account");

		Assert.False(DataStorage.Option_Game.LoadSkillThirdTone());
		Assert.True(DataStorage.Option_Game.LoadHPBarTimer());
		DataStorage.Option_Game.SaveSkillThirdTone(true);
		DataStorage.Option_Game.SaveHPBarTimer(false);
	}

	/// <summary>
	/// The account panel shows the player's nickname and the game version, holds no nickname change (it has no start), and
	/// lists the servers of the start-up with the current one checked; a touched server takes the check.
	/// </summary>
	[Fact]
	public void ServerListOfTheAccountPanelChecksTheTouchedServer()
	{
		GameServer.ClearAuthServerNames();
		GameServer.SetAuthServerNames("BT3_1");
		GameServer.SetAuthServerNames("BT3_2");
		GameServer.SetAuthServerNames("BT3_3");
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		Assert.Equal("Tester", option.transform.Find("Account/NickName").GetComponent<Text>().text);
		Assert.EndsWith("2.0.9", option.transform.Find("Account/Version").GetComponent<Text>().text);
		Assert.DoesNotContain(option.GetComponentsInChildren<UIControl_SubWindow>(true), button => SubWindowType.changeNickName == button.subWindowType);

		ServerSelectListItem[] items = option.optionAccount.GetComponentsInChildren<ServerSelectListItem>();
		Assert.Equal(new[] { "BT3_1", "BT3_2", "BT3_3" }, items.Select(item => item.curServerName));
		Assert.Equal(items.Select(item => item.curServerName == GameServer.curGameServerName), items.Select(item => item.CheckObject.activeSelf));

		Touch(items[1].gameObject);
		Assert.Equal(new[] { false, true, false }, items.Select(item => item.CheckObject.activeSelf));
	}

	/// <summary>
	/// The game reset pop-up of the account panel takes the shown code (typed without its spaces), then clears the
	/// saved account and options and starts the game again from the logo.
	/// </summary>
	[Fact]
	public void GameResetTakesTheShownCodeThenClearsTheAccountAndRestarts()
	{
		DataStorage.User.SaveID("player");
		DataStorage.Option_Sound.SaveBGMVolume(0.25f);
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		Touch(option, "Account/Reset");
		OptionPopup_GameReset reset = option.optionAccount.GetComponentInChildren<OptionPopup_GameReset>();

		string code = reset.captchaText.text.Replace(" ", "");
		Assert.Equal(6, code.Length);
		reset.captchaInputField.text = code.Substring(0, 5);
		Touch(option, "Account/GameReset/Accept");
		Assert.Equal("player", DataStorage.User.LoadID());

		reset.captchaInputField.text = code;
		Touch(option, "Account/GameReset/Accept");
		Assert.Equal(string.Empty, DataStorage.User.LoadID());
		Assert.Equal(DataStorage.Option_Sound.Default_BGMVolume, DataStorage.Option_Sound.LoadBGMVolume());
		RunUntil(() => null != UnityEngine.Object.FindObjectOfType<Logo>());
	}

	[Fact]
	public void LogOutAsksThenTheGameStartsAgainAndLogsBackIn()
	{
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Account");
		NKBaseSDK.SetNKLoginData("uuid", "token");

		// the box's Cancel keeps the session, its OK logs out
		Touch(option, "Account/Logout");
		Touch(MessageBox.Instance, "Default/TypeOkCancel/Cancel");
		Assert.True(NKBaseSDK.isLogin);
		Touch(option, "Account/Logout");
		Assert.Equal(LocalizeMgr.GetLocalizeString("msgbox_logout"), MessageBox.Instance.messageDefault.descText.text);
		int explorePush = DefinePush.GetPushID(PushType.explore);
		DataStorage.Option_Push.SavePushTimer(explorePush, 60000);
		Touch(MessageBox.Instance, "Default/TypeOkCancel/Ok");

		Assert.False(NKBaseSDK.isLogin);
		// the pushes set for the account are cleared with it
		Assert.Equal(0, DataStorage.Option_Push.LoadPushTimer(explorePush));
		// the game starts again from its logo and logs in to the lobby (the servers of config.json)
		GameServerStandIn.Server again = Program.StartServer(EngineLoop.DataPath);
		try
		{
			RunUntil(() => GameObject.Find("scene_0") != null);
			Program.Run(EngineLoop.FrameCount + 20000, () => UnityEngine.Object.FindObjectOfType<LobbyUI>() != null);
			Assert.Equal(NetState.Lobby, NetworkMgr.GetInstance().CurrentState);

			// the windows open at the log out left no Back handler behind: Back asks to quit, Cancel goes on, Quit quits
			RunUntil(() => UnityEngine.Object.FindObjectOfType<LoadScene>() == null);
			EngineLoop.QuitRequested = false;
			GameMgr.OnEscapeFunc();
			SubWindow_GameQuit quit = (SubWindow_GameQuit)UIMgr.Instance.GetSubWindow(SubWindowType.gamequit);
			Assert.True(quit.gameObject.activeSelf);
			Touch(quit, "Cancel");
			Assert.False(quit.gameObject.activeSelf);
			GameMgr.OnEscapeFunc();
			Touch(quit, "Quit");
			Assert.True(EngineLoop.QuitRequested);
		}
		finally
		{
			EngineLoop.QuitRequested = false;
			again.Stop();
		}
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

		// the picked cartoon's title; its show (a blank scene: no art ships) runs until Back exits it, then hides
		Text title = replay.cartoonExplation.TitleString.localizeTarget;
		Assert.Equal(LocalizeMgr.GetLocalizeString("ca_charupdate_title_1"), title.text);
		Assert.NotEqual("ca_charupdate_title_1", title.text);
		Touch(replay, "Show");
		CartoonComponent cartoon = replay.GetComponentInChildren<CartoonComponent_Replay>();
		for (int i = 0; i < 100; ++i)
			EngineLoop.Frame();
		Assert.True(cartoon.isPlaying);
		GameMgr.OnEscapeFunc();
		RunUntil(() => !cartoon.isPlaying);
		EngineLoop.Frame();
		Assert.False(cartoon.gameObject.activeSelf);

		// the scenario tab lists the scenarios of the first difficulty, its info the first one's title and story
		Touch(replay, "Tabs/Scenario");
		Assert.Equal(1, replay.scrollContent.itemCount);
		Assert.Equal(LocalizeMgr.GetLocalizeString("ui_cartoon_1"), title.text);
		Assert.NotEqual("ui_cartoon_1", title.text);
		Assert.NotEqual("ui_cartoon_1_desc", replay.cartoonExplation.DescString.localizeTarget.text);
		// its show (Cartoon0) plays until the cartoon's exit button is touched
		Touch(replay, "Show");
		for (int i = 0; i < 100; ++i)
			EngineLoop.Frame();
		Assert.True(cartoon.isPlaying);
		Touch(replay, "Cartoon/Exit");
		RunUntil(() => !cartoon.isPlaying);
		GameMgr.OnEscapeFunc();
		Assert.False(replay.gameObject.activeSelf);
		// the options window behind still shows its Account panel: the replay's tabs are not its own
		Assert.True(option.optionAccount.gameObject.activeSelf);
		Assert.False(option.optionLanguage.gameObject.activeSelf);
		GameMgr.OnEscapeFunc();
		Assert.False(option.gameObject.activeSelf);
	}

	[Fact]
	public void PushSettingsAndQuietHoursFromTheOptionsAreSavedSentAndTheAnswerClosesThem()
	{
		DataStorage.Option_Push.SaveAllPushAlram(false);
		SubWindow_Option option = OpenOptions();
		Touch(option, "Tabs/Game");
		Touch(option, "Game/Push");
		subwindowPushOption window = UnityEngine.Object.FindObjectOfType<subwindowPushOption>();
		Slider all = window.optionGame.optionSlider.AllAlram.AlramSlider;
		// the slider stands at 1 for all push off
		Assert.Equal(1f, all.value);

		// the night slider shows the quiet hours; their editor saves them as it closes
		window.optionGame.optionSlider.AlarmTime.AlramSlider.value = 1f;
		Touch(window, "Push/Timer/Edit");
		PushOptionTimer editor = window.GetComponentInChildren<PushOptionTimer>();
		int endMinutes = DataStorage.Option_Push.LoadEndTimeSpan().Minutes;
		// a field left with letters or cleared gets back the value it had
		editor.StartTimer._HourInputField.text = "ab";
		editor.StartTimer._HourInputField.onEndEdit.Invoke("ab");
		Assert.Equal(DataStorage.Option_Push.LoadStartTimeSpan().Hours.ToString(), editor.StartTimer._HourInputField.text);
		editor.EndTimer._MinInputField.text = "";
		editor.EndTimer._MinInputField.onEndEdit.Invoke("");
		editor.StartTimer._HourInputField.text = "23";
		Touch(window, "Push/TimerEdit/Close");
		Assert.Equal(23, DataStorage.Option_Push.LoadStartTimeSpan().Hours);
		Assert.Equal(endMinutes, DataStorage.Option_Push.LoadEndTimeSpan().Minutes);
		Assert.StartsWith("23 : ", window.optionGame._OptionPushTimer._StartTimerOption.TimeText.text);

		all.value = 0f;
		Touch(window, "Save");
		RunUntil(() => !window.gameObject.activeSelf);

		Assert.True(DataStorage.Option_Push.LoadAllPushAlram());
	}
}
