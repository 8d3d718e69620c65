using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Member row for join requests; all behaviour comes from GuildMemberUI.
/// </summary>
public class GuildReceiveMemberListItem : GuildMemberUI {

}
