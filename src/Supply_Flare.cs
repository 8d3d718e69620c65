/*
 * Applies the supply's condition to each living enemy and remembers those actors, so Release takes
 * exactly one counter back from each. Init releases first, so repeated use never stacks on the old
 * list.
 */
using UnityEngine;

public partial class Supply_Flare : SupplyBase {

	public Supply_Flare()
	{

	}

	public override void Release()
	{
		for (int i = 0; i < affectedList.Count; ++i)
		{
			if (null != affectedList[i])
				affectedList[i].actorAffect.DecConditionCounter(conditionType);
		}
		affectedList.Clear();
	}

	public override void Update(float fDeltatTime)
	{
	}

	/// <summary>
	/// Release decrements this type, so it is replaced only after the previous release inside Init.
	/// </summary>
	GDE_ConditionType conditionType = GDE_ConditionType.None;
	System.Collections.Generic.List<Actor> affectedList = new System.Collections.Generic.List<Actor>();

	/// <summary>
	/// 살아 있는 적마다 보급의 상태 이상(AffectConditionType)을 건다. Release가 푼다.
	/// </summary>
	public override void Init(GDS_ClientDefine.GDS_ExpeditionSupply _supply_script)
	{
		Release();

		conditionType = _supply_script.AffectConditionType;
		BattleStage stage = BattleMgr.instance.GetCurrentStage();
		System.Collections.Generic.List<Actor> list = (null != stage) ? stage.GetActorList(ActorType.Enemy) : null;
		if (null == list)
			return;

		for (int i = 0; i < list.Count; ++i)
		{
			Actor actor = list[i];
			// Only actors with HP above zero are affected and recorded.
			if (null != actor && 0 < actor.actorStatus.GetCurHP())
			{
				actor.actorAffect.IncConditionCounter(conditionType);
				affectedList.Add(actor);
			}
		}
	}
}
