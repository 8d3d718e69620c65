using System.Collections;
using ProtoDefine;
using UnityEngine;


public partial class SubWindow_FindHeroDungeon : SubWindow
{
    public ActorSlot actorSlot;
    public LocalizeString descText;

    protected override SubWindowType GetWindowType() { return SubWindowType.findHeroDungeon; }

    protected override void InitWindow()
    {
        if (null != descText)
        {
            descText.SetLocaleKey("ui_herodungeon_discovery_msgbox_desc");
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        yield return null;
    }
    
    protected override IEnumerator OnProcess_Close()
    {
        // Stops the three second auto-close coroutine so it cannot call CloseWindow on a window
        // that is already closing.
        StopAllCoroutines();

        yield return null;
    }

    /// <summary>
    /// Counts unscaled time, so the window closes after three real seconds even when the time scale
    /// is zero.
    /// </summary>
    IEnumerator Onprocess_AutoClose()
    {
        float _factor = 0f;
        while (_factor < 3f)
        {
            _factor += Time.unscaledDeltaTime;
            yield return null;
        }

        CloseWindow();
    }
}
