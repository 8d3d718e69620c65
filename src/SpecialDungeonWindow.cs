/*
 * Main window pairing the dungeon group list with the map list of the selected group. While the
 * window is open, list-change events from both raid handles and the hero handle's friend event
 * rebuild the group list. A group selection reloads the map list and points the help link at the
 * page for that type. Friend list changes resend the hero dungeon query.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SpecialDungeonWindow : MainWindow
{
	/// <summary>
	/// Child indexes of helpLink for raid-type and special-type groups; a hero-type group leaves
	/// ChildIndex as it was.
	/// </summary>
	const int N_RAID_HALP_CHILD_INDEX = 0;
	const int N_ANCIENT_HALP_CHILD_INDEX = 3;

	public SpecialDungeonList dungeonList;
	public SpecialDungeonMapList dungeonMapList;
	public HelpLink helpLink;
	public GameObject TutorialGameObject_1;
	
	protected override WindowType GetWindowType()
	{
		return WindowType.specialDungeon;
	}

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Subscribes what OnProcess_Close removes, then fills the dungeon list.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		BattleHandle_SpecialDungeon.eventChangedSpecialList += InitList;
		BattleHandle_AncientGodRaid.eventChangedSpecialList += InitList;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup += OnChangeDugeonMap;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup += OnChangeDugeonMap;
		FriendDataMgr.eventChangedFriendList += OnChangedFriendList;
		BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon += InitList;
		// The query goes out before the first build; InitList is also subscribed to
		// eventOpenFriendHeroDungeon, so the list rebuilds each time that event fires.
		SendHeroDungeonList();
		InitList();
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		BattleHandle_SpecialDungeon.eventChangedSpecialList -= InitList;
		BattleHandle_AncientGodRaid.eventChangedSpecialList -= InitList;
		BattleHandle_AncientGodRaid.eventSelectedSpecialDungeonGroup -= OnChangeDugeonMap;
		BattleHandle_SpecialDungeon.eventSelectedSpecialDungeonGroup -= OnChangeDugeonMap;
		FriendDataMgr.eventChangedFriendList -= OnChangedFriendList;
		BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon -= InitList;

		yield return null;
	}

	void InitList()
	{
		if (null != dungeonList)
		{
			dungeonList.Init();
		}
	}

	void OnChangedFriendList()
	{
		SendHeroDungeonList();
	}

	/// <summary>
	/// 창이 열릴 때와 친구 목록이 바뀔 때 친구들의 영웅 던전을 묻는다.
	/// </summary>
	void SendHeroDungeonList()
	{
		BattleHandle_HeroDungeon handle = (BattleHandle_HeroDungeon)BattleHandle.GetBattleHandler(GDE_MapType.HeroDungeon);
		handle.FindFriendHeroDungeon(AccountMgr.Instance.accountUid);
	}

	void OnChangeDugeonMap(DungeonData data)
	{
		// Called before the null checks, so a null selection still resets the map list to zero
		// items.
		dungeonMapList.InitSpecialDungeon(data);

		if (helpLink == null || data == null)
		{
			return;
		}
			
		if(data.eListType == SpeciaDungeonListItemType.special)
		{
			helpLink.ChildIndex = N_ANCIENT_HALP_CHILD_INDEX;
		}
		else if(data.eListType == SpeciaDungeonListItemType.raid)
		{
			helpLink.ChildIndex = N_RAID_HALP_CHILD_INDEX;
		}
	}	
}
