/*
 * Shows a hero's level-up result using the static info a caller fills before opening. Opening
 * first waits for the open animation, then refreshes the hero's abilities, builds the before
 * values and hands both to ActorDataUpUI.
 */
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
        // The panel is filled only after the open animation coroutine has completed.
        yield return StartCoroutine(UIAniControl.BeginPlay_OnOpen(AniFrameType.Linear, OpenAnimationName));

        // The hero's abilities are re-initialized before the before power is worked out and before
        // ActorDataUpUI reads the data.
        info.actorData.ReInitAbility();

        HeroBeforInfo beforInfo = new HeroBeforInfo();
        // The before values are the level kept before the exp change and the power at that level
        // with the same transcendence, awakening, runes and accessories.
        ActorData _data = info.actorData;
        beforInfo.beforCombat = (int)GameCalculation.GetCombatPower(_data.actorScript, _data.beforeLevel, _data.transLevel, _data.transCount,
                                                                    _data.awakeInven.awakeSlots, _data.RuneInven.EquipSlots, _data.AccessoryInven.EquipSlots,
                                                                    0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
        // ActorDataUpUI uses this level both for the level text and for the simulator read of each
        // preview's before value.
        beforInfo.beforLevel = _data.beforeLevel;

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

        /// <summary>
        /// A null ActorData is ignored, leaving the earlier actorData in place.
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
