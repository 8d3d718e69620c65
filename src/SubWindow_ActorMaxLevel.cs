/*
 * A timed notice sub-window for the hero held in the static info. It closes itself three seconds
 * after opening, and closing clears info.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class SubWindow_ActorMaxLevel : SubWindow
{
    public static MaxLevelInfo      info;

    public ActorSlotUI              actorSlotUI;
    public LocalizeString           localDesc;

    private AlignUI_IconText        _alignUI;

    #region SubWindow
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.actorMaxLevel;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        StartCoroutine(Onprocess_AutoClose());

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        info.Clear();

        StopCoroutine(Onprocess_AutoClose());

        yield return null;
    }

    #endregion

    /// <summary>
    /// Counts unscaled time, so the window still closes after 3 seconds when Time.timeScale is 0.
    /// At 60 frames per second, that is about 180 frames.
    /// </summary>
    private IEnumerator Onprocess_AutoClose()
    {
        float _factor = 0.0f;

        while (_factor < 3.0f)
        {
            _factor += Time.unscaledDeltaTime;

            yield return null;
        }

        CloseWindow();
    }

    #region Struct ---------------------------------------------------------------
    public struct MaxLevelInfo
    {

        public ActorData actorData;

        /// <summary>
        /// Ignores a null ActorData and keeps the previous one.
        /// </summary>
        public void SetData(ActorData _data)
        {
            if (null != _data)
            {
                actorData       = _data;
            }
        }

        public void Clear()
        {
            actorData       = null;
        }
    }
    #endregion
}
