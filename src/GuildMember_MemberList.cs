/*
 * Shows every member of the player's guild in a pooled scroll list, with a count against the
 * member limit and an edit button for those with join-accept authority. Each time the scroll list
 * asks, item content comes from myGuildInfo.GetGuildMember by index. Member updates, full updates
 * and guild data changes redraw the list, while grade and master changes rerun Init to re-check
 * the button.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GuildMember_MemberList : MonoBehaviour
{
	public Text												guildMemberCount;

	public GameObject										editMemberBtn;

	public ScrollContent_GuildMemberListItem				scrollContent;
	
    public void												Init()
	{
		TryListUpdate();

		if(null != editMemberBtn)
		{
			UIMgr.SetActive(editMemberBtn, Helper_Guild.HasAuthority_AcceptJoin());
		}
	}
		
	private void											TryListUpdate()
	{
		MyGuildInfo myGuild									= GuildMgr.Instance.myGuildInfo;
		// Without a guild the list is emptied and the count reads 0/0. With 18 members and a limit
		// of 30 it reads "18/30".
		int count											= (null != myGuild) ? myGuild.members.Count : 0;

		if(null != scrollContent)
		{
			scrollContent.TryListUpdate(count);
		}

		if(null != guildMemberCount)
		{
			int limit										= (null != myGuild) ? myGuild.memberLimit : 0;
			guildMemberCount.text							= string.Format("{0}/{1}", count, limit);
		}
	}

	private void											OnScrollUpdateListItem(int _item_index, GuildMemberUI _instance)
	{
		MyGuildInfo myGuild									= GuildMgr.Instance.myGuildInfo;
		if(null != myGuild)
		{
			GuildMember member								= myGuild.GetGuildMember(_item_index);
			if(null != member)
			{
				_instance.Init(member);
			}
		}
	}

	/// <summary>
	/// 길드원이 바뀌면 목록을 다시 채운다
	/// </summary>
	private void											OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		switch(_update_type)
		{
		case UpdateGuildInfoType.All:
		case UpdateGuildInfoType.GuildMembers:
			TryListUpdate();
			break;
		}
	}

	private void											OnChangedMyGuildData()
	{
		TryListUpdate();
	}

	private void											OnChangedMemberGrade(ulong _serial, GDE_GuildMemberType _change_type)
	{
		Init();
	}

	private void											OnChangedGuildMaster()
	{
		Init();
	}

	/// <summary>
	/// Only subscribes here. After_GuildMember calls Init after it activates this object.
	/// </summary>
	private void											OnEnable()
	{
		GuildMgr.eventChangedMyGuildData					+= OnChangedMyGuildData;
		GuildMgr.eventUpdatedMyGuildInfo					+= OnUpdatedMyGuildInfo;	
		GuildMgr.eventChangedMemberGrade					+= OnChangedMemberGrade;
		GuildMgr.eventChangedGuildMaster					+= OnChangedGuildMaster;
	}

	private void											OnDisable()
	{
		GuildMgr.eventChangedMyGuildData					-= OnChangedMyGuildData;
		GuildMgr.eventUpdatedMyGuildInfo					-= OnUpdatedMyGuildInfo;	
		GuildMgr.eventChangedMemberGrade					-= OnChangedMemberGrade;
		GuildMgr.eventChangedGuildMaster					-= OnChangedGuildMaster;
	}

	private void											Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate					= OnScrollUpdateListItem;
		}
	}
}
