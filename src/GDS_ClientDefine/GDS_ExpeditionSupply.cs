/*
 * Holds one GDS_ExpeditionSupply record, covering supply level, timing, upgrade cost and effect
 * names, and formats its fourteen values as a comma-separated debug line.
 */
namespace GDS_ClientDefine
{
	public class GDS_ExpeditionSupply
	{
		public int ID;
		public string InName;
		public GDE_SupplyType SupplyType;
		public int SupplyLevel;
		public GDE_ConditionType AffectConditionType;
		public float Duration;
		public float Param;
		public float Cooltime;
		public int UpgradeGold;
		public int UpgradeMaterialID;
		public int UpgradeMaterialCount;
		public string StruckEffectName;
		public string AffectEffectName;
		/// <summary>
		/// AffectType is declared last and so is printed last, although AffectConditionType is
		/// printed fifth.
		/// </summary>
		public GDE_AffectType AffectType;
		
		/// <summary>
		/// InName, StruckEffectName and AffectEffectName must all be non-null, or this throws
		/// NullReferenceException.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+SupplyType.ToString()+","+SupplyLevel.ToString()+","+AffectConditionType.ToString()+","+Duration.ToString()+","+Param.ToString()+","+Cooltime.ToString()+","+UpgradeGold.ToString()+","+UpgradeMaterialID.ToString()+","+UpgradeMaterialCount.ToString()+","+StruckEffectName.ToString()+","+AffectEffectName.ToString()+","+AffectType.ToString();
		}
	} 
}
