/*
 * Fixed rune set tooltip: opening passes the static data to RuneSetData, and a first clear blocks
 * touch closing for delayTime seconds; closing empties data.
 */
using System.Collections;
using UnityEngine;
using GDS_ClientDefine;

public class SubWindow_RuneSetTooltip : SubWindow
{
    public RuneSetData ruenSetData = null;
    public float delayTime = 3f;

    bool _isTouch = true;

    public static FixedRuneSetInfo data;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.runesetTooltip;
    }

    override protected void InitWindow()
    {
    }

    override protected IEnumerator OnProcess_Open()
    {
        if (null != ruenSetData)
        {
            ruenSetData.Init(data);
        }

        // Without a first clear, the first touch closes the tooltip.
        _isTouch = !data.isFirstClear;
        if (data.isFirstClear)
        {
            StartCoroutine(OnProcess_Delay());
        }

        yield return null;
    }

    override protected IEnumerator OnProcess_Close()
    {
        data.Clear();

        yield return null;
    }

    public void OnCloseWindow()
    {
        if (_isTouch)
        {
            CloseWindow();
        }
    }

    IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(delayTime);

        _isTouch = true;
    }
}
