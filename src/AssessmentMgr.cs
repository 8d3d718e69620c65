/*
 * Sends hero community requests (list, hero detail, write, remove, report, recommend) through
 * NetworkMgr and turns server replies into static events. Each Try method builds one protocol
 * message and sends it. The matching Do method receives the reply, returns silently on any error
 * code, and otherwise raises its event if anyone listens, so listeners only hear of successes. The
 * single instance is created on first access.
 */
using System;
using System.Collections.Generic;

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

	public static event Action< List<ProtoDefine.GameProtocol.DefHeroCommunityComment> >	eventactionHeroCommunityList;
	public static event Action<bool>	eventactionHeroCommnuntyWrite;
	public static event Action<ulong, int>	eventactionHeroCommnuntyRecommand;
	public static event Action<ulong, bool, string>	eventactionHeroCommnuntyWriteAble;
	public static event Action<ulong>	eventactionHeroCommunityRemove;
	public static event Action<string, int,ProtoDefine.GameProtocol.DefHeroDetail>	eventactionHeroDetailInfo;

	private int Teamlevel = 0;
	private string nickName = string.Empty;

	public void TryHeroCommunity_List(int _hero_id, int _order_type, int _page)
	{
		ProtoDefine.GameProtocol.C2S_HeroCommunity_List req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_List();
		req.heroId = _hero_id;
		req.orderType = _order_type;
		req.pageNumber = _page;
		// The call does not wait; the reply arrives later through DoHeroCommunity_List.
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The writer's name and level are kept for the event, since the reply carries only the hero.
	/// </summary>
	public void TryHeroCommunity_HeroInfo(string _nick_name, int _team_level, ulong _writer_uid, int _hero_id)
	{
		// DoHeroCommunity_HeroInfo reads these two fields back, so if two requests overlap, the
		// reply is paired with whichever name and level were stored last.
		nickName = _nick_name;
		Teamlevel = _team_level;

		ProtoDefine.GameProtocol.C2S_HeroCommunity_HeroInfo req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_HeroInfo();
		req.accountUid = _writer_uid;
		req.heroId = _hero_id;
		NetworkMgr.GetInstance().Request(req);
	}

	public void TryHeroCommunity_WriteComment(ulong _hero_uid, int _hero_id, bool _visibility, string _comment, List<ulong> _pre_community_uids)
	{
		ProtoDefine.GameProtocol.C2S_HeroCommunity_WriteComment req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_WriteComment();
		req.heroUid = _hero_uid;
		req.heroId = _hero_id;
		req.visibility = _visibility;
		req.comments = _comment;
		// The previous comment uids are copied into the request's list along with the new comment.
		req.communityUids.AddRange(_pre_community_uids);
		NetworkMgr.GetInstance().Request(req);
	}

	public void TryHeroCommunity_RemoveComment(ulong _community_uid)
	{
		ProtoDefine.GameProtocol.C2S_HeroCommunity_RemoveComment req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_RemoveComment();
		req.communityUid = _community_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void TryHeroCommunity_CrimeReport(ulong _community_uid)
	{
		ProtoDefine.GameProtocol.C2S_HeroCommunity_CrimeReport req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_CrimeReport();
		req.communityUid = _community_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void TryHeroCommunity_Recommand(ulong _community_uid)
	{
		ProtoDefine.GameProtocol.C2S_HeroCommunity_Recommand req = new ProtoDefine.GameProtocol.C2S_HeroCommunity_Recommand();
		req.communityUid = _community_uid;
		NetworkMgr.GetInstance().Request(req);
	}

	public void DoHeroCommunity_List(ProtoDefine.GameProtocol.S2C_HeroCommunity_List.Error error, List<ProtoDefine.GameProtocol.DefHeroCommunityComment> DefCommentList)
	{
		// The list reply reports success through its Error enum; the other replies use an int
		// where 0 means success.
		if (error != ProtoDefine.GameProtocol.S2C_HeroCommunity_List.Error.SUCCESS)
			return;

		if (eventactionHeroCommunityList != null)
			eventactionHeroCommunityList(DefCommentList);
	}

	public void DoHeroCommunity_HeroInfo(ProtoDefine.GameProtocol.DefHeroDetail DefDetail, int error)
	{
		if(error != 0)
			return;

		if (eventactionHeroDetailInfo != null)
			eventactionHeroDetailInfo(nickName, Teamlevel, DefDetail);
	}

	public void DoHeroCommunity_Recommand(ulong communityUid, int recommandCount, int	error)
	{
		if(error != 0)
			return;
		
		// Passes the server's recommend count for that comment uid.
		if (eventactionHeroCommnuntyRecommand != null)
			eventactionHeroCommnuntyRecommand(communityUid, recommandCount);
	}

	public void DoHeroCommunity_WriteComment(ulong herouid, bool visibility, string comment, List<ProtoDefine.GameProtocol.DefHeroCommunityComment> communityComments, int error)
	{
		if (error != 0)
			return;
		
		// Success raises eventactionHeroCommnuntyWriteAble with the hero uid, visibility and
		// comment text.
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
