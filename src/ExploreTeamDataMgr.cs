using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Relays the exploration team and finished explorations to static events.
/// </summary>
public class ExploreTeamDataMgr
{
	private static ExploreTeamDataMgr _instance = null;
	public static ExploreTeamDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new ExploreTeamDataMgr();
			return _instance;
		}
	}

	public static event Action	eventChangedBattleTeamMember;
	public static event Action<bool>	eventExploreFinish;

	// 받은 탐험 결과 (탐험 보상 창과 일괄 완료 창이 보인다), 마지막으로 끝난 탐험의 팀
	private readonly List<ExploreRewardInfo> _rewardInfoList = new List<ExploreRewardInfo>();
	private readonly List<ulong> _lastActorList = new List<ulong>();

	public List<ExploreRewardInfo> rewardInfoList { get { return _rewardInfoList; } }
	public List<ulong> lastActorList { get { return _lastActorList; } }

	/// <summary>
	/// 탐험 팀이 바뀌면 (BattleTeamType.Exploration) 알린다.
	/// </summary>
	static ExploreTeamDataMgr()
	{
		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
	}

	static void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		if (BattleTeamType.Exploration == _team_type && eventChangedBattleTeamMember != null)
			eventChangedBattleTeamMember();
	}

	/// <summary>
	/// 끝난 탐험을 모두 완료한다 (결과는 rewardInfoList에 모인다).
	/// </summary>
	public void TryExploreFinishAll()
	{
		List<DefExplore> list = ExploreMissionMgr.Instance.exploreList.FindAll(ExploreMissionMgr.IsFinishExplore);
		for (int i = 0; i < list.Count; ++i)
			TryExploreFinish(list[i].exploreId);
	}

	public void TryExploreFinish(int _explore_id)
	{
		// 결과는 보낸 요청들의 응답으로 새로 모인다 (응답은 요청을 모두 보낸 뒤에 온다)
		_rewardInfoList.Clear();
		C2S_ExploreFinish req = new C2S_ExploreFinish();
		req.exploreId = _explore_id;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The argument tells the lobby whether a finished exploration is waiting for its reward.
	/// </summary>
	public void Recv_ExploreFinish(S2C_ExploreFinish _res)
	{
		if (_res.isFinish)
		{
			DefExplore explore = ExploreMissionMgr.Instance.FindExplore(_res.exploreId);
			_lastActorList.Clear();
			if (null != explore)
				_lastActorList.AddRange(explore.actor_list);
			ExploreMissionMgr.Instance.RemoveExplore(_res.exploreId);
			CurrencyMgr.Instance.InitCurrency(_res.currencies);

			for (int i = 0; i < _res.rewards.Count; ++i)
			{
				ExploreRewardInfo info = new ExploreRewardInfo();
				info.isSuccess = _res.isSuccess;
				info.reward = _res.rewards[i];
				_rewardInfoList.Add(info);
			}
		}

		if (eventExploreFinish != null)
			eventExploreFinish(_res.isFinish);
	}
}
