/*
 * Estimates an exploration team's success chance on a 0 to 10000 scale. PromoteCount counts the
 * recommendations that are set, and 10000 is split into that many equal steps. ProbExplorePercent
 * grants one step per class or element slot an actor fills, and one more for meeting the
 * recommended battle power, or scales the earned total down when power falls short.
 * CalculateProbabilityOfExplore first turns actor ids into ActorData, then derives the success and
 * failure caps handed back by ref.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Helper_Explore
{
	public static List<int> PopupListed = new List<int>();

	#region ProbValue
	/// <summary>
	/// gdsExplore is read field by field to build the slot lists, so it must not be null. T must be
	/// a type Convert.ChangeType can produce from an int, such as int or float.
	/// </summary>
	public static T ProbExplorePercent<T>(List<ActorData> actorDatas, GDS_ClientDefine.GDS_Explore gdsExplore)
	{
		List<ClassProb> rClassProb = new List<ClassProb>();
		List<ElementProb> rElementProb = new List<ElementProb>();

		//ClassType과 ElementType을 초기값 False값으로 리스트에 생성합니다.
		InitClassElment(gdsExplore, ref rClassProb, ref rElementProb);
		ClearAllProb(rClassProb, rElementProb);

		Int32 probResult = 0;
		Int32 combatPower = 0;

		/* 현재 전투파워 비교하기 */
		Int32 recBatPower = gdsExplore.RecBattlePower;

		// If the explore has no requirements, or gdsExplore is null, this is 0 and the share
		// below is 0.
		var nPromoteCount = PromoteCount(gdsExplore);

		//증가치
		Int32 prompteAscend = nPromoteCount > 0 ? Mathf.CeilToInt(10000 / nPromoteCount) : 0;

		// 10000 / nPromoteCount is integer division, so the step is truncated before CeilToInt.
		// With three recommendations set, each step is 3333, and earning all three gives 9999,
		// which is then raised to 10000.
		var count = actorDatas.Count;
		for (int i = 0; i < count; ++i)
		{
			if (actorDatas[i] == null)
				continue;

			var actorData = actorDatas[i];

			var bonusPower = actorData.combatPower;
			combatPower += bonusPower;

			/* Class 비교하기 */
			if (IsClassTypeProb(rClassProb, actorData))
			{
				// An actor earns at most one class step and one element step, and each slot pays
				// once. Two actors of the same class therefore earn two steps only when two class
				// slots name that class.
				probResult += Mathf.CeilToInt(prompteAscend);
			}

			/* Elment 비교하기 */
			if (IsElementTypeProb(rElementProb, actorData))
			{
				probResult += Mathf.CeilToInt(prompteAscend);
			}
		}
		

		if (recBatPower > 0 && combatPower >= recBatPower)
		{
			probResult += Mathf.CeilToInt(prompteAscend);
		}
		else if (recBatPower > 0)
		{
			// Short of the recommended power, earned steps shrink in proportion: 6666 with half
			// the power becomes 3333. With no power recommendation, neither branch runs and
			// nothing is scaled.
			probResult = Mathf.CeilToInt(probResult * (float)combatPower / recBatPower);
		}

		//최대 도달 시, 100%
		if (probResult >= 9990)
			probResult = 10000;

		return (T)Convert.ChangeType(probResult, typeof(T));
	}

	/// <summary>
	/// 보낸 팀의 성공 확률 (10000 = 100%). successMax는 그 퍼센트, falseMax는 인원이 모자라면 모자란
	/// 만큼 줄어드는 한도 (다 차면 100).
	/// </summary>
	public static int CalculateProbabilityOfExplore(int _actor_count, ProtoDefine.GameProtocol.DefExplore _explore, GDS_ClientDefine.GDS_Explore _gds_explore, ref int _false_max, ref int _success_max, bool _is_log)
	{
		// Ids that ActorDataMgr cannot resolve are dropped, and a null _explore leaves the list
		// empty, in which case the chance comes out 0.
		List<ActorData> actorDatas = new List<ActorData>();
		for (int i = 0; null != _explore && i < _explore.actor_list.Count; ++i)
		{
			ActorData actor = ActorDataMgr.Instance.GetActorData(_explore.actor_list[i]);
			if (null != actor)
				actorDatas.Add(actor);
		}

		// Without explore data, or with no recommendation set, the chance is 0 and
		// ProbExplorePercent is not called.
		int probability = (null != _gds_explore && 0 < PromoteCount(_gds_explore)) ? ProbExplorePercent<int>(actorDatas, _gds_explore) : 0;
		_success_max = probability / 100;
		// For example, 2 actors against a required 3 give 2 * 100 / 3 = 66 by integer division,
		// and a full or larger team gives 100.
		_false_max = (null != _gds_explore && _actor_count < _gds_explore.ReqActorCount) ? _actor_count * 100 / _gds_explore.ReqActorCount : 100;

		if (_is_log)
			Debug.Log("explore probability " + probability);

		return probability;
	}

	/// <summary>
	/// Counts at most seven set recommendations: a positive battle power plus each class and
	/// element slot that is not None.
	/// </summary>
	static Int32 PromoteCount(GDS_ClientDefine.GDS_Explore explore)
	{
		if (explore != null)
		{
			//필요 조건 재산출 체크
			Int32 addCount = 0;

			if (explore.RecBattlePower > 0)
				++addCount;

			if (explore.RecClass1 != GDE_ActorClass.None)
				++addCount;

			if (explore.RecClass2 != GDE_ActorClass.None)
				++addCount;

			if (explore.RecClass3 != GDE_ActorClass.None)
				++addCount;

			if (explore.RecElement1 != GDE_ActorElement.None)
				++addCount;

			if (explore.RecElement2 != GDE_ActorElement.None)
				++addCount;

			if (explore.RecElement3 != GDE_ActorElement.None)
				++addCount;

			return addCount;
		}

		return 0;
	}
	#endregion

	#region Obsolouted
	/// <summary>
	/// Builds three class slots and three element slots in field order, all unchecked; slots
	/// holding None are still added.
	/// </summary>
	static void InitClassElment(GDS_ClientDefine.GDS_Explore gdsExplore, ref List<ClassProb> classProbs, ref List<ElementProb> elmentProbs)
	{
		List<GDE_ActorClass> clsList = new List<GDE_ActorClass>();
		List<GDE_ActorElement> elmList = new List<GDE_ActorElement>();

		clsList.Add(gdsExplore.RecClass1);
		clsList.Add(gdsExplore.RecClass2);
		clsList.Add(gdsExplore.RecClass3);

		elmList.Add(gdsExplore.RecElement1);
		elmList.Add(gdsExplore.RecElement2);
		elmList.Add(gdsExplore.RecElement3);


		classProbs.Clear();
		var count = clsList.Count;
		for (int i = 0; i < count; ++i)
		{
			//ActorClassProb 구조체를 정의해줍니다
			var classProb = new ClassProb(false, clsList[i]);
			//항목 세팅
			classProbs.Add(classProb);
		}

		elmentProbs.Clear();
		var elementCount = elmList.Count;
		for (int i = 0; i < elementCount; i++)
		{
			//ActorElementProb 구조체를 정의 해줍니다
			var elementProb = new ElementProb(false, elmList[i]);
			elmentProbs.Add(elementProb);
		}
	}
	/// <summary>
	/// ClassProb and ElementProb are structs, so a list element cannot be changed in place; each
	/// slot is replaced by a new value that keeps its class or element.
	/// </summary>
	public static void ClearAllProb(List<ClassProb> classProbs, List<ElementProb> elmentProbs)
	{
		var countClsProb = classProbs.Count;
		for (int i = 0; i < countClsProb; i++)
		{
			classProbs[i] = new ClassProb(false, classProbs[i].ActorClass);
		}

		var countElmProb = elmentProbs.Count;
		for (int i = 0; i < countElmProb; i++)
		{
			elmentProbs[i] = new ElementProb(false, elmentProbs[i].ActorElement);
		}
	}

	/// <summary>
	/// Marks the first unchecked slot whose class equals the actor's and reports true. Because the
	/// list itself changes, one list must be reused across all actors of a single calculation.
	/// </summary>
	public static Boolean IsClassTypeProb(List<ClassProb> classProbs, ActorData actorData)
	{
		if (classProbs != null && actorData != null)
		{
			var countClsProb = classProbs.Count;
			for (int i = 0; i < countClsProb; i++)
			{
				if (actorData.actorClass == classProbs[i].ActorClass)
				{
					if (!classProbs[i].IsCheck)
					{
						ClassProb clsProb = new ClassProb(true, classProbs[i].ActorClass);
						classProbs[i] = clsProb;
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same scheme as IsClassTypeProb, with element slots checked independently of class slots.
	/// </summary>
	public static Boolean IsElementTypeProb(List<ElementProb> elmentProbs, ActorData actorData)
	{
		if (elmentProbs != null && actorData != null)
		{
			var countClsProb = elmentProbs.Count;
			for (int i = 0; i < countClsProb; i++)
			{
				if (actorData.actorElement == elmentProbs[i].ActorElement)
				{
					if (!elmentProbs[i].IsCheck)
					{
						ElementProb elmProb = new ElementProb(true, elmentProbs[i].ActorElement);
						elmentProbs[i] = elmProb;
						return true;
					}
				}
			}
		}

		return false;
	}
	#endregion

	#region Struct
	[Serializable]
	public struct ClassProb
	{
		public Boolean IsCheck;
		public GDE_ActorClass ActorClass;

		public ClassProb(Boolean isCheck, GDE_ActorClass actorClass)
		{
			IsCheck = isCheck;
			ActorClass = actorClass;
		}
	};

	[Serializable]
	public struct ElementProb
	{
		public Boolean IsCheck;
		public GDE_ActorElement ActorElement;

		public ElementProb(Boolean isCheck, GDE_ActorElement actorElement)
		{
			IsCheck = isCheck;
			ActorElement = actorElement;
		}
	};
	#endregion
}
