/*
 * Switches the guild member page between the full member list and the list of members absent
 * today, driven by a ToggleGroupUI. SetOpen hides both lists, then activates the one matching the
 * toggle index and calls its Init, so at most one list shows.
 */
using UnityEngine;

public class After_GuildMember : MonoBehaviour
{
	/// <summary>
	/// Values match toggle indices. Any other index leaves both lists hidden.
	/// </summary>
	private enum  GuildMemberListType								
	{
		Member						= 0,
		AttendanceMember,
	}

	public ToggleGroupUI											toggleGroup;
	
	public GuildMember_MemberList									memberList;
	public GuildMember_AbsentMemberList								absentMemberList;

	public void											Init()
	{
		if(null != toggleGroup)
		{
			toggleGroup.SetToggleOnIndex(0);	
		}
		// Opens the first list through the same path as a click. With no toggle group, the
		// comparison in OnClickToggle is null against null, which still matches, so index 0 opens.
		OnClickToggle(0, 0, toggleGroup);
	}

	private void										OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
	{
		// The click event is static and shared by every toggle group, so clicks from other groups
		// are ignored.
		if(_groupUI == toggleGroup)
		{
			SetOpen(_cur_index);
		}
	}

	private void										SetOpen(int _index)
	{
		AllClose();

		switch((GuildMemberListType)_index)
		{
		case GuildMemberListType.Member:
			if(null != memberList)
			{
				UIMgr.SetActive(memberList.gameObject, true);
				memberList.Init();
			}
			break;
		case GuildMemberListType.AttendanceMember:
			if(null != absentMemberList)
			{
				UIMgr.SetActive(absentMemberList.gameObject, true);
				absentMemberList.Init();
			}
			break;
		}
	}
	
	private void										AllClose()
	{	
		if(null != memberList)
		{
			UIMgr.SetActive(memberList.gameObject, false);		
		}

		if(null != absentMemberList)
		{
			UIMgr.SetActive(absentMemberList.gameObject, false);
		}
	}

	private void										OnEnable()
	{
		ToggleGroupUI.eventClickToggle						+= OnClickToggle;
	}

	private void										OnDisable()
	{
		ToggleGroupUI.eventClickToggle						-= OnClickToggle;
	}
}
