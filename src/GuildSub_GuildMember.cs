/*
 * Lists my guild's members. Awake hooks the list's item callback. Each enable rebuilds memberList
 * from my guild, sorts it, shows the empty message when there are no members and sizes the list,
 * and the callback fills row i from memberList.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class GuildSub_GuildMember : GuildSubWindow {

	public ScrollContent_GuildMemberListItem scrollContent;
	public GameObject	emptyMessageObj;

	List<GuildMember>	memberList;

	// ===================
	// initialize
	protected override void Init() {
		InitMemberList();

		if(null != scrollContent) {
			// Without a guild the list is empty, so the empty message shows and zero rows are
			// requested; both steps happen only when scrollContent is set.
			bool	_empty = (memberList.Count <= 0);
			SetActiveEmptyMsg(_empty);
			scrollContent.TryListUpdate(memberList.Count);
		}
	}

	/// <summary>
	/// My guild's members, highest grade first.
	/// </summary>
	void InitMemberList() {
		memberList = new List<GuildMember>();

		MyGuildInfo	_my_guild = GuildMgr.Instance.myGuildInfo;
		if(null != _my_guild) {
			memberList.AddRange(_my_guild.members.Values);
			memberList.Sort((x, y) => x.memberGrade.CompareTo(y.memberGrade));
		}
	}

	// ===================
	// function
	void OnScrollUpdateListItem(int _item_index, GuildMemberUI _instance) {
		GuildMember _guild_member = GetGuildMember(_item_index);
		if(null != _guild_member) {
			_instance.Init(_guild_member);
		}
	}

	void SetActiveEmptyMsg(bool _active) {
		if(null != emptyMessageObj) {
			UIMgr.SetActive(emptyMessageObj, _active);
		}
	}

	GuildMember GetGuildMember(int _index) {
		// An index out of range gives null, and the row stays unfilled.
		if(0 <= _index && _index < memberList.Count) {
			return memberList[_index];
		}
		return null;
	}

	// ===================
	// Mono
	void Awake () {
		if(null != scrollContent) {
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}
}
