/*
 * Shows a hero's awakening slot group using the static info that a caller fills before opening.
 * Opening resets the slot group, calls CloseAwakeSkill with info.awakeLevel, starts a three-second
 * delay and subscribes to touch clicks. Any click after the delay closes the window. Closing
 * clears info and removes the click handler.
 */
using UnityEngine;

using System.Collections;

public class SubWindow_ActorAwakeReset : SubWindow
{
    public static AwakeResetInfo info;

    public LobbyAwakeSkillSlotGroup lobbyAwakeSlotGroup;

    #region SubWindow

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.awakeReset;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        StartCoroutine(OnProcess_Delay());

        // The handler is removed again in OnProcess_Close; without that removal the event would
        // keep calling this window after it closes.
        TouchEvent.eventClick += OnClickEvent;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        info.Clear();

        TouchEvent.eventClick -= OnClickEvent;

        yield return null;
    }

    #endregion

    void Init()
    {
        if (null != lobbyAwakeSlotGroup)
        {
            lobbyAwakeSlotGroup.Init();

            lobbyAwakeSlotGroup.CloseAwakeSkill(info.awakeLevel);
        }
    }

    /// <summary>
    /// Stays false until OnProcess_Delay finishes, so clicks during the first 3 seconds after
    /// opening do nothing.
    /// </summary>
    private bool _isTouch;

    private void OnClickEvent(int _id, float _curX, float _curY)
    {
        if (_isTouch)
        {
            CloseWindow();
        }
    }

    private IEnumerator OnProcess_Delay()
    {
        yield return new WaitForSeconds(3.0f);

        _isTouch = true;
    }

    #region Struct

    /// <summary>
    /// Because this struct is held in a static field, SetData and Clear change info in place.
    /// SetData with a null ActorData leaves the old values.
    /// </summary>
    public struct AwakeResetInfo
    {
        //---------------------------------------------------------------------------------------------
        public GDS_ClientDefine.GDS_Actor    script;                //base item script
        public int                           awakeLevel;            //awake item slot count
        //---------------------------------------------------------------------------------------------

        public void SetData(ActorData _data)
        {
            if (_data != null)
            {
                script     = _data.actorScript;
                awakeLevel = _data.awakenLevel;
            }
        }

        public void SetData(GDS_ClientDefine.GDS_Actor _script, int _awake_level)
        {
            script      = _script;
            awakeLevel  = _awake_level;
        }

        public void Clear()
        {
            script      = null;
            awakeLevel  = 0;
        }
    }

    #endregion
}
