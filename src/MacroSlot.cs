/*
 * Pairs a hero's data script with its server serial for the macro slot lists; a new or cleared
 * entry has no script and serial 0.
 */
using UnityEngine;
using GDS_ClientDefine;

public class MacroSlot
{
    GDS_Actor _actorScript;
    ulong _actorServerSerialId;
    public MacroSlot()
    {
        Clear();
    }

    public void Clear()
    {
        _actorScript        = null;
        _actorServerSerialId = 0;
    }

    /// <summary>
    /// Validity depends only on the script being set; an entry with a script and serial 0 still
    /// counts as valid.
    /// </summary>
    public bool IsValid()
    {
        if (null != _actorScript)
        {
            return true;
        }

        return false;
    }

    public void Init(GDS_Actor scriptActor, ulong serialId)
    {
        _actorScript = scriptActor;
        _actorServerSerialId = serialId;
    }

    public GDS_Actor GetActorScript()
    {
        return _actorScript;
    }

    public ulong GetSerialID()
    {
        return _actorServerSerialId;
    }
}
