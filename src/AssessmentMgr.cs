using System;
using System.Collections.Generic;

/// <summary>
/// Created lazily on first access. It relays server replies on hero comments to static events.
/// </summary>
public class AssessmentMgr
{
	private static AssessmentMgr _instance = null;
	public static AssessmentMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new AssessmentMgr();
			return _instance;
		}
	}

	/// <summary>
	/// These events are static, so listeners outlive any instance and must unsubscribe themselves.
	/// </summary>
	public static event Action< List<ProtoDefine.GameProtocol.DefHeroCommunityComment> >	eventactionHeroCommunityList;
	public static event Action<bool>	eventactionHeroCommnuntyWrite;
	public static event Action<ulong, int>	eventactionHeroCommnuntyRecommand;
	public static event Action<ulong, bool, string>	eventactionHeroCommnuntyWriteAble;
	public static event Action<ulong>	eventactionHeroCommunityRemove;
	public static event Action<string, int,ProtoDefine.GameProtocol.DefHeroDetail>	eventactionHeroDetailInfo;

	private int Teamlevel = 0;
	private string nickName = string.Empty;

	public void DoHeroCommunity_List(ProtoDefine.GameProtocol.S2C_HeroCommunity_List.Error error, List<ProtoDefine.GameProtocol.DefHeroCommunityComment> DefCommentList)
	{
		// A failed reply is dropped without raising an event, so listeners hear nothing on error.
		if (error != ProtoDefine.GameProtocol.S2C_HeroCommunity_List.Error.SUCCESS)
			return;

		if (eventactionHeroCommunityList != null)
			eventactionHeroCommunityList(DefCommentList);
	}

	public void DoHeroCommunity_HeroInfo(ProtoDefine.GameProtocol.DefHeroDetail DefDetail, int error)
	{
		// Apart from the list reply, these replies treat any nonzero error as failure.
		if(error != 0)
			return;

		if (eventactionHeroDetailInfo != null)
			eventactionHeroDetailInfo(nickName, Teamlevel, DefDetail);
	}

	public void DoHeroCommunity_Recommand(ulong communityUid, int recommandCount, int	error)
	{
		if(error != 0)
			return;
		
		if (eventactionHeroCommnuntyRecommand != null)
			eventactionHeroCommnuntyRecommand(communityUid, recommandCount);
	}

	public void DoHeroCommunity_WriteComment(ulong herouid, bool visibility, string comment, List<ProtoDefine.GameProtocol.DefHeroCommunityComment> communityComments, int error)
	{
		if (error != 0)
			return;
		
		if (eventactionHeroCommnuntyWriteAble != null)
			eventactionHeroCommnuntyWriteAble(herouid, visibility, comment);
	}

	public void DoHeroCommunity_RemoveComment(ulong commuityUid, int error)
	{
		if(error != 0)
			return;

		if (eventactionHeroCommunityRemove != null)
			eventactionHeroCommunityRemove(commuityUid);
	}
}
