using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Supply_StunGrenade : SupplyBase
{
	BattleStage		battleStage;

	GDS_ClientDefine.GDS_ExpeditionSupply	supply_script;

	/// <summary>
	/// Stun effects per actor, advanced every frame by the owner's delta.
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
}
