/*
 * Lists guild members who have not attended today, with an absent/total count and an edit button
 * for those with join-accept authority. Init rebuilds the absent list from myGuildInfo and
 * redraws. After_GuildMember activates this object before calling Init, so OnEnable has already
 * subscribed to the GuildMgr events. Member, attendance and full updates rebuild the list, and
 * grade or master changes rerun Init for the button. A guild data change only redraws the list
 * already built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildMember_AbsentMemberList : MonoBehaviour
{
	public Text										absentMemberCount;

	public GameObject								editMemberBtn;

	public ScrollContent_GuildMemberListItem		scrollContent;
	
	/// <summary>
	/// Members taken from myGuildInfo at the last InitAbsentMember. Scroll indices count along this
	/// list.
	/// </summary>
	private List<GuildMember>						_absentMembers			= new List<GuildMember>();

	public void										Init()
	{
		InitAbsentMember();

		TryListUpdate();

		if(null != editMemberBtn)
		{
			UIMgr.SetActive(editMemberBtn, Helper_Guild.HasAuthority_AcceptJoin());
		}
	}
		
	private void									OnChangedMyGuildData()
	{
		TryListUpdate();
	}

	private void									TryListUpdate()
	{
		if(null != scrollContent)
		{
			scrollContent.TryListUpdate(_absentMembers.Count);
		}
		SetGuildMemberCount();
	}

	private void									OnScrollUpdateListItem(int _item_index, GuildMemberUI _instance)
	{
		GuildMember member							= GetGuildMember(_item_index);
		if(null != member)
		{
			// The item is cast to GuildMemberListItem to use its Init for a member.
			GuildMemberListItem instance			= _instance as GuildMemberListItem;
			instance.Init(member);
		}      
    }

	private void									OnChangedMemberGrade(ulong _serial, GDE_GuildMemberType _change_type)
	{
		Init();
	}

	private void									OnChangedGuildMaster()
	{
		Init();
	}

	/// <summary>
	/// 오늘 출석하지 않은 길드원
	/// </summary>
	private void									InitAbsentMember()
	{
		// Cleared first, so with no guild the list ends empty and the count shows 0/0.
		_absentMembers.Clear();

		MyGuildInfo myGuild							= GuildMgr.Instance.myGuildInfo;
		if(null == myGuild)
		{
			return;
		}

		foreach(GuildMember member in myGuild.members.Values)
		{
			if(false == Helper_Guild.IsAttendToday(member.attendanceDate))
			{
				_absentMembers.Add(member);
			}
		}
	}

	private void									SetGuildMemberCount()
	{
		if(null != absentMemberCount)
		{
			MyGuildInfo myGuild						= GuildMgr.Instance.myGuildInfo;
			int memberCount							= (null != myGuild) ? myGuild.memberCount : 0;
			// Example: 3 absent out of 20 shows "3/20". The total is memberCount, not the size of
			// the member table.
			absentMemberCount.text					= string.Format("{0}/{1}", _absentMembers.Count, memberCount);
		}
	}

	/// <summary>
	/// 길드원이나 출석이 바뀌면 결석 명단을 다시 만든다
	/// </summary>
	private void									OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		switch(_update_type)
		{
		case UpdateGuildInfoType.All:
		case UpdateGuildInfoType.GuildMembers:
		case UpdateGuildInfoType.GuildAttendece:
			Init();
			break;
		}
	}

	private GuildMember								GetGuildMember(int _index)
	{
		if(0 <= _index && _index < _absentMembers.Count)
		{
			return _absentMembers[_index];
		}

		return null;
	}

	private void									OnEnable()
	{
		GuildMgr.eventChangedMyGuildData			+= OnChangedMyGuildData;
		GuildMgr.eventUpdatedMyGuildInfo			+= OnUpdatedMyGuildInfo;	
		GuildMgr.eventChangedMemberGrade			+= OnChangedMemberGrade;
		GuildMgr.eventChangedGuildMaster			+= OnChangedGuildMaster;
	}

	private void									OnDisable()
	{
		GuildMgr.eventChangedMyGuildData			-= OnChangedMyGuildData;
		GuildMgr.eventUpdatedMyGuildInfo			-= OnUpdatedMyGuildInfo;	
		GuildMgr.eventChangedMemberGrade			-= OnChangedMemberGrade;
		GuildMgr.eventChangedGuildMaster			-= OnChangedGuildMaster;
	}

	private void									Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate			= OnScrollUpdateListItem;
		}
	}
}
