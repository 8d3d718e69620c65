/*
 * One row of another guild's member list; it adds nothing to GuildMemberUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherGuildMemberListItem : GuildMemberUI {

}
