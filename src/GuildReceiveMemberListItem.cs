/*
 * One row of the join request list; its two buttons accept or refuse this applicant alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildReceiveMemberListItem : GuildMemberUI {

	public void OnClickAccept() {
		GuildMgr.Instance.TryGuildJoinAccept(new System.Collections.Generic.List<ulong> { serialID }, true);
	}

	public void OnClickRefuse() {
		GuildMgr.Instance.TryGuildJoinAccept(new System.Collections.Generic.List<ulong> { serialID }, false);
	}
}
