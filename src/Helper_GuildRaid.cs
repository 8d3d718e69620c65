using UnityEngine;
using ProtoDefine;
using ProtoDefine.GameProtocol;

/// <summary>
/// Holds no members.
/// </summary>
public class Helper_GuildRaid
{
    public Helper_GuildRaid()
    {
    }
}
