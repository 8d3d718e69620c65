/*
 * Main window for the team arena that only reports its window type; its init, open and close steps
 * do no work. It exposes a map ID field that defaults to 1201.
 */
using System.Collections;
using System.Collections.Generic;

public class TeamArenaWindow : MainWindow
{
    public int mapID = 1201;

    protected override WindowType GetWindowType()
    {
        return WindowType.teamArena;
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
