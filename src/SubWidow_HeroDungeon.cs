/*
 * Sub-window for hero dungeons that holds the dungeon list and the map list. Opening hooks the
 * handler's friend dungeon event and builds the dungeon list; each such event rebuilds it, and
 * closing unhooks it. The map list is not driven from here; it follows the handler's selection
 * event on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SubWidow_HeroDungeon : SubWindow
{
    DungeonData _dungeonData;

    public HeroDungeonList heroList;
    public HeroDungeonMapList heroMapList;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.heroDungeon;
    }

    protected override void InitWindow()
    {
        
    }

    protected override IEnumerator OnProcess_Open()
    {
        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon += OnOpenFriendHeroDungeon;
        
        InitList();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        BattleHandle_HeroDungeon.eventOpenFriendHeroDungeon -= OnOpenFriendHeroDungeon;
        yield return null;
    }

    void OnOpenFriendHeroDungeon()
    {
        InitList();
    }


    void InitList()
    {
        if (null != heroList)
            heroList.Init();
    }

    public void OnClickClose()
    {
        CloseWindow();
    }
}
