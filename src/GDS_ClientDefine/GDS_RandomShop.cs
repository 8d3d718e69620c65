/*
 * Holds one GDS_RandomShop goods entry with price, Count and a MinTeamLevel/MaxTeamLevel pair. It
 * prints its nine values as one comma-separated line, and InName must be non-null.
 */
namespace GDS_ClientDefine
{
	public class GDS_RandomShop
	{
		public int ID;
		public string InName;
		public GDE_ShopGoodsType GoodsType;
		public int GoodsID;
		public GDE_PriceType PriceType;
		public int Price;
		public int Count;
		public int MinTeamLevel;
		public int MaxTeamLevel;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+GoodsType.ToString()+","+GoodsID.ToString()+","+PriceType.ToString()+","+Price.ToString()+","+Count.ToString()+","+MinTeamLevel.ToString()+","+MaxTeamLevel.ToString();
		}
	} 
}
