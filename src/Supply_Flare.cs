using UnityEngine;

public partial class Supply_Flare : SupplyBase {

	public Supply_Flare()
	{

	}

	public override void Release()
	{
	}

	public override void Update(float fDeltatTime)
	{
	}
}
