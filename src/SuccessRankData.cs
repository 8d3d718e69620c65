/*
 * Caches battle ranking data for each boss, keyed by script id and then by difficulty, in two
 * parallel stores: hero success rates and formations. The Set methods copy protocol lists into the
 * cache and keep the first entry stored for each difficulty. The Find methods return the cached
 * list, or null when nothing usable is stored. Each Set call also records its map type in mapType,
 * even when its data is ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol = ProtoDefine.GameProtocol;

public class SuccessRankData{

	private long[] _refrashTime = new long[2];

	//ボスごとのデータリスト
	//Key=ボスID
	private readonly Dictionary<int, List<RankActorData>> _rankActorInfoDic = new Dictionary<int, List<RankActorData>>();

	//ボスごとのデータリスト
	//Key=ボスID
	private readonly Dictionary<int,  List<RankFormationData>> _rankFormationInfoDic = new Dictionary<int, List<RankFormationData>>();


	public GDE_MapType mapType{
		get;
		private set;
	}

	public SuccessRankData()
	{	
	}

	/// <summary>
	/// The first stored entry for a script id and difficulty wins; a later call with the same pair
	/// leaves the cache untouched.
	/// </summary>
	public void SetHeroRankData(int _script_id,List<GameProtocol.DefBattleStatHeroRank> _hero_list, GDE_MapType _map_type, int _diff)
	{
		SetMapType(_map_type);

		RankActorData _new_data;
		List<RankActorData> _info;

		//既に検索した形跡があるか
		if(_rankActorInfoDic.TryGetValue(_script_id, out _info))
		{
			//検索
			var info_index =_info.FindIndex(data => (int)data.diffType == _diff);

			//なければ追加
			if(info_index < 0)
			{
				// An empty response was filed under None, so FindIndex misses it for a real
				// difficulty and a retry that has data is added here. Find returns the first entry
				// matching the difficulty, which is this new one.
				SetRankActorData(out _new_data, _diff, _hero_list);
				_info.Add(_new_data);
			}
		}
		else
		{
			//新規
			SetRankActorData(out _new_data, _diff, _hero_list);

			_info = new List<RankActorData>();
			_info.Add(_new_data);
			// A new script id gets a one-entry list; later difficulties for that id are appended
			// to it.
			_rankActorInfoDic.Add(_script_id, _info);
		}
	}

	/// <summary>
	/// With a null or empty _hero_list the entry has no difficulty (None) and a null infoList. The
	/// Find methods report such an entry as absent by returning null.
	/// </summary>
	void SetRankActorData(out RankActorData _rank_Data, int _diff_type, List<GameProtocol.DefBattleStatHeroRank> _hero_list)
	{
		_rank_Data = new RankActorData();
		_rank_Data.diffType = GDE_DifficultyType.None;

		if(_hero_list != null && 0 < _hero_list.Count)
		{
			_rank_Data.diffType = (GDE_DifficultyType)_diff_type;

			_rank_Data.infoList = new List<RankActorInfo>();

			int count = _hero_list.Count;

			for(int i=0; i<count; ++i)
			{
				RankActorInfo _add_data;
				// Each hero rank becomes one RankActorInfo holding its actor id and success
				// percentage, kept in the order received.
				_add_data.actorID = _hero_list[i].actorId;
				_add_data.successPer = _hero_list[i].battleStatPer;
				_rank_Data.infoList.Add(_add_data);
			}
		}
	}

	public void SetFormationRankData(int _script_id,List<GameProtocol.DefBattleStatFormation> _formation_list, GDE_MapType _map_type, int _diff)
	{
		SetMapType(_map_type);

		RankFormationData _new_data;
		List<RankFormationData> _info;
		//既に検索した形跡があるか
		if(_rankFormationInfoDic.TryGetValue(_script_id, out _info))
		{
			// Applies the same first-entry rule and None handling to formations as SetHeroRankData
			// does to heroes.
			var info_index = _info.FindIndex(data => (int)data.diffType == _diff);
			//なければ追加
			if(info_index < 0)
			{
				SetFormationInfoList(out _new_data, _diff, _formation_list);
				_info.Add(_new_data);
			}
		}
		else
		{
			//新規
			SetFormationInfoList(out _new_data, _diff, _formation_list);
			_info = new List<RankFormationData>();
			_info.Add(_new_data);
			_rankFormationInfoDic.Add(_script_id, _info);
		}
	}

	/// <summary>
	/// A null or empty _formation_list leaves the difficulty None and infoList null, which
	/// FindRankFormationInfo treats as no data.
	/// </summary>
	void SetFormationInfoList(out RankFormationData _formation_Data,int _diff_type, List<GameProtocol.DefBattleStatFormation> _formation_list)
	{
		_formation_Data = new RankFormationData();
		_formation_Data.diffType = GDE_DifficultyType.None;

		if(_formation_list != null && 0 < _formation_list.Count)
		{
			_formation_Data.diffType = (GDE_DifficultyType)_diff_type;

			_formation_Data.infoList = new List<RankFormationInfo>();

			int count = _formation_list.Count;

			for(int i=0; i<count;++i)
			{
				RankFormationInfo _info;
				SetActorIDList(out _info, _formation_list[i].actorIds);
				_formation_Data.infoList.Add(_info);
			}
		}
	}

	/// <summary>
	/// Copies the ids into a new list, so the cached formation doesn't share the protocol object's
	/// list.
	/// </summary>
	void SetActorIDList(out RankFormationInfo _info, List<int> _id_list)
	{
		_info = new RankFormationInfo();
		_info.actorIDList = new List<int>();

		int count = _id_list.Count;
		for(int i=0;i<count; ++i)
		{
			_info.actorIDList.Add(_id_list[i]);
		}
	}

	//最後にアクセスしたコンテンツをチェックしておく
	void SetMapType(GDE_MapType _map_type)
	{
		if(mapType != _map_type)
		{
			mapType = _map_type;
		}
	}

	//現在取得している情報があるかを見て、なければnullを返す
	public List<RankActorInfo> FindRankActorInfo(int _script_id, GDE_DifficultyType _diff_type)
	{
		List<RankActorData> receive_list;

		// Returns null when the script id was never stored, or when the matched entry's list is
		// null or empty. Otherwise it returns the cached list itself rather than a copy, so
		// changes made by the caller alter the cache.
		if(_rankActorInfoDic != null && 0 < _rankActorInfoDic.Count && _rankActorInfoDic.TryGetValue(_script_id, out receive_list))
		{
			var info = receive_list.Find(data => data.diffType == _diff_type);
			if(info.infoList != null  && 0 < info.infoList.Count){
				return info.infoList;
			}
		}

		return null;
	}

	//現在取得している情報があるかを見て、なければnullを返す
	public List<RankFormationInfo> FindRankFormationInfo(int _script_id, GDE_DifficultyType _diff_type)
	{
		List<RankFormationData> receive_list;
		if(_rankFormationInfoDic != null && 0 < _rankFormationInfoDic.Count && _rankFormationInfoDic.TryGetValue(_script_id, out receive_list))
		{
			var info = receive_list.Find(data => data.diffType == _diff_type);
			// Mirrors FindRankActorInfo for formations, with the same null results and the same
			// shared list.
			if(info.infoList != null && 0 < info.infoList.Count){
				return info.infoList;
			}
		}

		return null;
	}
}
