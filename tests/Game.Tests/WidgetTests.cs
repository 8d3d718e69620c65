using Xunit;

public class WidgetTests : Game.Tests.ManagerFixture
{
	/// <summary>
	/// A sub-window opened over a main window (the endless tower's drop info, from the lobby's tower): Back closes
	/// the top one first, then the main window.
	/// </summary>
	[Fact]
	public void BackClosesTheSubWindowOverAMainWindowFirst()
	{
		SubWindowType closedSub = SubWindowType.none;
		WindowType closedMain = WindowType.none;
		System.Action<SubWindowType> onClosedSub = type => closedSub = type;
		System.Action<WindowType> onClosedMain = type => closedMain = type;
		UIMgr.eventClosedSubWindow += onClosedSub;
		UIMgr.eventCloseWindow += onClosedMain;
		try
		{
			TouchBuilding(EnterLobby(), "EndlessTower");
			WindowUI main = UIMgr.Instance.GetMainWindow(WindowType.endlessTower);
			RunUntil(() => main.isVisible);
			Touch(main, "DropInfo");
			WindowUI sub = UIMgr.Instance.GetSubWindow(SubWindowType.endlessTowerDropInfo);
			RunUntil(() => sub.isVisible);

			GameMgr.OnEscapeFunc();

			Assert.Equal(SubWindowType.endlessTowerDropInfo, closedSub);
			Assert.False(sub.gameObject.activeSelf);
			Assert.True(main.isVisible);

			GameMgr.OnEscapeFunc();

			Assert.Equal(WindowType.endlessTower, closedMain);
			Assert.False(main.gameObject.activeSelf);
		}
		finally
		{
			UIMgr.eventClosedSubWindow -= onClosedSub;
			UIMgr.eventCloseWindow -= onClosedMain;
		}
	}
}
