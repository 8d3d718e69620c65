/*
 * Guild siege defense window: it reports its window type and holds a deck actor list and a team
 * select. Its setup is empty, and opening and closing each just wait one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuildSiegeDefenseWindow : MainWindow
{
    public CombatPrepareActorList actorListUI;  // 덱 배치
    public GuildSiegeTeamSelect teamGroup;    // 팀 선택(4개)

    protected override WindowType GetWindowType()
    {
        return WindowType.guildSiegeDefense;
    }
    protected override void InitWindow()
    {
    }
    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }
    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
}
