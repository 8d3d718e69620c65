/*
 * Contract for an expedition supply effect that SupplySkill drives: Init applies it, Update ticks
 * it each frame, Release undoes it.
 */
using UnityEngine;

public abstract class SupplyBase  
{
	public abstract void Init(GDS_ClientDefine.GDS_ExpeditionSupply _supply_script);
	public abstract void Release();
	public abstract void Update(float fDeltatTime);
}
