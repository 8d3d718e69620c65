/*
 * Holds one GDS_ShopPackage row of PackageID, goods type, goods ID and GoodsCount, printed after
 * ID comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_ShopPackage
	{
		public int ID;
		public int PackageID;
		public GDE_ShopGoodsType GoodsType;
		public int GoodsID;
		public int GoodsCount;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+PackageID.ToString()+","+GoodsType.ToString()+","+GoodsID.ToString()+","+GoodsCount.ToString();
		}
	} 
}
