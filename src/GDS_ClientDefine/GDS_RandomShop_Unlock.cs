/*
 * Holds one GDS_RandomShop_Unlock row that pairs SlotID with a PriceType and Price, printed as
 * four comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_RandomShop_Unlock
	{
		public int ID;
		public int SlotID;
		public GDE_PriceType PriceType;
		public int Price;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+SlotID.ToString()+","+PriceType.ToString()+","+Price.ToString();
		}
	} 
}
