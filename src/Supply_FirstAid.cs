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
}
