/*
 * Holds one GDS_GachaItemList row and prints ID, ListID and Item, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaItemList
	{
		public int ID;
		public int ListID;
		public int Item;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+ListID.ToString()+","+Item.ToString();
		}
	} 
}
