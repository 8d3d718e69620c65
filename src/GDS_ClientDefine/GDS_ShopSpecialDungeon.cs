/*
 * Holds one GDS_ShopSpecialDungeon goods entry with category, RotationID, goods, price, Count and
 * WeeklyLimit, printed as eleven comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_ShopSpecialDungeon
	{
		public int ID;
		public string InName;
		public GDE_ShopCategoryType Category;
		public int RotationID;
		public GDE_ShopGoodsType GoodsType;
		public int GoodsID;
		public GDE_PriceType PriceType;
		public int Price;
		public int Count;
		public int WeeklyLimit;
		public string Icon;
		
		/// <summary>
		/// InName and Icon are dereferenced, so both must be non-null.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+Category.ToString()+","+RotationID.ToString()+","+GoodsType.ToString()+","+GoodsID.ToString()+","+PriceType.ToString()+","+Price.ToString()+","+Count.ToString()+","+WeeklyLimit.ToString()+","+Icon.ToString();
		}
	} 
}
