/*
 * Holds one GDS_RuneDisenchant record: a MinRuneDust/MaxRuneDust pair, GetRuneJewelProb and three
 * probability/jewel pairs. It prints them as ten comma-separated ints.
 */
namespace GDS_ClientDefine
{
	public class GDS_RuneDisenchant
	{
		public int ID;
		public int MinRuneDust;
		public int MaxRuneDust;
		public int GetRuneJewelProb;
		/// <summary>
		/// Each pair is declared probability first, so the debug line shows RuneJewel1Prob before
		/// RuneJewel1.
		/// </summary>
		public int RuneJewel1Prob;
		public int RuneJewel1;
		public int RuneJewel2Prob;
		public int RuneJewel2;
		public int RuneJewel3Prob;
		public int RuneJewel3;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+MinRuneDust.ToString()+","+MaxRuneDust.ToString()+","+GetRuneJewelProb.ToString()+","+RuneJewel1Prob.ToString()+","+RuneJewel1.ToString()+","+RuneJewel2Prob.ToString()+","+RuneJewel2.ToString()+","+RuneJewel3Prob.ToString()+","+RuneJewel3.ToString();
		}
	} 
}
