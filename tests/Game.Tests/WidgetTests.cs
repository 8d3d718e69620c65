using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WidgetTests
{
	public WidgetTests()
	{
		Game.Tests.ManagerFixture.ResetClient();
	}

	[Fact]
	public void ServerListIsFilledFromTheServerNamesAndAClickedServerGetsTheCheck()
	{
		GameServer.ClearAuthServerNames();
		GameServer.SetAuthServerNames("BT3_1");
		GameServer.SetAuthServerNames("BT3_2");
		GameServer.SetAuthServerNames("BT3_3");

		// the list item as its prefab holds it: name, touch slot and check mark
		GameObject prefab = new GameObject("serverItem");
		prefab.SetActive(false);
		ServerSelectListItem prefabItem = prefab.AddComponent<ServerSelectListItem>();
		prefabItem.TouchSlot = prefab.AddComponent<TouchSlotUI>();
		prefabItem.CheckObject = new GameObject("check");
		prefabItem.CheckObject.transform.SetParent(prefab.transform, false);

		GameObject listObj = new GameObject("serverList");
		listObj.SetActive(false);
		ScrollContent_ServerSelectListItem content = new GameObject("content").AddComponent<ScrollContent_ServerSelectListItem>();
		content.itemPrefab = prefab;
		OptionUI_ServerSelect_List list = listObj.AddComponent<OptionUI_ServerSelect_List>();
		list.ServerSelectListScrollContent = content;

		listObj.SetActive(true);

		ServerSelectListItem[] items = content.GetComponentsInChildren<ServerSelectListItem>();
		Assert.Equal(new[] { "BT3_1", "BT3_2", "BT3_3" }, items.Select(item => item.curServerName));
		// the current server is checked
		Assert.Equal(items.Select(item => item.curServerName == GameServer.curGameServerName), items.Select(item => item.CheckObject.activeSelf));

		items[1].TouchSlot.OnPointerClick(new PointerEventData(EventSystem.current));

		Assert.Equal(new[] { false, true, false }, items.Select(item => item.CheckObject.activeSelf));
		Assert.Equal(1, content.GetInstanceObjectIndex(items[1].gameObject));
	}

	[Fact]
	public void WindowsOpenThroughUIMgrAndEscapeClosesTheTopOneFirst()
	{
		// the window scenes as their bundles hold them: a root named after the scene, with its window
		TeamArenaWindow main = new GameObject(MainWindowScene.GetSceneName(WindowType.teamArena)).AddComponent<TeamArenaWindow>();
		SubWindow_ItemTooltip sub = new GameObject(SubWindowScene.GetSceneName(SubWindowType.itemTooltip)).AddComponent<SubWindow_ItemTooltip>();

		SubWindowType closedSub = SubWindowType.none;
		WindowType closedMain = WindowType.none;
		System.Action<SubWindowType> onClosedSub = type => closedSub = type;
		System.Action<WindowType> onClosedMain = type => closedMain = type;
		UIMgr.eventClosedSubWindow += onClosedSub;
		UIMgr.eventCloseWindow += onClosedMain;
		try
		{
			UIMgr.OpenWindow(WindowType.teamArena);
			for (int i = 0; i < 10 && !main.isVisible; ++i)
				EngineLoop.Frame();
			UIMgr.OpenSubWindow(SubWindowType.itemTooltip);
			for (int i = 0; i < 10 && !sub.isVisible; ++i)
				EngineLoop.Frame();

			Assert.True(main.isVisible && main.gameObject.activeSelf);
			Assert.True(sub.isVisible && sub.gameObject.activeSelf);

			GameMgr.OnEscapeFunc();

			Assert.Equal(SubWindowType.itemTooltip, closedSub);
			Assert.False(sub.gameObject.activeSelf);
			Assert.True(main.isVisible);

			GameMgr.OnEscapeFunc();

			Assert.Equal(WindowType.teamArena, closedMain);
			Assert.False(main.gameObject.activeSelf);
		}
		finally
		{
			UIMgr.eventClosedSubWindow -= onClosedSub;
			UIMgr.eventCloseWindow -= onClosedMain;
		}
	}
}
