/*
 * Applies the supply row's condition to each living enemy and keeps those actors and the row, so
 * Release decrements the same condition. Update advances the per-actor effects each frame, and
 * Release also destroys them and drops the stage. Init releases first, so reuse starts from an
 * empty state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Supply_StunGrenade : SupplyBase
{
	BattleStage		battleStage;

	GDS_ClientDefine.GDS_ExpeditionSupply	supply_script;

	/// <summary>
	/// Per-actor effects that Update advances each frame and Release destroys.
	/// </summary>
	Dictionary<Actor, AffectBone>		affectEffests = new Dictionary<Actor, AffectBone>();

	public Supply_StunGrenade()
	{

	}

	public override void Update(float fDeltatTime)
	{
		IDictionaryEnumerator enumerator = affectEffests.GetEnumerator();
		while (enumerator.MoveNext())
		{
			AffectBone ao = (AffectBone)enumerator.Value;
			ao.Update_Impl( fDeltatTime);
		}
	}

	List<Actor>		stunActorList = new List<Actor>();

	/// <summary>
	/// 살아 있는 적마다 기절(보급의 AffectConditionType)을 건다.
	/// </summary>
	public override void Init(GDS_ClientDefine.GDS_ExpeditionSupply _supply_script)
	{
		// Release runs while the old row is still held, so the counters it removes match what the
		// previous Init added.
		Release();

		supply_script = _supply_script;
		battleStage = BattleMgr.instance.GetCurrentStage();
		System.Collections.Generic.List<Actor> list = (null != battleStage) ? battleStage.GetActorList(ActorType.Enemy) : null;
		if (null == list)
			return;

		for (int i = 0; i < list.Count; ++i)
		{
			Actor actor = list[i];
			if (null != actor && 0 < actor.actorStatus.GetCurHP())
			{
				actor.actorAffect.IncConditionCounter(supply_script.AffectConditionType);
				stunActorList.Add(actor);
			}
		}
	}

	/// <summary>
	/// 건 기절을 풀고 효과를 지운다.
	/// </summary>
	public override void Release()
	{
		for (int i = 0; i < stunActorList.Count; ++i)
		{
			// A null row means nothing has been applied yet, so there is nothing to undo.
			if (null != stunActorList[i] && null != supply_script)
				stunActorList[i].actorAffect.DecConditionCounter(supply_script.AffectConditionType);
		}
		stunActorList.Clear();

		foreach (AffectBone effect in affectEffests.Values)
		{
			if (null != effect)
				Object.Destroy(effect.gameObject);
		}
		affectEffests.Clear();
		battleStage = null;
	}
}
