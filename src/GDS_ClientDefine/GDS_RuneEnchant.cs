/*
 * Holds one GDS_RuneEnchant row with GroupID, EnchantLevel, RuneDust and Gold ints, printed after
 * ID comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_RuneEnchant
	{
		public int ID;
		public int GroupID;
		public int EnchantLevel;
		public int RuneDust;
		public int Gold;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+GroupID.ToString()+","+EnchantLevel.ToString()+","+RuneDust.ToString()+","+Gold.ToString();
		}
	} 
}
