/*
 * Entry panel with no effect: its delay is zero, and Init, Clear and Execute do nothing.
 */
using UnityEngine;

public sealed class EnterBattleUI_Normal : EnterBattleUIBase
{
    public EnterBattleUI_Normal() : base( EnterBattleBtnType.Normal )
    {
    }

    protected override void AwakeInstance()
    {
        aniDelayTime = 0f;
    }

    public override void Init()
    {

    }

    public override void Clear()
    {
        
    }
        
    public override void Execute()
    {
        
    }
}
