using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 전투 결과의 캐릭터별 점수 목록 : 한 줄에 캐릭터 슬롯, 준 피해, 받은 피해, 회복량
/// </summary>
public class ActorScoreSlotGroupUI : MonoBehaviour
{
	public ActorSlotUI[]	actorSlotArray;		// 캐릭터 슬롯 (줄 순서)
	public Text[]			attackTextArray;	// 준 피해
	public Text[]			struckTextArray;	// 받은 피해
	public Text[]			healTextArray;		// 회복량

	/// <summary>
	/// 모든 줄을 비운다
	/// </summary>
	public void InitActorScoreSlotGroupUI()
	{
		for (int i = 0, count = (null != actorSlotArray) ? actorSlotArray.Length : 0; i < count; ++i)
		{
			if (null != actorSlotArray[i])
			{
				actorSlotArray[i].Clear();
				UIMgr.SetActive(actorSlotArray[i].gameObject, false);
			}
		}

		SetTexts(attackTextArray, string.Empty);
		SetTexts(struckTextArray, string.Empty);
		SetTexts(healTextArray, string.Empty);
	}

	/// <summary>
	/// 모든 필드의 점수를 나온 순서대로 한 줄씩 보인다. 적 편은 레벨 대신 적 표시로 보인다
	/// </summary>
	public void SetScoreData(BattleActorScoreGroup _score_group, bool _is_player)
	{
		InitActorScoreSlotGroupUI();

		if (null == _score_group || null == actorSlotArray)
		{
			return;
		}

		List<BattleActorScore> scores = new List<BattleActorScore>();
		for (int i = 0, count = _score_group.scoreList.Count; i < count; ++i)
		{
			if (null != _score_group.scoreList[i])
			{
				scores.AddRange(_score_group.scoreList[i].Values);
			}
		}

		for (int i = 0, count = Mathf.Min(scores.Count, actorSlotArray.Length); i < count; ++i)
		{
			BattleActorScore score = scores[i];
			if (null == score || null == actorSlotArray[i])
			{
				continue;
			}

			UIMgr.SetActive(actorSlotArray[i].gameObject, true);
			actorSlotArray[i].Init(score.actorScript, score.level, (null != score.actorScript) ? score.actorScript.LevelMax : score.level,
				score.trnasCount, score.leaderSkill, score.awakeLevel, false == _is_player);

			SetText(attackTextArray, i, score.totalAttackDamage);
			SetText(struckTextArray, i, score.totalStruckDamage);
			SetText(healTextArray, i, score.totalHealAttack);
		}
	}

	private void SetTexts(Text[] _texts, string _value)
	{
		for (int i = 0, count = (null != _texts) ? _texts.Length : 0; i < count; ++i)
		{
			if (null != _texts[i])
			{
				_texts[i].text = _value;
			}
		}
	}

	private void SetText(Text[] _texts, int _index, int _value)
	{
		if (null != _texts && _index < _texts.Length && null != _texts[_index])
		{
			_texts[_index].text = _value.ToString();
		}
	}
}
