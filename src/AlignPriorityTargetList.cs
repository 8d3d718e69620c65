/*
 * Orders candidate targets for a skill according to the skill's target priority type and writes
 * them into a list the caller owns. The public entry point handles the self-target case, then
 * dispatches to one aligner per priority. Most aligners copy the source into a shared scratch
 * list, sort it with a comparer from SkillTargetComparer, and copy it out forward, or reversed for
 * the descending variants. The random and distance-plus-element aligners build their order
 * differently. One lazily created instance holds the scratch lists, and every call overwrites
 * them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GDS_ClientDefine;

/// <summary>
/// 우선순효 정렬기
/// - 타겟 우선순위에 따른 Actor 리스트 정렬을 수행한다.
/// </summary>
public class AlignPriorityTargetList
{
	// 정렬 전용의 임시 변수들
	private List<Actor> _temp_sort_list = new List<Actor>();
	/// <summary>
	/// Working copy consumed by Align_Random; it is empty again when that method returns.
	/// </summary>
	private List<Actor> _copyed_original_list = new List<Actor>();



	/// Singleton
	private static AlignPriorityTargetList _instance = null;
	public static AlignPriorityTargetList Instance
	{
		get
		{
			if (_instance == null)
			{
				// Created on first access; later calls reuse the same scratch lists.
				_instance = new AlignPriorityTargetList();
			}
			return _instance;
		}
	} // Instance


	/// <summary> 우선순위에 따라 적용 대상 리스트를 정렬 </summary>
	public void AlignPriorityActorList(Actor owner, GDS_Skill skill_script
	                                   , List<Actor> srcList, List<Actor> resultList)
	{
		if (null == resultList) { return; }
		// Cleared before any validation, so every early return leaves the caller with an empty
		// list rather than stale targets.
		resultList.Clear();

		if ((null == owner) || (null == skill_script) || (null == srcList)) { return; }

		int nCount = srcList.Count;
		if (nCount <= 0) { return; }

		// Self-targeting skills yield only the owner, and only if the owner is among the
		// candidates; the priority type is not consulted.
		if (GDE_TargetType.Self == skill_script.TargetType)
		{
			if (srcList.Contains(owner))
			{
				resultList.Add(owner);
			}
			return;
		}

		switch (skill_script.TargetPriorityType)
		{
		case GDE_TargetPriorityType.Random:       // 무작위
			Align_Random(owner, srcList, resultList);
			break;

		case GDE_TargetPriorityType.Distance:     // 거리
			Align_Distance(owner, srcList, resultList);
			break;
            
        case GDE_TargetPriorityType.DistanceDesc:
            Align_Distance(owner, srcList, resultList, true);
            break;

		case GDE_TargetPriorityType.TargetRange:  // target 공격 범위
			Align_AttackRange(owner, srcList, resultList);
			break;
            
        case GDE_TargetPriorityType.TargetRangeDesc:
            Align_AttackRange(owner, srcList, resultList, true);
            break;

		case GDE_TargetPriorityType.TargetDefense:  // target 방어력
			Align_Defense(owner, srcList, resultList);
			break;

        case GDE_TargetPriorityType.TargetDefenseDesc:
            Align_Defense(owner, srcList, resultList, true);
            break;

		case GDE_TargetPriorityType.TargetHP:     // target 잔여 HP%
			Align_RatioHP(owner, srcList, resultList);
			break;
            
        case GDE_TargetPriorityType.TargetHPDesc:
            Align_RatioHP(owner, srcList, resultList, true);
            break;

		case GDE_TargetPriorityType.Element: // target 에 대한 상성
			Align_WeekElement(owner, srcList, resultList);
			break;
            
        case GDE_TargetPriorityType.ElementDesc:
            Align_WeekElement(owner, srcList, resultList, true);
            break;

		case GDE_TargetPriorityType.DistanceElement:  // 거리 우선, 거리 우선자에 대한 상성
			Align_DistanceElement(owner, srcList, resultList);
			break;

        case GDE_TargetPriorityType.TargetAttackPower:
            Align_AttackPower(owner, srcList, resultList);
            break;

        case GDE_TargetPriorityType.TargetAttackPowerDesc:
            Align_AttackPower(owner, srcList, resultList, true);
            break;

        case GDE_TargetPriorityType.TargetMagicPower:
            Align_MagicPower(owner, srcList, resultList);
            break;

        case GDE_TargetPriorityType.TargetMagicPowerDesc:
            Align_MagicPower(owner, srcList, resultList, true);
            break;

		// An unhandled priority type leaves resultList empty.
		default:
			if (Debug.isDebugBuild)
			{
				Debug.LogError( String.Format("Skill priorityType is None. skill name='{0}' id='{1}'"
				                               	, skill_script.InName
				                               	, skill_script.ID) );
			}
			break;
		}
	} // AlignPriorityActorList


	// 무작위 순으로 정렬
	private void Align_Random(Actor owner, List<Actor> srcList, List<Actor> resultList)
	{
		CopyOriginalActorList(srcList, _copyed_original_list);

		Actor dstActor = null;
		int nCount = _copyed_original_list.Count;
		// Each pass moves one randomly chosen actor from the copy to the result, so n candidates
		// give a random ordering of n entries; the index is drawn with bounds 0 and nCount - 1.
		while (nCount > 0)
		{
			dstActor = _copyed_original_list[RandomizerBattle.Rand(0, (nCount - 1))];
			resultList.Add(dstActor);
			// Remove drops the first matching reference, so even a duplicated actor shrinks the
			// list by exactly one per pass.
			_copyed_original_list.Remove(dstActor);
			nCount = _copyed_original_list.Count;
		} // while .. loop
	} // Align_Random


	// 우선순위 0 : 가까운 거리 우선
	private void Align_Distance(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
	{
		CopyOriginalActorList(srcList, _temp_sort_list);

        // Descending variants reuse this same sort; GetAlignResultList only reverses the finished
        // order.
        Helper_Skill.SortDistance(owner, _temp_sort_list);

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
	} // Align_Distance


	// 우선순위 1 : 타겟의 공격 범위 우선
	private void Align_AttackRange(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
	{
		CopyOriginalActorList(srcList, _temp_sort_list);

		_temp_sort_list.Sort(SkillTargetComparer.GetAttackRange());

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
	} // Align_AttackRange


	// 우선순위 2 : 타겟의 방어력이 낮은 우선
	private void Align_Defense(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
	{
		CopyOriginalActorList(srcList, _temp_sort_list);

		_temp_sort_list.Sort(SkillTargetComparer.GetDefense());

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
	} // Align_Defense


	// 우선순위 3 : 타겟의 HP가 낮은 우선
	private void Align_RatioHP(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
	{
		CopyOriginalActorList(srcList, _temp_sort_list);

		_temp_sort_list.Sort(SkillTargetComparer.GetRatioHP());

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
	} // Align_RatioHP


	// 우선순위 4 : 타겟과의 상성을 고려한 우선
	private void Align_WeekElement(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
	{
		// The scratch list is filled by Helper_Actor rather than copied from srcList, so the
		// result holds whatever that helper selected, in its order, reversed when isDesc.
		Helper_Actor.FindWeekElementTargetList(srcList, owner.actorScript.ElementType, _temp_sort_list);

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
	} // Align_WeekElement


	// 우선순위 5 : 타겟팅상의 가장 가까운 적을 고려한 후, 그 적측의 상성을 우선
	private void Align_DistanceElement(Actor owner, List<Actor> srcList, List<Actor> resultList)
	{
		CopyOriginalActorList(srcList, _temp_sort_list);

		// 거리 우선 순으로 타겟 리스트 정렬
		int nCount = _temp_sort_list.Count;
		// SkillTargetComparer_Distance compares the cached distanceOfSkillTarget field, so every
		// candidate's distance must be written before the sort.
		for (int i = 0; i < nCount; ++i)
		{
			_temp_sort_list[i].distanceOfSkillTarget = owner.GetDistance(_temp_sort_list[i]);
		}
		_temp_sort_list.Sort(SkillTargetComparer.GetDistance());

		Actor closeTarget = ((_temp_sort_list.Count > 0) ? _temp_sort_list[0] : null);
		// Takes the closest target, or null when there are no candidates, and asks the owner which
		// enemy to prefer against it.
		Actor elementEnemy = owner.FindWeekElementEnemyOf(closeTarget);

		resultList.Clear();
		// With no preferred enemy the result stays empty; otherwise it leads and the rest follow
		// in distance order. Distances A 3, B 5, C 8 with C preferred give [C, A, B].
		if (null != elementEnemy)
		{
			resultList.Add(elementEnemy);
			_temp_sort_list.Remove(elementEnemy);

			nCount = _temp_sort_list.Count;
			for (int i = 0; i < nCount; ++i)
			{
				resultList.Add(_temp_sort_list[i]);
			}
		}
	} // Align_DistanceElement

    // 우선순위 7 : 공격력
    private void Align_AttackPower(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
    {
        CopyOriginalActorList(srcList, _temp_sort_list);

        _temp_sort_list.Sort(SkillTargetComparer.GetAttackPower());

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
    }

    // 우선순위 8 : MagicPower
    private void Align_MagicPower(Actor owner, List<Actor> srcList, List<Actor> resultList, bool isDesc = false)
    {
        CopyOriginalActorList(srcList, _temp_sort_list);

        _temp_sort_list.Sort(SkillTargetComparer.GetMagicPower());

        GetAlignResultList(_temp_sort_list, resultList, isDesc);
    }


	/// <summary>
	/// Copies references only; a null source leaves the destination empty.
	/// </summary>
	private void CopyOriginalActorList(List<Actor> srcList, List<Actor> dstList)
	{
		dstList.Clear();
		if (null != srcList)
		{
			int nCount = srcList.Count;
			for (int i = 0; i < nCount; ++i)
			{
				dstList.Add(srcList[i]);
			}
		}
	} // CopyOriginalActorList

    /// <summary>
    /// Writes srcList into resultList forward, or back to front when isDesc: an ascending [1, 4, 9]
    /// becomes [9, 4, 1].
    /// </summary>
    private void GetAlignResultList(List<Actor> srcList, List<Actor> resultList, bool isDesc)
    {
        resultList.Clear();

        int nCount = srcList.Count;
        if (isDesc)
        {
            for (int n = nCount - 1; n >= 0; n--)
            {
                resultList.Add(srcList[n]);
            }
        }
        else
        {
            for (int n = 0; n < nCount; n++)
            {
                resultList.Add(srcList[n]);
            }
        }
    }
}
