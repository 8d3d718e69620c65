using UnityEngine;
using GameProtocol = ProtoDefine.GameProtocol;

public partial class After_GuildInfo : MonoBehaviour
{
	public GuildInfoUI							guildInfoUI;
	public ScrollContent_GuildIntro				guildIntro;
	public GuildDisbandTimer                    disbandTimer;
	
	public AlignUI_IconText						alignIcon;
    
	public LocalizeString						yesterdayCount;
	public LocalizeString						tommorrowCount;
	public LocalizeString                       guildBenefit1;
	public LocalizeString						guildBenefit2;

	public GameObject							attendBtn;
	public GameObject							attendDisableBtn;
	public GameObject							introBtn;
	public GameObject							optionBtn;
	public GameObject							LeaveBtn;
	public GameObject							destoryBtn;
	public GameObject							cancleDestoryBtn;
	public GameObject							lockIconImage;

	private void								SetActiveLock(GameProtocol.GuildJoinType _join_type)
	{
		if(null != lockIconImage)
		{
			// The lock icon is shown only for the OpenStart join type. The local GuildJoinType
			// value is cast to the protocol enum to compare.
			bool isActive		= (GameProtocol.GuildJoinType)GuildJoinType.OpenStart == _join_type;
			UIMgr.SetActive(lockIconImage, isActive);
		}
	}
	
	private void								SetIntroAlign()
	{
		if(null != guildIntro)
		{
			guildIntro.Align();
		}
	}

	private void								SetActivBtn()
	{
		if(null != introBtn)
		{
			// The intro and option buttons both use the change-intro authority check.
			UIMgr.SetActive(introBtn, Helper_Guild.HasAuthority_ChangeGuildIntro());
		}

		if(null != optionBtn)
		{
			UIMgr.SetActive(optionBtn, Helper_Guild.HasAuthority_ChangeGuildIntro());
		}

		if(null != LeaveBtn)
		{
			// Leave is hidden for anyone who may change options, and shown to everyone else.
			UIMgr.SetActive(LeaveBtn, !Helper_Guild.HasAuthority_ChangeOption());
		}

		SetActiveDestoryBtn();
	}
	
	/// <summary>
	/// Any grade or master change rebuilds the whole panel, since the button permissions depend on
	/// them.
	/// </summary>
	private void								OnChangedMemberGrade(ulong _serial, GDE_GuildMemberType _change_type)
	{
		Init();
	}

	private void								OnChangedGuildMaster()
	{
		Init();
	}

	private void 								OnEnable()
	{
		// Benefits are refreshed each time the panel is shown, before the listeners are attached.
		SetBenefit();

		GuildMgr.eventUpdatedMyGuildInfo		+= OnUpdatedMyGuildInfo;		
		GuildMgr.eventChangedMemberGrade		+= OnChangedMemberGrade;
		GuildMgr.eventChangedGuildMaster		+= OnChangedGuildMaster;
	}

	private void 								OnDisable()
	{
		GuildMgr.eventUpdatedMyGuildInfo		-= OnUpdatedMyGuildInfo;	
		GuildMgr.eventChangedMemberGrade		-= OnChangedMemberGrade;		
		GuildMgr.eventChangedGuildMaster		-= OnChangedGuildMaster;
	}
}
