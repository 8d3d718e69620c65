using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GuildMember_AbsentMemberList : MonoBehaviour
{
	public Text										absentMemberCount;

	public GameObject								editMemberBtn;

	public ScrollContent_GuildMemberListItem		scrollContent;
	
	/// <summary>
	/// Kept for the life of the component. InitAbsentMember refills it on each Init, and scroll
	/// indices point into it.
	/// </summary>
	private List<GuildMember>						_absentMembers			= new List<GuildMember>();

	public void										Init()
	{
		// The absent list must be rebuilt before TryListUpdate reads its Count.
		InitAbsentMember();

		TryListUpdate();

		if(null != editMemberBtn)
		{
			// The edit button uses the accept-join authority check.
			UIMgr.SetActive(editMemberBtn, Helper_Guild.HasAuthority_AcceptJoin());
		}
	}
		
	/// <summary>
	/// Data changes only refresh the list. Grade and master changes run the full Init, so the
	/// button permission is checked again.
	/// </summary>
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
			// The cast is used without a null check, so every item here must be a
			// GuildMemberListItem.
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

	private GuildMember								GetGuildMember(int _index)
	{
		// An index out of range gives null, so that row is skipped rather than throwing.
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
