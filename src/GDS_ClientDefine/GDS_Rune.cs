/*
 * Holds one GDS_Rune record with grade, base quality, sell price, enchant and disenchant ints,
 * main and sub ability group IDs, MaxEnchantAbility and RuneSet. It prints these as thirteen
 * comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_Rune
	{
		public int ID;
		public string InName;
		public GDE_RuneType RuneType;
		public int RuneGrade;
		public GDE_RuneQualityType RuneBaseQuality;
		public int SellPrice;
		public int RuneEnchant;
		public int RuneDisenchant;
		public int MainAbilityGroup;
		public int SubAbilityGroup;
		public float MaxEnchantAbility;
		public int RuneSet;
		public string IconPath;
		
		/// <summary>
		/// Both InName and IconPath must be non-null. MaxEnchantAbility, the only float, uses the
		/// current culture's number format.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+RuneType.ToString()+","+RuneGrade.ToString()+","+RuneBaseQuality.ToString()+","+SellPrice.ToString()+","+RuneEnchant.ToString()+","+RuneDisenchant.ToString()+","+MainAbilityGroup.ToString()+","+SubAbilityGroup.ToString()+","+MaxEnchantAbility.ToString()+","+RuneSet.ToString()+","+IconPath.ToString();
		}
	} 
}
