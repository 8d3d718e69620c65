/*
 * Holds one GDS_Gacha record that pairs price data with GachaCount, GachaID and BonusGachaID, and
 * renders its seven values as a comma-separated line.
 */
namespace GDS_ClientDefine
{
	public class GDS_Gacha
	{
		public int ID;
		public GDE_GachaType GachaType;
		public GDE_PriceType PriceType;
		public int Price;
		public int GachaCount;
		public int GachaID;
		public int BonusGachaID;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+GachaType.ToString()+","+PriceType.ToString()+","+Price.ToString()+","+GachaCount.ToString()+","+GachaID.ToString()+","+BonusGachaID.ToString();
		}
	} 
}
