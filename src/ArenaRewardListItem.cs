/*
 * Draws one row of a grade reward table for any of four grade tables: standard, minor, team and
 * world. Each Init overload first calls SetGradeInfo, which sets the grade icon, the localized
 * grade name and either a rank range or a minimum point text, and then it calls that table's
 * reward setter. Every reward setter clears the RewardGroup and fills its slots by index from the
 * script's three reward columns, leaving slots whose type is None empty.
 */
using UnityEngine;
using UnityEngine.UI;
using GDS_ClientDefine;

/// <summary>
/// 투기장 계급 보상 리스트 출력 정보
/// </summary>
public class ArenaRewardListItem : MonoBehaviour
{
	public ArenaGradeUI arenaGrade;				// 계급 별 이미지 처리
	public LocalizeString gradeNameText;		// 계급 이름 처리
	public Text rankValueText;					// 계급 순위 처리
	public Text gradeValueText;					// 계급 점수 처리
	public Color gradeColor;					// 계급점수 텍스트 색상
	public Color rankColor;						// 순위 텍스트 색상
	/// <summary>
	/// Its rewardList length decides how many slots are visited; only indexes 0 to 2 can receive a
	/// reward.
	/// </summary>
	public RewardGroup rewardGroup;				// 보상이 있는 경우 처리하기 위해 RewardGroup 사용
	
	void SetGrade(int _id)
	{
		if (null != arenaGrade)
		{
			// Passing 0 as the score means the grade UI's score text, if present, reads 0.
			arenaGrade.SetGrade(_id, 0);
		}
	}

	void SetGradeName(string _inName)
	{
		if (null != gradeNameText)
		{
			// Only the key is handed over; translation is left to LocalizeString.
			gradeNameText.SetLocaleKey(_inName);
		}
	}

	/// <summary>
	/// 보상 스크립트로부터 보상정보를 각 인덱스에 할당함
	/// </summary>
	/// <param name="_script"> 보상 스크립트 </param>
	void SetArenaReward(GDS_ArenaGrade _script)
	{
		if (null == rewardGroup)
		{
			return;
		}

		// Cleared first so that slots this script leaves empty do not keep rewards from an earlier
		// call.
		rewardGroup.ClearReward();

		if (0 < rewardGroup.rewardList.Count)
		{
			for (int i = 0, count = rewardGroup.rewardList.Count; i < count; ++i)
			{
				GDE_RewardType reward_type;
				int reward_id;
				int reward_count;

				// For an index past 2 the outs stay None, 0 and 0, so the slot is skipped.
				FindArenaRewardData(i, _script, out reward_type, out reward_id, out reward_count);

				if (GDE_RewardType.None != reward_type)
				{
					// Passing i keeps each reward in the slot matching its Reward1, Reward2 or
					// Reward3 column.
					Helper_Item.SetReward(rewardGroup, i, reward_type, reward_id, reward_count, true);
				}
			}
		}
	}

	/// <summary>
	/// Same steps as SetArenaReward, reading the minor grade table.
	/// </summary>
	void SetArenaMinorReward(GDS_ArenaMinorGrade _script)
	{
		if (null == rewardGroup)
		{
			return;
		}

		rewardGroup.ClearReward();

		if (0 < rewardGroup.rewardList.Count)
		{
			for (int i = 0, count = rewardGroup.rewardList.Count; i < count; ++i)
			{
				GDE_RewardType reward_type;
				int reward_id;
				int reward_count;

				FindArenaMinorRewardData(i, _script, out reward_type, out reward_id, out reward_count);

				if (GDE_RewardType.None != reward_type)
				{
					Helper_Item.SetReward(rewardGroup, i, reward_type, reward_id, reward_count, true);
				}
			}
		}
	}

	/// <summary>
	/// Maps index 0, 1 and 2 to the Reward1, Reward2 and Reward3 columns; the outs are preset so
	/// any other index returns no reward.
	/// </summary>
	void FindArenaRewardData(int _index, GDS_ArenaGrade _script, out GDE_RewardType _reward_type, out int _reward_id, out int _reward_count)
	{
		_reward_type = GDE_RewardType.None;
		_reward_id = 0;
		_reward_count = 0;

		switch (_index)
		{
		case 0:
			_reward_type = _script.Reward1Type;
			_reward_id = _script.Reward1ID;
			_reward_count = _script.Reward1Count;
			break;
		case 1:
			_reward_type = _script.Reward2Type;
			_reward_id = _script.Reward2ID;
			_reward_count = _script.Reward2Count;
			break;
		case 2:
			_reward_type = _script.Reward3Type;
			_reward_id = _script.Reward3ID;
			_reward_count = _script.Reward3Count;
			break;
		}
	}

	/// <summary>
	/// Same index-to-column mapping as FindArenaRewardData, for the minor grade table.
	/// </summary>
	void FindArenaMinorRewardData(int _index, GDS_ArenaMinorGrade _script, out GDE_RewardType _reward_type, out int _reward_id, out int _reward_count)
	{
		_reward_type = GDE_RewardType.None;
		_reward_id = 0;
		_reward_count = 0;

		switch (_index)
		{
		case 0:
			_reward_type = _script.Reward1Type;
			_reward_id = _script.Reward1ID;
			_reward_count = _script.Reward1Count;
			break;
		case 1:
			_reward_type = _script.Reward2Type;
			_reward_id = _script.Reward2ID;
			_reward_count = _script.Reward2Count;
			break;
		case 2:
			_reward_type = _script.Reward3Type;
			_reward_id = _script.Reward3ID;
			_reward_count = _script.Reward3Count;
			break;
		}
	}

	/// <summary>
	/// Same steps as SetArenaReward, reading the team arena grade table.
	/// </summary>
	void SetTeamArenaReward(GDS_TeamArenaGrade _script)
	{
		if (null == rewardGroup)
		{
			return;
		}
		
		rewardGroup.ClearReward();
		
		if (0 < rewardGroup.rewardList.Count)
		{
			for (int i = 0, count = rewardGroup.rewardList.Count; i < count; ++i)
			{
				GDE_RewardType reward_type;
				int reward_id;
				int reward_count;
				
				FindTeamArenaRewardData(i, _script, out reward_type, out reward_id, out reward_count);
				
				if (GDE_RewardType.None != reward_type)
				{
					Helper_Item.SetReward(rewardGroup, i, reward_type, reward_id, reward_count, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Same mapping for the team arena grade table.
	/// </summary>
	void FindTeamArenaRewardData(int _index, GDS_TeamArenaGrade _script, out GDE_RewardType _reward_type, out int _reward_id, out int _reward_count)
	{
		_reward_type = GDE_RewardType.None;
		_reward_id = 0;
		_reward_count = 0;
		
		switch (_index)
		{
		case 0:
			_reward_type = _script.Reward1Type;
			_reward_id = _script.Reward1ID;
			_reward_count = _script.Reward1Count;
			break;
		case 1:
			_reward_type = _script.Reward2Type;
			_reward_id = _script.Reward2ID;
			_reward_count = _script.Reward2Count;
			break;
		case 2:
			_reward_type = _script.Reward3Type;
			_reward_id = _script.Reward3ID;
			_reward_count = _script.Reward3Count;
			break;
		}
	}

	/// <summary>
	/// Same steps as SetArenaReward, reading the world grade table.
	/// </summary>
	void SetWorldTeamArenaReward(GDS_ArenaWorldGrade _script)
	{
		if (null == rewardGroup)
		{
			return;
		}
		
		rewardGroup.ClearReward();
		
		if (0 < rewardGroup.rewardList.Count)
		{
			for (int i = 0, count = rewardGroup.rewardList.Count; i < count; ++i)
			{
				GDE_RewardType reward_type;
				int reward_id;
				int reward_count;
				
				FindWorldTeamArenaRewardData(i, _script, out reward_type, out reward_id, out reward_count);
				
				if (GDE_RewardType.None != reward_type)
				{
					Helper_Item.SetReward(rewardGroup, i, reward_type, reward_id, reward_count, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Same mapping for the world grade table.
	/// </summary>
	void FindWorldTeamArenaRewardData(int _index, GDS_ArenaWorldGrade _script, out GDE_RewardType _reward_type, out int _reward_id, out int _reward_count)
	{
		_reward_type = GDE_RewardType.None;
		_reward_id = 0;
		_reward_count = 0;
		
		switch (_index)
		{
		case 0:
			_reward_type = _script.Reward1Type;
			_reward_id = _script.Reward1ID;
			_reward_count = _script.Reward1Count;
			break;
		case 1:
			_reward_type = _script.Reward2Type;
			_reward_id = _script.Reward2ID;
			_reward_count = _script.Reward2Count;
			break;
		case 2:
			_reward_type = _script.Reward3Type;
			_reward_id = _script.Reward3ID;
			_reward_count = _script.Reward3Count;
			break;
		}
	}

	/// <summary>
	/// 계급 한 줄 (네 아레나의 계급 표 중 하나): 계급, 이름, 순위 또는 점수 조건, 보상.
	/// </summary>
	public void Init(GDS_ArenaGrade _script)
	{
		// The script must not be null, since its fields are read directly; grade info is set
		// before the rewards.
		SetGradeInfo(_script.ID, _script.InName, _script.MinRank, _script.MaxRank, _script.MinArenaPoint);
		SetArenaReward(_script);
	}

	public void Init(GDS_ArenaMinorGrade _script)
	{
		SetGradeInfo(_script.ID, _script.InName, _script.MinRank, _script.MaxRank, _script.MinArenaPoint);
		SetArenaMinorReward(_script);
	}

	public void Init(GDS_TeamArenaGrade _script)
	{
		SetGradeInfo(_script.ID, _script.InName, _script.MinRank, _script.MaxRank, _script.MinArenaPoint);
		SetTeamArenaReward(_script);
	}

	public void Init(GDS_ArenaWorldGrade _script)
	{
		SetGradeInfo(_script.ID, _script.InName, _script.MinRank, _script.MaxRank, _script.MinArenaPoint);
		SetWorldTeamArenaReward(_script);
	}

	/// <summary>
	/// 순위로 정하는 계급은 순위 범위를, 그 밖에는 점수 조건을 보인다.
	/// </summary>
	void SetGradeInfo(int _id, string _inName, int _min_rank, int _max_rank, int _min_point)
	{
		SetGrade(_id);
		SetGradeName(_inName);

		// A positive MaxRank marks a grade won by rank, and 0 or less marks one won by points, so
		// only one of the two texts is active.
		bool isRank = 0 < _max_rank;
		if (null != rankValueText)
		{
			UIMgr.SetActive(rankValueText.gameObject, isRank);
			rankValueText.color = rankColor;
			// Equal bounds show one number such as 1; otherwise a range such as 4~10 is shown.
			rankValueText.text = (_min_rank == _max_rank) ? _min_rank.ToString() : string.Format("{0}~{1}", _min_rank, _max_rank);
		}
		if (null != gradeValueText)
		{
			UIMgr.SetActive(gradeValueText.gameObject, !isRank);
			gradeValueText.color = gradeColor;
			// The point threshold is written even when its text is hidden.
			gradeValueText.text = _min_point.ToString();
		}
	}
}
