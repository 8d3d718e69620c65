using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the explorations under way and relays their start to static events.
/// </summary>
public class ExploreMissionMgr
{
	private static ExploreMissionMgr _instance = null;
	public static ExploreMissionMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ExploreMissionMgr();
			return _instance;
		}
	}

	public static event Action	eventStartExploreMission;

	private readonly List<DefExplore> _exploreList = new List<DefExplore>();

	public List<DefExplore> exploreList { get { return _exploreList; } }

	// 준비 창에서 보낼 탐험 (GDS_Explore ID)
	public int selectedExploreId { get; set; }

	public void TryStartExploreMission(int _explore_id, List<ulong> _actor_serials)
	{
		C2S_StartExploreMission req = new C2S_StartExploreMission();
		req.exploreId = _explore_id;
		req.actor_list.AddRange(_actor_serials);
		NetworkMgr.GetInstance().Request(req);
	}

	public void Recv_StartExploreMission(S2C_StartExploreMission _res)
	{
		_exploreList.Add(_res.explore);
		MarkExploreTeamMembers();

		if (eventStartExploreMission != null)
			eventStartExploreMission();
	}

	/// <summary>
	/// 로그인 뒤의 모드 상태: 진행 중인 탐험들.
	/// </summary>
	public void Recv_UserState(S2C_UserState _res)
	{
		_exploreList.Clear();
		_exploreList.AddRange(_res.explores);
		MarkExploreTeamMembers();

		if (eventStartExploreMission != null)
			eventStartExploreMission();
	}

	public DefExplore FindExplore(int _explore_id)
	{
		return _exploreList.Find(explore => explore.exploreId == _explore_id);
	}

	/// <summary>
	/// 끝난 탐험을 목록에서 뺀다.
	/// </summary>
	public void RemoveExplore(int _explore_id)
	{
		_exploreList.RemoveAll(explore => explore.exploreId == _explore_id);
		MarkExploreTeamMembers();
	}

	/// <summary>
	/// 진행 중인 탐험에 나간 영웅만 탐험 중(isExploreTeamMember)으로 표시한다.
	/// </summary>
	void MarkExploreTeamMembers()
	{
		foreach (ActorData actor in ActorDataMgr.Instance.actorDatas)
			actor.isExploreTeamMember = _exploreList.Exists(explore => explore.actor_list.Contains(actor.actorSerialID));
	}

	/// <summary>
	/// 탐험 시간(ExploreTime, 분)이 지났는가.
	/// </summary>
	public static bool IsFinishExplore(DefExplore _explore)
	{
		GDS_ClientDefine.GDS_Explore script = (null != _explore) ? GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(_explore.exploreId) : null;
		if (null == script)
			return false;

		return script.ExploreTime <= new TimeSpan(DateTime.UtcNow.Ticks - _explore.startTime).TotalMinutes;
	}

	public int GetFinishCount()
	{
		return _exploreList.FindAll(IsFinishExplore).Count;
	}

	/// <summary>
	/// 떠날 수 있는 탐험: 진행 중이 아니고, 필요한 맵(ReqMap)을 깬 탐험 표의 줄들.
	/// </summary>
	public List<DefExplore> GetPossibleExploreList()
	{
		List<DefExplore> list = new List<DefExplore>();
		foreach (GDS_ClientDefine.GDS_Explore script in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExploreMgr>().DataList.Values)
		{
			if (null != FindExplore(script.ID))
				continue;
			if (0 < script.ReqMap && false == AdventureDataMgr.Instance.IsClearMap(script.ReqMap))
				continue;

			DefExplore explore = new DefExplore();
			explore.exploreId = script.ID;
			list.Add(explore);
		}
		return list;
	}
}
