using UnityEngine;
using UnityEngine.UI;

public partial class GuildMember_MemberList : MonoBehaviour
{
	public Text												guildMemberCount;

	public GameObject										editMemberBtn;

	public ScrollContent_GuildMemberListItem				scrollContent;
	
    /// <summary>
    /// Refreshes the list and then the edit button's visibility.
    /// </summary>
    public void												Init()
	{
		TryListUpdate();

		if(null != editMemberBtn)
		{
			UIMgr.SetActive(editMemberBtn, Helper_Guild.HasAuthority_AcceptJoin());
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
