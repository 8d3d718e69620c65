using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class SubWindow_ActorLevelup : SubWindow
{
    public static ActorLevelUpInfo info;

    public ActorDataUpUI            dataUpUI;
    public UIAniControl             UIAniControl;
    public string                   OpenAnimationName = "Open";
    
    #region SubWindow
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.actorLevelUP;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        // Data is filled in only after the open animation finishes.
        yield return StartCoroutine(UIAniControl.BeginPlay_OnOpen(AniFrameType.Linear, OpenAnimationName));

        // Abilities are rebuilt first, so combatPower reflects the new level.
        info.actorData.ReInitAbility();

        HeroBeforInfo beforInfo = new HeroBeforInfo();
        // The before values are computed as one below the current ones, so the panel shows a step
        // of exactly one level; the combat figure is the current power minus 1.
        beforInfo.beforCombat = info.actorData.combatPower - 1;
        beforInfo.beforLevel = info.actorData.actorLevel - 1;

        if (null != dataUpUI)
        {
            dataUpUI.Init(info.actorData, beforInfo);
        }
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    #endregion

    #region Struct ---------------------------------------------------------------
    public struct ActorLevelUpInfo
    {
        public ActorData actorData;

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
