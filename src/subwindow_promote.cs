/*
 * Shows a hero's promotion result through ActorDataUpUI, using the static info a caller fills
 * before opening.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class subwindow_promote : SubWindow
{
    public static ActorPromoteInfo info;

    public ActorDataUpUI    dataUpUI;

    #region SubWindow ---------------------------------------------------------------
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.promote;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        info.actorData.ReInitAbility();

        HeroBeforInfo beforInfo = new HeroBeforInfo();
        beforInfo.beforCombat = info.actorData.combatPower;
        // The before level is one below the current level, so a level 31 hero is shown as rising
        // from 30. The before power is read after ReInitAbility.
        beforInfo.beforLevel = info.actorData.actorLevel - 1;

        if (null != dataUpUI)
        {
            dataUpUI.Init(info.actorData, beforInfo);
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
    #endregion

    #region Struct ---------------------------------------------------------------
    public struct ActorPromoteInfo
    {
        public ActorData actorData;

        /// <summary>
        /// A null ActorData is ignored and the previous one is kept.
        /// </summary>
        public void SetData(ActorData _data)
        {
            if (null != _data)
            {
                actorData = _data;
            }
        }

        public void Clear()
        {
            actorData = null;
        }
    }
    #endregion
}
