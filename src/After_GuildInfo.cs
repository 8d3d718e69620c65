/*
 * Fills the panel for the player's own guild from GuildMgr.Instance.myGuildInfo: header, intro,
 * lock icon, attendance counts and the buttons each grade may use. Init redraws all of it and
 * returns early when there is no guild. A destroy-state or attendance update redraws only that
 * part, while grade or master changes redraw everything because they move authority. OnEnable
 * fills the level bonus and subscribes to three GuildMgr events, which OnDisable removes.
 */
using UnityEngine;
using ProtoDefine.GameProtocol;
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
			// The lock icon shows only when the join type equals OpenStart.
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

	/// <summary>
	/// Intro and option buttons follow the intro authority. The leave button shows only without the
	/// option authority, and the destroy and cancel buttons need that same authority, so only one
	/// of leave, destroy and cancel is visible at a time.
	/// </summary>
	private void								SetActivBtn()
	{
		if(null != introBtn)
		{
			UIMgr.SetActive(introBtn, Helper_Guild.HasAuthority_ChangeGuildIntro());
		}

		if(null != optionBtn)
		{
			UIMgr.SetActive(optionBtn, Helper_Guild.HasAuthority_ChangeGuildIntro());
		}

		if(null != LeaveBtn)
		{
			UIMgr.SetActive(LeaveBtn, !Helper_Guild.HasAuthority_ChangeOption());
		}

		SetActiveDestoryBtn();
	}
	
	public void									Init()
	{
		MyGuildInfo myGuild						= GuildMgr.Instance.myGuildInfo;
		if(null == myGuild)
		{
			return;
		}

		if(null != guildInfoUI)
		{
			guildInfoUI.Init(myGuild);

			// Sizes the icon row to the guild master text's preferred width, so guildInfoUI.Init
			// must set the name first.
			if(null != alignIcon && null != guildInfoUI.guildMaster)
			{
				alignIcon.AlignIconText(guildInfoUI.guildMaster.preferredWidth);
			}
		}

		SetIntroAlign();
		SetActiveLock(myGuild.joinType);
		SetAttendance();
		SetActivBtn();
	}

	/// <summary>
	/// 해체 상태와 출석 현황은 그 부분만, 나머지 갱신은 패널 전체를 다시 채운다
	/// </summary>
	private void								OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
	{
		switch(_update_type)
		{
		case UpdateGuildInfoType.GuildDestroyState:
			SetActiveDestoryBtn();
			break;
		case UpdateGuildInfoType.GuildAttendece:
			SetAttendance();
			break;
		default:
			Init();
			break;
		}
	}

	/// <summary>
	/// 해체 버튼은 길드장에게만 : 해체 대기 중이면 취소 버튼과 남은 시간
	/// </summary>
	private void								SetActiveDestoryBtn()
	{
		MyGuildInfo myGuild						= GuildMgr.Instance.myGuildInfo;
		bool isMaster							= Helper_Guild.HasAuthority_ChangeOption();
		// Any non-zero guildState counts as destroying. Without a guild this is false, so the
		// timer line below never reads a null guild.
		bool isDestroying						= null != myGuild && 0 != myGuild.guildState;

		if(null != destoryBtn)
		{
			UIMgr.SetActive(destoryBtn, isMaster && !isDestroying);
		}

		if(null != cancleDestoryBtn)
		{
			UIMgr.SetActive(cancleDestoryBtn, isMaster && isDestroying);
		}

		if(null != disbandTimer)
		{
			UIMgr.SetActive(disbandTimer.gameObject, isDestroying);
			if(isDestroying)
			{
				// The timer gets the time still left: the expire time minus the current game time.
				disbandTimer.StartTimer(myGuild.destroyExpireTime - GameTime.Time);
			}
		}
	}

	/// <summary>
	/// 어제/오늘 출석 인원과 오늘 내 출석 여부
	/// </summary>
	private void								SetAttendance()
	{
		MyGuildInfo myGuild						= GuildMgr.Instance.myGuildInfo;
		if(null == myGuild)
		{
			return;
		}

		if(null != yesterdayCount)
		{
			yesterdayCount.SetParam(myGuild.yesterdayCount.ToString());
		}

		if(null != tommorrowCount)
		{
			tommorrowCount.SetParam(myGuild.tommorrowCount.ToString());
		}

		GuildMember me;
		// Counts as not attended when my account is missing from the member table, so the attend
		// button stays visible then.
		bool isAttended							= myGuild.members.TryGetValue(AccountMgr.Instance.accountUid, out me)
												&& Helper_Guild.IsAttendToday(me.attendanceDate);

		if(null != attendBtn)
		{
			UIMgr.SetActive(attendBtn, !isAttended);
		}

		if(null != attendDisableBtn)
		{
			UIMgr.SetActive(attendDisableBtn, isAttended);
		}
	}

	/// <summary>
	/// 내 레벨 구간의 길드 혜택 : 경험치, 골드 보너스
	/// </summary>
	private void								SetBenefit()
	{
		int level								= AccountMgr.Instance.level;
		// The first row, in DataList.Values order, whose level range holds the account level sets
		// both labels and ends the search. With no matching row the labels keep their earlier
		// text. Example: level 25 with rows 1–20 and 21–40 takes the second row's bonuses.
		foreach(GDS_ClientDefine.GDS_GuildBuff buff in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GuildBuffMgr>().DataList.Values)
		{
			if(buff.MinTeamLevel <= level && level <= buff.MaxTeamLevel)
			{
				if(null != guildBenefit1)
				{
					guildBenefit1.SetParam(buff.BonusExp.ToString());
				}

				if(null != guildBenefit2)
				{
					guildBenefit2.SetParam(buff.BonusGold.ToString());
				}
				return;
			}
		}
	}

	/// <summary>
	/// A grade change can move authority, so the whole panel is redrawn to re-check the buttons.
	/// </summary>
	private void								OnChangedMemberGrade(ulong _serial, GDE_GuildMemberType _change_type)
	{
		Init();
	}

	private void								OnChangedGuildMaster()
	{
		Init();
	}

	public void									OnClickLeave()
	{
		GuildMgr.Instance.TryGuildLeave();
	}

	/// <summary>
	/// 해체는 길드 이름을 입력하는 창에서, 취소는 바로
	/// </summary>
	public void									OnClickDestroy()
	{
		GuildMgr.Instance.OpenGuildSubWindow(EGuildSubWinType.DestroyGuild);
	}

	public void									OnClickCancleDestroy()
	{
		GuildMgr.Instance.TryGuildDestroy(true);
	}

	private void 								OnEnable()
	{
		// The bonus depends only on account level, so it is set on each open and is not redrawn by
		// guild events.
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
