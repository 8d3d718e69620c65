/*
 * Copies the macro index of a dead actor onto the actor that takes its place, and resets a
 * friendly actor's macro index to 0.
 */
using UnityEngine;
using GDS_ClientDefine;
using ProtoDefine;

public class Helper_Macro
{
    public Helper_Macro()
    {
    }

    public static void DefenseTeamChangeMacroSetting(Actor _actor, Actor _dieActor)
    {
        // The replacement must exist and be valid. A null dead actor leaves the replacement's
        // index unchanged.
        if (null == _actor || _actor.IsValidActor() == false) return;

        if (null == _dieActor) return;

        _actor.SetMacroIndex(_dieActor.GetMacroIndex());
    }

    public static void UserActorChangeMacroSetting(Actor _actor, Actor _dieActor)
    {
        if (null == _actor || _actor.IsValidActor() == false) return;

        if (null == _dieActor) return;

        _actor.SetMacroIndex(_dieActor.GetMacroIndex());
    }

    /// <summary>
    /// 동맹 캐릭
    /// </summary>
    /// <param name="_actor"></param>
    public static void FriendActorMacroInit(Actor _actor)
    {
        if (null == _actor) return;

        // Zero is the index given to allied actors.
        _actor.SetMacroIndex(0);
    }
}
