/*
 * Holds one GDS_RuneCraft record: a ResultRune, two set passive skill IDs, and the jewel, dust and
 * gold amounts. It prints them as nine comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_RuneCraft
	{
		public int ID;
		public string InName;
		public int ResultRune;
		public int Set2PassiveSkill;
		public int Set4PassiveSkill;
		public int ReqRuneJewel;
		public int ReqRuneJewelCount;
		public int ReqRuneDustCount;
		public int ReqGold;
		
		/// <summary>
		/// Throws NullReferenceException if InName is null.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+ResultRune.ToString()+","+Set2PassiveSkill.ToString()+","+Set4PassiveSkill.ToString()+","+ReqRuneJewel.ToString()+","+ReqRuneJewelCount.ToString()+","+ReqRuneDustCount.ToString()+","+ReqGold.ToString();
		}
	} 
}
