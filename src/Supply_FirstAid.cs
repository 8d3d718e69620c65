/*
 * A one-shot heal supply: Init heals each living player-side actor once; Update and Release do
 * nothing.
 */
using UnityEngine;

public partial class Supply_FirstAid : SupplyBase
{
	public Supply_FirstAid()
	{
	}

	public override void Release()
	{
		
	}

	public override void Update(float fDeltatTime)
	{
		
	}

	/// <summary>
	/// 살아 있는 아군마다 최대 체력의 Param 비율만큼 회복한다.
	/// </summary>
	public override void Init(GDS_ClientDefine.GDS_ExpeditionSupply _supply_script)
	{
		BattleStage stage = BattleMgr.instance.GetCurrentStage();
		System.Collections.Generic.List<Actor> list = (null != stage) ? stage.GetActorList(ActorType.Player) : null;
		if (null == list)
			return;

		for (int i = 0; i < list.Count; ++i)
		{
			Actor actor = list[i];
			if (null != actor && 0 < actor.actorStatus.GetCurHP())
				actor.actorStatus.IncreaseCurrentHP((int)(actor.actorStatus.GetMaxHP() * _supply_script.Param));
		}
	}
}
