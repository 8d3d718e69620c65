/*
 * A leader-skill sub-window that holds a static skill id, a description text and leader skill
 * slots; its open and close steps each just yield one frame.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class SubWindow_ActorLeaderSkill : SubWindow
{
    public static int leaderSkillID { get; set; }

    public LocalizeString descText;
    public LobbyLederSkillSlot[] slotArray;

    #region SubWindow

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.actorLeaderSkill;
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

    #endregion
}
